/*
 * Builds tappable framed text buttons that hand up to three caller objects to subscribers, plus a
 * clock view that updates itself. Each CustomButton constructor stores the objects it is given and
 * wraps a bold, tail-truncated label in a frame. It attaches a tap recognizer whose handler raises
 * OnTapped with the three stored values. DataOrario runs a one-second timer that refreshes its
 * time and date labels and rebinds to whichever page now contains it. A generation counter, shared
 * by its constructor, OnParentSet and the page event handlers, makes older timers end themselves.
 * CustomGrid is a ListView subclass that adds no behavior.
 */
using System;
using RenbeRex.GaltaZa.Control;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Control
{
    /// <summary>
    /// Passes back the one, two or three objects given to a CustomButton when it is tapped.
    /// </summary>
    public delegate void Buttondelegate(object dataSource, object dataSource2, object dataSource3);
    public class CustomButton: ContentView
    {
        /// <summary>
        /// Handlers get DataSource, DataSource2 and DataSource3 as they are at tap time, so
        /// assigning the properties after construction changes what is passed.
        /// </summary>
        public event Buttondelegate OnTapped;
        /// <summary>
        /// Every constructor adds the recognizer to the frame, not to this view, so only taps
        /// inside the frame's bounds raise OnTapped.
        /// </summary>
        private TapGestureRecognizer tapGestureRecognizer;

        public object DataSource { get; set; }
        public object DataSource2 { get; set; }
        public object DataSource3 { get; set; }

        /// <summary>
        /// Only this constructor sets DataSource3. A null dataSource leaves DataSource unchanged,
        /// and since it has just been constructed, that means null.
        /// </summary>
        public CustomButton(string text, object dataSource, object dataSource2, object dataSource3)
        {
            this.DataSource3 = dataSource3;
            this.DataSource2 = dataSource2;
            if (dataSource != null)
            {
                DataSource = dataSource;
            }
            Frame frame = new Frame()
            {
                BackgroundColor = Color.FromHex("#1a6de3"),
                HasShadow = true,
                Content = new Label()
                {
                    Text = text,
                    TextColor = Color.White,
                    BackgroundColor = Color.Transparent,
                    FontSize = 12,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontAttributes = FontAttributes.Bold
                },
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                OutlineColor = Color.Black
            };
            tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;
            frame.GestureRecognizers.Add(tapGestureRecognizer);
            this.Content = frame;
        }

        /// <summary>
        /// Unlike the other two overloads, this frame uses Fill, so it stretches to the space the
        /// parent gives it.
        /// </summary>
        public CustomButton(string text, object dataSource, object dataSource2)
        {
            // This overload never sets DataSource3, so its handlers get null as the third argument
            // unless the property is assigned later.
            if (dataSource != null)
            {
                DataSource = dataSource;
            }
            if (dataSource2 != null)
            {
                DataSource2 = dataSource2;
            }
            Frame frame = new Frame()
            {
                BackgroundColor = Color.FromHex("#1a6de3"),
                HasShadow = true,
                Content = new Label()
                {
                    Text = text,
                    TextColor = Color.White,
                    BackgroundColor = Color.Transparent,
                    FontSize = 12,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontAttributes = FontAttributes.Bold
                },
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                OutlineColor = Color.Black
            };
            tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;
            frame.GestureRecognizers.Add(tapGestureRecognizer);
            this.Content = frame;
        }
        /// <summary>
        /// DataSource2 and DataSource3 stay null unless assigned afterwards; the layout matches the
        /// four-argument overload, so the frame keeps to its content size.
        /// </summary>
        public CustomButton(string text, object dataSource)
        {
            if (dataSource != null)
            {
                DataSource = dataSource;
            }
            Frame frame = new Frame()
            {
                BackgroundColor = Color.FromHex("#1a6de3"),
                HasShadow = true,
                Content = new Label()
                {
                    Text = text,
                    TextColor = Color.White,
                    BackgroundColor = Color.Transparent,
                    FontSize = 12,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontAttributes = FontAttributes.Bold
                },
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                OutlineColor = Color.Black
            };
            tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;
            frame.GestureRecognizers.Add(tapGestureRecognizer);

            this.Content = frame;
        }

        /// <summary>
        /// A tap with no subscriber does nothing.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            if (OnTapped != null)
            {
                this.OnTapped(DataSource, DataSource2, DataSource3);
            }
        }
    }
    /// <summary>
    /// Adds nothing to ListView; the empty constructor only runs the base one.
    /// </summary>
    public class CustomGrid: ListView
    {
        public CustomGrid()
        {

        }
    }

    /// <summary>
    /// A clock face with the time and date laid over a background image.
    /// </summary>
    class DataOrario : ContentView
    {
        /// <summary>
        /// Each timer keeps the value this had when it started and quits on a tick that finds it
        /// changed, so one increment stops whichever timer is running.
        /// </summary>
        private int clockGeneration;
        /// <summary>
        /// Kept so OnParentSet and HostPage_Appearing can restart the timer; it closes over the two
        /// labels made in the constructor.
        /// </summary>
        private Action startClock;
        /// <summary>
        /// The nearest Page ancestor whose Appearing and Disappearing events are subscribed; null
        /// until a tick finds one.
        /// </summary>
        private Page hostPage;

        public DataOrario()
        {
            Label lblOra = new Label()
            {
                Text = DateTime.Now.ToString("HH:mm:ss"),
                FontSize = 50,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            Label lblData = new Label()
            {
                Text = DateTime.Now.ToString("dd/MM/yyyy"),
                FontSize = 30,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            Image image = new Image()
            {
                Source = "drawable/bg_clock.jpg",
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };

            StackLayout layoutot = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(0,10,0,0),
                Children =
                {
                    lblOra,
                    lblData
                }
            };

            Grid layout = new Grid();
            layout.Children.Add(image, 0, 0);
            // Both go in cell 0,0, so the time and date labels are drawn on top of the image.
            layout.Children.Add(layoutot, 0, 0);

            layout.HorizontalOptions = LayoutOptions.FillAndExpand;
            layout.VerticalOptions = LayoutOptions.FillAndExpand;
            
            layout.ColumnSpacing = 0;
            layout.RowSpacing = 0;

            // Runs every second while this view is attached and its page is shown; it stops when
            // the view is removed or the page disappears, and starts again when they come back.
            startClock = () =>
            {
                // For example, a timer started with generation 3 keeps running while the counter
                // stays 3; if the view is removed, OnParentSet raises it to 4, and on its next
                // tick that timer returns false without touching the labels.
                int generation = ++clockGeneration;
                Device.StartTimer(new TimeSpan(0, 0, 1), () =>
                {
                    if (generation != clockGeneration)
                        return false;
                    // Checked on every tick, so a view moved under another page switches its
                    // subscriptions within about a second.
                    WatchPage();
                    lblOra.Text = DateTime.Now.ToString("HH:mm:ss");
                    lblData.Text = DateTime.Now.ToString("dd/MM/yyyy");
                    return true; // True = Repeat again, False = Stop the timer
                });
            };
            // This first timer runs even with no parent; when the view is added, OnParentSet
            // starts another, and this one ends on its next tick because the counter has moved.
            startClock();

            this.Content = layout;
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // Only the timer changes here; the page subscriptions are left as they are and are
            // rebound only by WatchPage on a later tick.
            if (Parent == null)
                clockGeneration++;
            else
                startClock();
        }

        private void WatchPage()
        {
            Element e = Parent;
            // Climbs parent links to the first Page; with none, e ends as null and any old page is
            // released below.
            while (e != null && !(e is Page))
                e = e.Parent;
            // The usual case on a tick: same page as before, nothing to rebind.
            if (e == hostPage)
                return;
            // Unsubscribing before the switch keeps the old page's events from starting or
            // stopping this clock.
            if (hostPage != null)
            {
                hostPage.Appearing -= HostPage_Appearing;
                hostPage.Disappearing -= HostPage_Disappearing;
            }
            hostPage = e as Page;
            if (hostPage != null)
            {
                hostPage.Appearing += HostPage_Appearing;
                hostPage.Disappearing += HostPage_Disappearing;
            }
        }

        private void HostPage_Appearing(object sender, EventArgs e)
        {
            // The old page stays subscribed after the view is removed, so without this check its
            // Appearing would restart the clock of a detached view.
            if (Parent != null)
                startClock();
        }

        private void HostPage_Disappearing(object sender, EventArgs e)
        {
            // Stops the running timer on its next tick; HostPage_Appearing starts a new one with a
            // higher generation.
            clockGeneration++;
        }
    }
}
