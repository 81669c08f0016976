/*
 * Single-member enum whose only value, Salva, is implicitly 0.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnRiparazione_Creazione
    {
        Salva
    }
}
