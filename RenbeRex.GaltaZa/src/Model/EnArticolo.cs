/*
 * Single-member enum whose only value, Aggiungi, is implicitly 0.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnArticolo
    {
        Aggiungi
    }
}
