/*
 * Delegate for handlers that receive a single string value and return nothing.
 */
namespace RenbeRex.GaltaZa.Control
{
    public delegate void OnChange(string value);
}
