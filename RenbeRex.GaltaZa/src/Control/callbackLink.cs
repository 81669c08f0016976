/*
 * Delegate for handlers that receive one untyped object as their source.
 */
namespace RenbeRex.GaltaZa.Control
{
    public delegate void callbackLink(object source);
}
