/*
 * Single-member enum whose only value, salva, is implicitly 0.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioneSuggerimento
    {
        salva,
    }
}
