/*
 * Describes an image button as settable data (on and off icon names, visibility, colour, texts, a
 * checked flag and untyped payload slots), and wraps one such item in event arguments so it can
 * travel with an event.
 */
using System;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Control
{
    public class ImageButtonEventArgs : EventArgs
    {
        public ImageButtonItem Item { get; set; }

        public ImageButtonEventArgs(ImageButtonItem item)
        {
            this.Item = item;
        }
    }

    public class ImageButtonItem
    {
        public string IconImage { get; set; }
        public string IconImageOff { get; set; }

        public bool Visible { get; set; }

        public Color BackgroundColor { get; set; }

        public string Text { get; set; }

        public string SubText { get; set; }

        /// <summary>
        /// Typed as object, like the dataSource slots, so readers must cast back to whatever was
        /// stored.
        /// </summary>
        public object Operazione { get; set; }

        public object dataSource { get; set; }
        public object dataSource2 { get; set; }
        public object dataSource3 { get; set; }

        public bool Checked { get; set; }
    }
}
