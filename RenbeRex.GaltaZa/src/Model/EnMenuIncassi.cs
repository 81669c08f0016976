/*
 * Four-member enum with implicit values, from Registrazione 0 through the last member at 3.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnMenuIncassi
    {
        Registrazione,
        Note,
        RiepilogoFinale,
        inviaAdQuanelix
    }
}
