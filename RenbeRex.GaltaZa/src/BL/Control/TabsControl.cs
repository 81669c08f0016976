/*
 * Hosts a row of TabControl headers above a stack of their body panels and selects tabs by their
 * Code. Callers fill tabs, set TabHeight and then call refresh(), which rebuilds the whole layout;
 * tabs added later appear only after another refresh(). When a header is tapped, Tab_Tapped marks
 * the tab with the matching Code as selected, clears the others and forwards the event through
 * TabSelect. TabSelected applies the same selection by code but raises no event.
 */
using System.Collections.Generic;
using Xamarin.Forms;


namespace RenbeRex.GaltaZa.BL.Control
{
    /// <summary>
    /// Tabs
    /// </summary>
    public class TabsControl : ContentView
    {

        /// <summary>
        /// Hides the inherited property with new while forwarding to it, so reads through a
        /// TabsControl reference and through the base type see the same value.
        /// </summary>
        public new Color BackgroundColor { get { return base.BackgroundColor; } set { base.BackgroundColor = value; } }
        public Color BorderColor { get; set; }
        public int BorderSize { get; set; }

        public Color TabTextColor { get; set; }

        public Color TabSelectedTextColor { get; set; }

        public int TabFontSize { get; set; }

        /// <summary>
        /// Incastro della pagina
        /// </summary>
        /// <value></value>
        public List<TabControl> tabs { get; set; }

        public event System.EventHandler<TabEventArgs> TabSelect;

        /// <summary>
        /// Comando di base
        /// </summary>
        /// <param name="backgroundColor"></param>
        /// <param name="borderColor"></param>
        /// <param name="borderSize"></param>
        public TabsControl(Color backgroundColor, Color borderColor,
            int borderSize, Color tabTextColor, Color tabSelectedTextColor, int tabFontSize)
        {
            BackgroundColor = backgroundColor;
            BorderColor = borderColor;
            BorderSize = borderSize;
            TabTextColor = tabTextColor;
            TabSelectedTextColor = tabSelectedTextColor;
            TabFontSize = tabFontSize;
            tabs = new List<TabControl>();
        }

        /// <summary>
        /// Propietà Tab Selezionata
        /// </summary>
        public TabControl TabSelected
        {
            get
            {
                // Returns the first tab whose IsSelected is true, or null when tabs is empty or no
                // tab is selected.
                foreach (TabControl Tab in tabs)
                {
                    if (Tab.IsSelected)
                    {
                        return Tab;
                    }

                }
                return null;
            }
            set
            {
                foreach (TabControl Tab in tabs)
                {
                    // Matching is by Code, so value must be non-null, and every tab that shares
                    // that Code becomes selected.
                    Tab.IsSelected = (Tab.Code == value.Code);
                    Tab.Refresh();
                }

            }
        }

        /// <summary>
        /// Altezza della scheda
        /// </summary>
        /// <value></value>
        public int TabHeight { get; set; }

        public void refresh()
        {


            var MainLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.Transparent
            };

            //Contiene la lista dei Pulsanti
            StackLayout ActiveLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                HeightRequest = TabHeight
            };

            StackLayout TabsStackLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.Transparent,
                HeightRequest=0
            };

            //TabsLayout
            StackLayout TabsLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                Padding= new Thickness(0,2,0,0)
            };

            // Headers go into the horizontal row in list order, which sets their left-to-right
            // order.
            foreach (TabControl Tab in tabs)
            {
                ActiveLayout.Children.Add(Tab);                
            }                            

            foreach (TabControl Tab in tabs)
            {
                TabsLayout.Children.Add(Tab.ContentTab);                    
                // Removing the handler before adding it keeps one subscription per tab when
                // refresh() runs more than once.
                Tab.Tapped -= Tab_Tapped;
                Tab.Tapped += Tab_Tapped;
            }

            MainLayout.Children.Add(ActiveLayout);
            MainLayout.Children.Add(TabsLayout);



            Content = MainLayout;



        }


        void Tab_Tapped(object sender, TabEventArgs e)
        {
            foreach (TabControl Tab in tabs)
            {
                // Example: with codes "A" and "B", tapping B leaves A unselected and B selected,
                // and TabSelect fires once with the original sender and args.
                Tab.IsSelected = (Tab.Code == e.Tab.Code);

                if (Tab.IsSelected && TabSelect != null)
                {

                    // A subscriber's exception is swallowed so the remaining tabs are still
                    // restyled.
                    try
                    {
                        TabSelect(sender, e);
                    }
                    catch (System.Exception)
                    {
                    }
                }
                Tab.Refresh();
            }
        }
    }
}
