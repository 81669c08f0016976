/*
 * Two-member enum numbered by declaration order: Annulla 0, Avanti 1.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniCondomini
    {
        Annulla,
        Avanti
    }
}
