/*
 * Delegate with PhotoDelegate's parameters: a callbackDelegate and an untyped data object.
 */
using RenbeRex.GaltaZa.Pages.Elevamobile;

namespace RenbeRex.GaltaZa.MasterDetail
{
    public delegate void SignatureDelegate(callbackDelegate callback, object data);
}
