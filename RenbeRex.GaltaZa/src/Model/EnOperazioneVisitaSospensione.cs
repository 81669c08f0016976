/*
 * Single-member enum; Salva is implicitly 0, which is also the default.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioneVisitaSospensione
    {
        Salva
    }
}
