/*
 * Single-member enum; Salva is implicitly 0 and is the default.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniRIparazioniNote
    {
        Salva
    }
}
