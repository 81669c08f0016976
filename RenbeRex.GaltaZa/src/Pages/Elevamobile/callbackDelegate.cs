/*
 * Delegate taking one untyped object; PhotoDelegate and SignatureDelegate use it as their first
 * parameter type.
 */
namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public delegate void callbackDelegate(object data);
}
