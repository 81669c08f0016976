/*
 * Parameterless delegate with no return value, declared in the MasterDetail namespace.
 */
namespace RenbeRex.GaltaZa.MasterDetail
{
    public delegate void ExitDelegate();

}
