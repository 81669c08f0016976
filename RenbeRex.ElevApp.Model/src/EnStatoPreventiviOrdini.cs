/*
 * Quote and order states; Preventivo, Ordine and Evasi alias the first three values.
 */
namespace RenbeRex.ElevApp.Model
{
    public enum EnStatoPreventiviOrdini
    {
        PreventiviInCorso = 0,
        OrdiniInCorso = 1,
        OrdiniEvasi = 2,
        Preventivo = PreventiviInCorso,
        Ordine = OrdiniInCorso,
        Evasi = OrdiniEvasi
    }
}
