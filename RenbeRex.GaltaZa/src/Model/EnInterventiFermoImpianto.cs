/*
 * Five-member enum whose implicit values run from Chiamata 0 through Riparazione 4.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnInterventiFermoImpianto
    {
        Chiamata,
        Impianto,
        VisitaIspettiva,
        VisitaManutenzione,
        Riparazione
    }
}
