/*
 * Image that reports taps by raising OnTapped with its DataSource, so the handler receives the
 * bound object instead of the sender.
 */
using System;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Control
{
    public delegate void TappedImageIcon_delegated(object dataSource);

    /// <summary>
    /// Image rendering aggiunto, per gestire l'evento Tapped
    /// </summary>
    public class TappedImageIcon : Image
    {
        /// <summary>
        /// Uses the delegate type from TappedStackLayout.cs, so one handler method can serve both
        /// tappable controls.
        /// </summary>
        public event TappedStackLayout_delegate OnTapped;

        public object DataSource { get; set; }

        TapGestureRecognizer tapGestureRecognizer;

        public TappedImageIcon()
        {
            tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            if (OnTapped != null)
            {
                OnTapped(DataSource);
            }
        }
    }
}
