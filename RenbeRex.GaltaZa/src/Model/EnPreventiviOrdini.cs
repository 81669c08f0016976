/*
 * Explicitly numbered 1 to 3, so the default value 0 matches no member.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnPreventiviOrdini
    {
        StoricoPreventiviOrdini = 1,PreventiviInCorso=2,OrdiniInCorso=3
    }
}
