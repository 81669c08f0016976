/*
 * Event data carrying a TabControl in the public Tab field.
 */
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Control
{
    public class TabEventArgs : System.EventArgs
    {
        public TabControl Tab;
        public TabEventArgs(TabControl tab)
        {
            Tab = tab;
        }
    }
}
