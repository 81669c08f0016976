/*
 * Single-member enum; Salva is implicitly 0 and is also the default value.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnCambioImpianto
    {
        Salva
    }
}
