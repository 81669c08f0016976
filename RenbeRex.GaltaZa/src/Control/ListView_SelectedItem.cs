/*
 * Delegate for handlers that receive one DataListView_ListItem and return nothing.
 */
using RenbeRex.GaltaZa.BL.Model;

namespace RenbeRex.GaltaZa.Control
{
    public delegate void ListView_SelectedItem(DataListView_ListItem item);
}
