/*
 * Delegate for handlers that receive two strings, the Text and a TypeSearch value.
 */
namespace RenbeRex.GaltaZa.Control
{
    public delegate void InizioRicerca(string Text,string TypeSearch);
}
