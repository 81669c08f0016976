/*
 * Thirteen-member enum with implicit values from Chiamate 0 through Montaggi 12, assigned strictly
 * by declaration order.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnMenuHome
    {
        Chiamate,
        ChiamateAssegnate,
        ChiamateAccettate,
        ChiamateSospese,
        ChiamateChiuse,
        ChiamateInEsecuzione,
        ElencoAmministratori,
        ElencoClienti,
        ElencoImpianti,
        Magazzino,
        Inventario,
        LettureIdriche,
        Montaggi
    }
}
