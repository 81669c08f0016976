/*
 * Builds a home menu as a grid of tappable tiles, one for each HomePage_MenuItems, placed at the
 * item's Column and Row. Each tile shows the item's subtext, icon and text on its background
 * colour. A tap raises Tapped with the item wrapped in HomePage_MenuEventArgs. The menu itself
 * does not act on NavigateType or Operazione; the handler receives them with the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{

    /// <summary>
    /// Home is the same item instance that was passed in the constructor's list, so a handler can
    /// compare it by reference.
    /// </summary>
    public class HomePage_MenuEventArgs : EventArgs
    {
        public HomePage_Menu.HomePage_MenuItems Home { get; set; }
        public HomePage_MenuEventArgs(HomePage_Menu.HomePage_MenuItems home)
        {
            Home = home;
        }
    }

    public class HomePage_Menu : ContentView
    {
        /// <summary>
        /// The tap lambda reads this event when the tap happens, so handlers attached after
        /// construction still receive taps. With no handler attached, a tap does nothing.
        /// </summary>
        public event EventHandler<HomePage_MenuEventArgs> Tapped;

        /// <summary>
        /// Column and Row pick the tile's grid cell. NavigateType and Operazione are not read here
        /// and only reach Tapped handlers.
        /// </summary>
        public class HomePage_MenuItems
        {
            public string IconImage { get; set; }
            public Xamarin.Forms.Color BackgroundColor { get; set; }
            public string Text { get; set; }
            public string SubText { get; set; }
            public int Column { get; set; }
            public int Row { get; set; }
            public Type NavigateType { get; set; }

            public object Operazione { get; set; }
        }

        public HomePage_Menu(List<HomePage_MenuItems> items)
        {

            var PageView = new StackLayout();

            var Content = new Grid { ColumnSpacing = 10, RowSpacing = 10, VerticalOptions = LayoutOptions.FillAndExpand };

            // Adds four star-sized rows that share the height equally. No columns are declared
            // here, so column sizing is left to the Grid's handling of undeclared columns.
            foreach (var val in Enumerable.Range(0, 4).ToList())
            {
                Content.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            }

            foreach (var item in items)
            {
                {
                    StackLayout layout = new StackLayout();

                    var tapGestureRecognizer = new TapGestureRecognizer();
                    // Since C# 5, each foreach iteration gets its own item variable, so every tile
                    // reports its own item rather than the last one in the list.
                    tapGestureRecognizer.Tapped += (s, e) =>
                    {
                        Tapped?.Invoke(this, new HomePage_MenuEventArgs(item));
                    };

                    layout.GestureRecognizers.Add(tapGestureRecognizer);

                    var iconBox = new StackLayout { BackgroundColor = item.BackgroundColor };
                    layout.BackgroundColor = item.BackgroundColor;
                    iconBox.GestureRecognizers.Add(tapGestureRecognizer);

                    iconBox.HorizontalOptions = LayoutOptions.Center;


                    var icon = new Image { BackgroundColor = item.BackgroundColor, Source = RenbeRex.GaltaZa.MasterDetail.App.FileImageSource(item.IconImage), HeightRequest = 60, WidthRequest = 60, };

                    // Re-runs the tile's layout whenever the icon's size changes, so the tile
                    // adapts to the image's measured size.
                    icon.SizeChanged += (sender, e) =>
                    {
                        layout.ForceLayout();
                        return;
                    };

                    iconBox.Padding = 10;
                    layout.Padding = 2;


                    var txt = new Label
                    {
                        Text = item.Text,
                        HorizontalTextAlignment = TextAlignment.Center,
                        HorizontalOptions = LayoutOptions.Center,
                        FontAttributes = FontAttributes.Bold,
                        TextColor = Color.White,
                        FontFamily = Device.OnPlatform("AvenirNextCondensed-Bold", "sans-serif-condensed", null)
                    };

                    var sottotxt = new Label
                    {
                        FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                        Text = item.SubText,
                        HorizontalTextAlignment = TextAlignment.Center,
                        FontAttributes = FontAttributes.Bold,
                        TextColor = Color.White,
                        FontFamily = Device.OnPlatform("AvenirNextCondensed-Bold", "sans-serif-condensed", null)
                    };

                    // The order of these three adds sets the vertical order: subtext above the
                    // icon, and the icon above the text.
                    iconBox.Children.Add(sottotxt);
                    iconBox.Children.Add(icon);
                    iconBox.Children.Add(txt);



                    iconBox.HeightRequest = 100;
                    iconBox.WidthRequest = 100;

                    layout.Children.Add(iconBox);


                    // The 150-unit tile, with padding 2, wraps the 100-unit icon box.
                    layout.HeightRequest = 150;
                    layout.WidthRequest = 150;
                    // If two items share the same Column and Row, their tiles overlap and the
                    // later one is drawn on top.
                    Content.Children.Add(layout, item.Column, item.Row);

                }
            }
            PageView.Children.Add(Content);

            this.Content = PageView;
        }


    }
}
