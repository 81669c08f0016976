/*
 * Event arguments that hand one Chiamata_Menu.ChiamataMenuItem to handlers through the Chiamata
 * property set by the constructor.
 */
using System;
using Xamarin.Forms;
using RenbeRex.GaltaZa.MasterDetail;

namespace RenbeRex.GaltaZa.Control
{
    public class Chiamata_MenuEventArgs : EventArgs
    {
        public Chiamata_Menu.ChiamataMenuItem Chiamata { get; set; }

        public Chiamata_MenuEventArgs(Chiamata_Menu.ChiamataMenuItem chiamata)
        {
            this.Chiamata = chiamata;
        }
    }
}
