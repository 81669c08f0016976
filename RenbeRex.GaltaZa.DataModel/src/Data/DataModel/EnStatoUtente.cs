/*
 * Defines user states, each bound to a fixed integer value.
 */
namespace RenbeRex.GaltaZa.Data.DataModel
{
    public enum EnStatoUtente
    {
        /// <summary>
        /// Zero is what an uninitialized field of this enum holds.
        /// </summary>
        nonValorizzato = 0,
        Abilitato = 1,
        Disabilitato = 2,
        Scaduto = 3,
        Ready = 4,
        Suspended = 5
    }
}
