/*
 * Two-member enum numbered by declaration order: Impostazioni 0, Avanti 1.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnMenuInventarioSeleziona
    {
        Impostazioni,
        Avanti
    }
}
