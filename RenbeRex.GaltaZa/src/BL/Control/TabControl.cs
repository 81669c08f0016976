/*
 * Builds one tab header for a TabsControl: a bordered label whose colors, font size and height
 * come from the owning TabsControl, plus a TabContent panel that is shown only while the tab is
 * selected. The constructor copies the owner's colors once, nests the label inside two stacks,
 * wires a single tap recognizer to three layers, and applies the initial styling before attaching
 * children. Refresh restyles the header from IsSelected, and the IsSelected and FontSize setters
 * both go through it. A tap raises Tapped with this tab in the event args, and TabsControl uses
 * that to pick the selected tab by Code.
 */
using RenbeRex.ZenteniaMobile.Model;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Control
{
    public class TabControl : ContentView
    {

        public  event System.EventHandler<TabEventArgs> Tapped;

        /// <summary>
        /// Codice
        /// </summary>
        /// <value></value>
        public string Code { get; set; }

        /// <summary>
        /// Outer vertical stack, set as Content; it holds the header (border) on top and ContentTab
        /// beneath it.
        /// </summary>
        private StackLayout ContentStackLayout;

        Label tab;
        private int _FontSize;

        public TabControl(string code, string Text, TabsControl tabsControl)
        {

            ContentStackLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Vertical,
            };
            // The owner must be non-null: it is dereferenced right away here and again on every
            // Refresh to read TabHeight.
            this.TabsControl = tabsControl;

            // Colors and sizes are copied at construction, so later changes on the TabsControl do
            // not reach existing tabs.
            BackgroundColor = this.TabsControl.BackgroundColor;
            BorderColor = this.TabsControl.BorderColor;
            BorderSize = this.TabsControl.BorderSize;
            TabSelectedTextColor = this.TabsControl.TabSelectedTextColor;
            TabTextColor = this.TabsControl.TabTextColor;
            TabFontSize = this.TabsControl.TabFontSize;
            Code = code;

            // border wraps content; with padding BorderSize and a BorderColor background, it draws
            // a frame of that width around the label area.
            border = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = BorderColor,
                Spacing = 0,
                Padding = BorderSize,
                VerticalOptions = LayoutOptions.Center
            };

            content = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = BackgroundColor,
                Spacing = 0,
                Padding = BorderSize,
            };
            border.Children.Add(content);
            tab = new Label
            {
                Text = Text
            };
            tab.TextColor = TabTextColor;
            tab.FontSize = TabsControl.TabFontSize;
            tab.HorizontalOptions = LayoutOptions.Fill;
            tab.VerticalOptions = LayoutOptions.Fill;
            tab.HorizontalTextAlignment = TextAlignment.Center;
            tab.VerticalTextAlignment = TextAlignment.Center;
            content.Children.Add(tab);
            // The body panel is created with the owner's colors, and Refresh toggles its
            // visibility.
            ContentTab = new TabContent(TabsControl.BackgroundColor, TabsControl.BorderColor, TabsControl.BorderSize);

            var tabTapGestureRecognizer = new TapGestureRecognizer();
            // The same recognizer is attached to the outer stack, content and border, so a tap
            // anywhere on the header ends up here.
            tabTapGestureRecognizer.Tapped += (s, e) =>
            {
                var handler = Tapped;
                if (handler != null)
                {
                    bool isLoading = false;
                    // The subscriber is called from a 0.1 s timer rather than directly; every path
                    // returns false, which stops the timer after its first tick, so each tap calls
                    // the handler once, and exceptions thrown by subscribers are swallowed.
                    Device.StartTimer(System.TimeSpan.FromSeconds(0.1), 
                    () =>
                    {
                        if (!isLoading)
                        {
                            isLoading = true;
                            {
                                try
                                {
                                    handler(this, new TabEventArgs(this));
                                    return false;
                                }
                                catch (System.Exception)
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    });
                }

            };

            // Volore inziale delle propietà
            Refresh();
            // Refresh has already styled the header at this point, which requires tab, content,
            // border and ContentTab to exist before it runs.
            ContentStackLayout.Children.Add(border);
            ContentStackLayout.Children.Add(ContentTab);
            ContentStackLayout.GestureRecognizers.Add(tabTapGestureRecognizer);
            content.GestureRecognizers.Add(tabTapGestureRecognizer);
            border.GestureRecognizers.Add(tabTapGestureRecognizer);

            Content = ContentStackLayout;
        }

        /// <summary>
        /// Aggiorna l'aspetto della scheda
        /// </summary>
        public void Refresh()
        {
            // Only the selected tab shows its body, so the stacked bodies inside TabsControl
            // appear one at a time.
            ContentTab.IsVisible = IsSelected;

            // When selected, the label and inner stacks take BackgroundColor while border stays
            // BorderColor, so a frame shows; when unselected, everything is BorderColor and the
            // header is a flat block with TabTextColor text.
            if (IsSelected)
            {
                tab.TextColor = TabSelectedTextColor;
                tab.BackgroundColor = BackgroundColor;

                ContentStackLayout.BackgroundColor = tab.BackgroundColor;
                content.BackgroundColor = tab.BackgroundColor;
                border.BackgroundColor = BorderColor;

                // This padding replaces the BorderSize padding given to content in the
                // constructor.
                content.Padding = new Thickness(5, 3, 5, 3);
            }
            else
            {
                tab.TextColor = TabTextColor;
                content.BackgroundColor = BorderColor;
                tab.BackgroundColor = BorderColor;
                ContentStackLayout.BackgroundColor = BorderColor;

                content.Padding = new Thickness(5, 3, 5, 3);
                border.BackgroundColor = BorderColor;

            }

            tab.LineBreakMode = LineBreakMode.NoWrap;
            // Heights are read from the owner on every call, so a TabHeight set after construction
            // takes effect on the next Refresh.
            ContentStackLayout.HeightRequest = TabsControl.TabHeight;
            tab.HeightRequest = TabsControl.TabHeight;
            content.HeightRequest = TabsControl.TabHeight;
            tab.FontSize = TabFontSize;

        }

        /// <summary>
        /// Scheda del Titolo
        /// </summary>
        /// <value></value>
        public TabContent ContentTab { get; set; }

        /// <summary>
        /// Propietà IsSelected
        /// </summary>
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                // Every assignment restyles the header, even when the value does not change.
                _IsSelected = value;

                Refresh();
            }
        }
        bool _IsSelected = false;

        /// <summary>
        /// Tabs di appartenenza
        /// </summary>
        /// <value></value>
        private TabsControl TabsControl { get; set; }

        /// <summary>
        /// Dimensioni
        /// </summary>
        public int FontSize {
            get 
            {
                return _FontSize; 
            }
            set 
            {
                _FontSize=value;
                Refresh();
            }
        }

        StackLayout border;
        StackLayout content;
        public Color BackgroundColor { get; set; }
        public Color BorderColor { get; set; }
        public int BorderSize { get; set; }

        public Color TabTextColor { get; set; }

        public Color TabSelectedTextColor { get; set; }

        public int TabFontSize { get; set; }

    }

}
