/*
 * Delegate for handlers that receive one untyped data object and return nothing.
 */
namespace RenbeRex.GaltaZa.MasterDetail
{
    public delegate void PhotoTakeDelegate(object data);
}
