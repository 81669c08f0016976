/*
 * Delegate for handlers that receive one message string and return nothing.
 */
namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public delegate void ShowMessage(string message);
}
