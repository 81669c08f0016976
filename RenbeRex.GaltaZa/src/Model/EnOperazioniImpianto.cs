/*
 * Five members on one line, numbered from CreaVisistaManutenzione 0 through FermaImpianto 4.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniImpianto
    {
        CreaVisistaManutenzione,CreaVisistaIspettiva,CreaNuovaChiamata,CreaRiparazione,FermaImpianto
    }
}
