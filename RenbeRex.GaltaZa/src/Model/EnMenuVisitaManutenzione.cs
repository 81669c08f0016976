/*
 * Seventeen-member enum from LavoriEseguiti 0 to MaterialiUtilizzati 16; its order differs from
 * EnMenuChiamata, so equal names such as Firma (7 here, 9 there) have unequal numbers.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnMenuVisitaManutenzione
    {
        LavoriEseguiti,
        LavoriSuggeriti,
        ImpiantiVicini,
        Suggerimenti,
        Allegati,
        Tempi,
        ImpiantoDettaglio,
        Firma,
        PostIt,
        StoricoInterventi,
        Partecipanti,
        Supervisore_Assegna,
        StoricoPreventiviOrdini,
        CertificatiConformita,
        UltimaVisitaIspettia,
        FermoImpianto,
        MaterialiUtilizzati
    }
}
