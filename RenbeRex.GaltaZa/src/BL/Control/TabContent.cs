/*
 * A tappable bordered panel and its event data. The constructor stores colors, size, source and an
 * optional label, then Refresh builds an outer stack painted in the border color around an inner
 * content stack and wires one tap recognizer to the panel and the label. A tap with subscribers
 * shows a loading indicator, raises Tapped through a one-shot timer with TabContentArgs carrying
 * this panel and Source, then hides the indicator.
 */
using System;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Control
{
    public class TabContentArgs : EventArgs
    {
        /// <summary>
        /// The panel that was tapped; Source repeats that panel's Source at tap time.
        /// </summary>
        public TabContent Item { get; set; }
        public object Source { get; set; }

        public TabContentArgs(TabContent item, object source)
        {
            Item = item;
            Source = source;
        }
    }

    public class TabContent : StackLayout
    {
        StackLayout border;
        StackLayout content;

        public event EventHandler<TabContentArgs> Tapped;

        public Color BackgroundColor { get; set; }
        public Color BorderColor { get; set; }
        public int BorderSize { get; set; }
        public object Source { get; set; }
        public AbsoluteLayout iconPanel { get; set; }
        public Label Lbl { get; set; }

        /// <summary>
        /// Chains to the full constructor with no source and no label, so no label recognizer is
        /// added.
        /// </summary>
        public TabContent(Color backgroundColor, Color borderColor, int borderSize)
            : this(backgroundColor, borderColor, borderSize, null, null)
        { }
        public TabContent(Color backgroundColor, Color borderColor, int borderSize, object source, Label lbl)
        {
            BackgroundColor = backgroundColor;
            BorderColor = borderColor;
            BorderSize = borderSize;
            Source = source;
            Lbl = lbl;

            Refresh();
        }

        /// <summary>
        /// Hides the base Children so callers add views into the inner content stack; the base list
        /// is where Refresh places the border.
        /// </summary>
        public System.Collections.Generic.IList<View> Children
        {
            get
            {
                return (content.Children);
            }
        }

        /// <summary>
        /// Called by the constructor; each call builds new stacks and a new indicator, appends
        /// another border to the layout and adds another tap recognizer.
        /// </summary>
        public void Refresh()
        {
            // Padding equal to BorderSize lets this stack's border-colored background show around
            // the content on every side; a size of 0 shows no border.
            border = new StackLayout
            {
                BackgroundColor = BorderColor,
                Spacing = 0,
                Padding = BorderSize,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            ActivityIndicator LoadingIndicator = new ActivityIndicator
            {
                IsEnabled = false,
                IsRunning = false,
                IsVisible = false,
                Color = Color.Red,
                BackgroundColor = Color.Gray,
                Opacity = 0.6
            };

            iconPanel = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            AbsoluteLayout.SetLayoutFlags(iconPanel, AbsoluteLayoutFlags.All);

            LoadingIndicator.HorizontalOptions = LayoutOptions.CenterAndExpand;
            LoadingIndicator.VerticalOptions = LayoutOptions.CenterAndExpand;

            content = new StackLayout
            {
                BackgroundColor = BackgroundColor,
                Spacing = 0,
                Padding = BorderSize,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            iconPanel.Children.Add(content);
            iconPanel.Children.Add(LoadingIndicator);

            border.Children.Add(content);
            base.Children.Add(border);

            TapGestureRecognizer tgr = new TapGestureRecognizer();
            tgr.Tapped += (s, e) =>
            {
                // Copying the delegate to a local keeps the null check and the call on the same
                // subscriber list.
                var handler = this.Tapped;
                if (handler != null)
                {
                    LoadingIndicator.IsEnabled = true;
                    LoadingIndicator.IsRunning = true;
                    LoadingIndicator.IsVisible = true;

                    bool isLoading = false;
                    // The 0.1 s one-shot timer lets the tap handler return before subscribers run;
                    // returning false stops it, and exceptions from subscribers are not rethrown.
                    Device.StartTimer(TimeSpan.FromSeconds(0.1), () =>
                    {
                        if (!isLoading)
                        {
                            isLoading = true;
                            try
                            { 
                                handler(this, new TabContentArgs(this, Source));
                                LoadingIndicator.IsEnabled = false;
                                LoadingIndicator.IsRunning = false;
                                LoadingIndicator.IsVisible = false;
                                return false;
                            }
                            catch (Exception ex)
                            {
                                return false;
                            }
                        }
                        return false;
                    });
                }
            };
            this.GestureRecognizers.Add(tgr);

            // The label shares the recognizer, so tapping it raises Tapped like tapping the panel.
            if (Lbl != null)
            {
                Lbl.GestureRecognizers.Add(tgr);
            }
        }
    }
}
