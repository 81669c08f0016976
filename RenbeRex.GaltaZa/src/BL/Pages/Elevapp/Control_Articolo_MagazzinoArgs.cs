/*
 * Event data that carries a Control_Articolo_Magazzino together with the object that raised the
 * event.
 */
using System;
using Xamarin.Forms;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.AppMag.Model;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ElevApp.Model;
namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public class Control_Articolo_MagazzinoArgs : System.EventArgs
    {
        public Control_Articolo_Magazzino Item { get; set; }
        /// <summary>
        /// Typed as object, so receivers cast it to whatever raised the event.
        /// </summary>
        public object Source { get; set; }
        public Control_Articolo_MagazzinoArgs(Control_Articolo_Magazzino item, object source)
        {
            Item = item;
            Source = source;
        }
    }
}
