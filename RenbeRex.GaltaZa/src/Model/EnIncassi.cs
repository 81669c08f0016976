/*
 * Two-member enum numbered by declaration order: Cliente 0, Amministratore 1.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnIncassi
    {
        Cliente,
        Amministratore
    }
}
