/*
 * Payment kinds; Check aliases BankCheck, so both share value one.
 */
namespace RenbeRex.ElevApp.Model
{
    public enum EnPaymentType
    {
        BankCheck = 0x01,
        Cash = 0x02,
        Check = BankCheck
    }
}
