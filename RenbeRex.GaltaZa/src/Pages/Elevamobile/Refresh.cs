/*
 * Parameterless delegate returning nothing; it shares ExitDelegate's signature but is a separate
 * type.
 */
namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public delegate void Refresh();
}
