/*
 * Builds a black, centred tile menu from a list of item descriptions and raises Tapped with the
 * item whose tile was touched. The constructor does all the work. It creates a grid of four
 * equal-height rows. For each item it builds a coloured tile holding three centred labels and
 * places it at the item's Column and Row. Each tile's tap handler closes over its own item, so
 * subscribers receive Info_MenuEventArgs for exactly that tile. Nothing is rebuilt after
 * construction, so changing an item later has no effect on tiles already shown.
 */
namespace RenbeRex.GaltaZa.Control
{

    using Xamarin.Forms;
    using System;
    using System.Linq;

    /// <summary>
    /// Carries the tapped tile's item description to Tapped subscribers.
    /// </summary>
    public class Info_MenuEventArgs : EventArgs
    {
        public Info_Menu.InfoMenuItems Info { get; set; }
        public Info_MenuEventArgs(Info_Menu.InfoMenuItems info)
        {
            Info = info;
        }
    }
    public class Info_Menu : ContentView
    {
        public event EventHandler<Info_MenuEventArgs> Tapped;

        public Info_Menu(System.Collections.Generic.List<InfoMenuItems> items)
        {

            var mainContent = new StackLayout
            {

                BackgroundColor = Color.Black,

                HorizontalOptions = LayoutOptions.Center,

                VerticalOptions = LayoutOptions.Center
            };
            var mainGrid = new Grid
            {
                ColumnSpacing = 5,
                RowSpacing = 5,

                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // Only rows are declared, each one star-sized, so four rows share the grid height
            // equally. Columns are not declared, so the grid's defaults apply to whatever Column
            // indexes the items use.
            foreach (int i in Enumerable.Range(0, 4).ToList())
            {
                mainGrid.RowDefinitions.Add(new RowDefinition()
                {
                    Height = new GridLength(1, GridUnitType.Star)
                });
            }
            foreach (Info_Menu.InfoMenuItems item in items)
            {

                var layout = new StackLayout();
                var tapped = new TapGestureRecognizer();
                // The handler is copied to a local before the null check, so a subscriber removed
                // between the check and the call cannot cause a null invocation. The lambda
                // captures the loop's item, which is a fresh variable per iteration, so the third
                // tile reports the third item rather than the last one.
                tapped.Tapped += (s, e) =>
                {
                    var handler = Tapped;
                    if (handler != null) handler(this, new Info_MenuEventArgs(item));
                };
                // The same recognizer is attached to both the outer tile and the inner block, so a
                // touch on either area reports this item.
                layout.GestureRecognizers.Add(tapped);
                var l1 = new StackLayout()
                {
                    BackgroundColor = item.BackgroundColor,
                };
                layout.BackgroundColor = item.BackgroundColor;
                l1.GestureRecognizers.Add(tapped);
                var Immmagazzino = new Image
                {
                    BackgroundColor = item.BackgroundColor,
                    Source = MasterDetail.App.FileImageSource(item.IconImage),
                    HeightRequest = 60,
                    WidthRequest = 60,
                };
                Immmagazzino.SizeChanged += (object sender, EventArgs e) =>
                {
                    layout.ForceLayout();
                };

                // The outer tile requests 150 by 150 with 2 of padding around an inner block that
                // requests 100 by 100 with 10 of padding. Both are painted in the item's colour,
                // so the tile reads as one coloured square.
                layout.Padding = 2;
                l1.Padding = new Thickness(10);
                var titleLabel = new Label()
                {
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    Text = item.TextPrinci,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.Black,
                    FontFamily = Device.OnPlatform("AvenirNextCondensed-Bold",
                            "sans-serif-condensed", null), // Picking typeface for Android 
                };

                var emailLabel = new Label()
                {
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    Text = item.TextEmail,
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = Color.Black,
                    FontFamily = Device.OnPlatform("AvenirNextCondensed-Bold",
                        "sans-serif-condensed", null), // Picking typeface for Android 
                };

                var numberLabel = new Label()
                {
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    Text = item.TextNumero,
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = Color.Black,
                    FontFamily = Device.OnPlatform("AvenirNextCondensed-Bold",
                "sans-serif-condensed", null), // Picking typeface for Android 
                };

                l1.Children.Add(titleLabel);
                l1.Children.Add(emailLabel);
                l1.Children.Add(numberLabel);

                l1.HeightRequest = 100;
                l1.WidthRequest = 100;
                layout.Children.Add(l1);

                layout.HeightRequest = 150;
                layout.WidthRequest = 150;

                // Positions are not checked, so two items with the same Column and Row are placed
                // in the same cell.
                mainGrid.Children.Add(layout, item.Column, item.Row);
            }

            mainContent.Children.Add(mainGrid);

            this.Content = mainContent;
        }


        /// <summary>
        /// Describes one tile. NavigateType and Operazione are not read by the menu itself; they
        /// travel to Tapped handlers inside the event args.
        /// </summary>
        public class InfoMenuItems
        {
            public string IconImage { get; set; }

            public Color BackgroundColor { get; set; }
            public string TextPrinci { get; set; }
            public string TextEmail { get; set; }
            public string TextNumero { get; set; }

            public int Column { get; set; }
            public int Row { get; set; }

            public Type NavigateType { get; set; }
            public object Operazione { get; set; }
        }

    }
}
