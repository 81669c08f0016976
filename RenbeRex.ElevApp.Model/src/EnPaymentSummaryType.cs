/*
 * Two payment summary kinds, Part and Balance, valued one and two.
 */
namespace RenbeRex.ElevApp.Model
{
    public enum EnPaymentSummaryType
    {
        Part = 0x01,
        Balance = 0x02
    }
}
