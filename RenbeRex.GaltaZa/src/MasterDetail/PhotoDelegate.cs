/*
 * Delegate taking a callbackDelegate and an untyped data object, the same parameters as
 * SignatureDelegate.
 */
using RenbeRex.GaltaZa.Pages.Elevamobile;

namespace RenbeRex.GaltaZa.MasterDetail
{
    public delegate void PhotoDelegate(callbackDelegate callback, object data);
}
