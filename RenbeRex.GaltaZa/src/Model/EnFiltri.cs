/*
 * Two-member enum numbered by declaration order: Ricerca 0, Chiudi 1.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnFiltri
    {
        Ricerca,
        Chiudi
    }
}
