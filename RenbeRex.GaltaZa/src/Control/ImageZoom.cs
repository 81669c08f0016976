/*
 * An image that zooms and pans by gesture. A pinch scales it between 1 and 2, allowing 15%
 * overshoot while the fingers are down, and springs back into range when the pinch ends. A double
 * tap switches between scales 1 and 2. A pan moves the image only while it is zoomed, and keeps it
 * within half its size of the origin. StartScale and LastX/LastY are captured when a gesture
 * starts and used on every Running update. Each re-measure resets the zoom and pan.
 */
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{
    public class ImageZoom : Image
    {

        /// <summary>
        /// With OVERSHOOT, the live pinch range is 0.85 to 2.3, while the resting range is 1 to 2.
        /// </summary>
        private const double MIN_SCALE = 1.0, MAX_SCALE = 2.0;
        private const double OVERSHOOT = 0.15;

        /// <summary>
        /// StartScale holds the Scale at the moment the pinch starts, for use during Running
        /// updates.
        /// </summary>
        double StartScale,
                                 xOffset, yOffset; 
        public double StartX { get; private set; } 
        /// <summary>
        /// LastX and LastY hold the translation at pan start. TotalX and TotalY are measured from
        /// where the gesture began, so each update is applied relative to this stored position.
        /// </summary>
        double LastX;
        double LastY;
        double StartY;


        public ImageZoom()
        {
            var pinch = new PinchGestureRecognizer();
            pinch.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinch);

            var pan = new PanGestureRecognizer();
            pan.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(pan);

            var tap = new TapGestureRecognizer { NumberOfTapsRequired = 2 };
            tap.Tapped += OnTapped;
            GestureRecognizers.Add(tap);

            Scale = 1;
            TranslationX = TranslationY = 0;
            AnchorX = AnchorY = 0;
        }
        /// <summary>
        /// Any re-measure puts the image back to scale 1 with no translation and a top-left anchor,
        /// so a layout pass discards the current zoom.
        /// </summary>
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            Scale = 1;
            TranslationX = TranslationY = 0;
            AnchorX = AnchorY = 0;
            return base.OnMeasure(widthConstraint, heightConstraint);

        }

        /// <summary>
        /// When zoomed, the scale and translation animations are started without awaiting them, so
        /// they run together over 250 ms. Zooming in anchors at the centre and leaves any
        /// translation unchanged.
        /// </summary>
        void OnTapped(object sender, System.EventArgs e)
        {
            if (Scale > 1)
            {
                this.ScaleTo(1, 250, Easing.CubicInOut);
                this.TranslateTo(0, 0, 250, Easing.CubicInOut);
            }
            else
            {
                // zoom in
                AnchorX = AnchorY = 0.5;
                this.ScaleTo(2, 250, Easing.CubicInOut);
            }
        }

        void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            // Only zoomed images can be panned
            if (Scale > 1)
            {
                switch (e.StatusType)
                {
                    case GestureStatus.Started:
                        // Store the current position
                        LastX = TranslationX;
                        LastY = TranslationY;
                        break;

                    case GestureStatus.Running:

                        // Move the image, keeping it within half its size from the origin
                        TranslationX = Clamp(LastX + e.TotalX * Scale, -Width / 2, Width / 2);
                        TranslationY = Clamp(LastY + e.TotalY * Scale, -Height / 2, Height / 2);

                        break;
                }
            }
        }
        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            // See: https://developer.xamarin.com/guides/xamarin-forms/user-interface/gestures/pinch/#UIPinchGestureRecognizer_Xamarin_Forms
            switch (e.Status)
            {
                case GestureStatus.Started:
                    // Store the current scale factor applied to the wrapped user interface element,
                    // and anchor the scaling at the pinch origin.
                    StartScale = Scale;
                    AnchorX = e.ScaleOrigin.X;
                    AnchorY = e.ScaleOrigin.Y;
                    break;
                case GestureStatus.Running:
                    // Calculate the scale factor to be applied.
                    double current = Scale + (e.Scale - 1) * StartScale;
                    Scale = Clamp(current, MIN_SCALE * (1 - OVERSHOOT), MAX_SCALE * (1 + OVERSHOOT));

                    break;

                // Only Completed restores the range. A scale left at, say, 2.2 animates back to 2,
                // and 0.9 animates back to 1.
                case GestureStatus.Completed:
                    // Bring the scale back within the allowed range.
                    if (Scale > MAX_SCALE)
                    {
                        this.ScaleTo(MAX_SCALE, 250, Easing.SpringOut);
                    }
                    else if (Scale < MIN_SCALE)
                    {
                        this.ScaleTo(MIN_SCALE, 250, Easing.SpringOut);
                    }
                    break;
            }
        }

        /// <summary>
        /// The lower bound is checked first, so Clamp(2.5, 0.85, 2.3) returns 2.3 and Clamp(0.5,
        /// 0.85, 2.3) returns 0.85. Because the constraint is the non-generic IComparable, double
        /// values are boxed for the comparisons.
        /// </summary>
        T Clamp<T>(T value, T minimum, T maximum) where T : System.IComparable
        {
            if (value.CompareTo(minimum) < 0)
                return minimum;
            if (value.CompareTo(maximum) > 0)
                return maximum;

            return value;
        }
    }
}
