/*
 * Delegate taking one untyped data object, the same shape as callbackDelegate but a separate type.
 */
namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public delegate void FirmaCallbackDelegate(object data);
}
