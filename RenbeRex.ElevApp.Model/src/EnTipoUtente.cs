/*
 * User kinds; zero, NonPresente, is what an unassigned field holds.
 */
namespace RenbeRex.ElevApp.Model
{
    public enum EnTipoUtente
    {
        NonPresente = 0,
        Amministratore = 1,
        Cliente = 2,
        Impianto = 3,
        Ascensorista = 4,
    }
}
