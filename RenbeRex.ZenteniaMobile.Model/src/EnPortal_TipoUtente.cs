/*
 * Portal user types numbered from 1, so zero matches none of them.
 */
namespace RenbeRex.ZenteniaMobile.Model
{
    public enum EnPortal_TipoUtente
    {
        Amministratore = 1,
        Cliente = 2,
        Impianto = 3,
        Elevapp = 4
    }
}
