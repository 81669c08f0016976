/*
 * Single-member enum; Chiudi is implicitly 0 and is therefore the default value.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnLeggenda
    {
        Chiudi
    }
}
