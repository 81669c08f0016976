/*
 * Fifteen-member enum with implicit values from Apertura 0 to FermoImpianto 14; reordering or
 * inserting members shifts every later number.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnMenuChiamata
    {
        Apertura,
        LavoriEseguiti,
        LavoriSuggeriti,
        ImpiantiVicini,
        Suggerimenti,
        Allegati,
        Tempi,
        ImpiantoDettaglio,
        Chiusura,
        Firma,
        PostIt,
        Partecipanti,
        Supervisore_Assegna,
        MaterialiUtilizzati,
        FermoImpianto
    }
}
