/*
 * Delegate for handlers that receive one untyped data object once signing completes.
 */
namespace RenbeRex.GaltaZa.MasterDetail
{
    public delegate void SignatureSignedDelegate(object data);
}
