/*
 * Lays out a horizontal row of menu items, each an icon next to a bold caption, and raises Tapped
 * with the tapped item. An enabled item gets a tap recognizer with two guards. Taps within one
 * second of the item's last accepted tap are ignored. The item is also disabled, with a spinner
 * over its icon, until the handler returns or throws; the handler runs once from a 0.1 s timer.
 * Disabled items get no recognizer and show their icon inside a dark translucent box. Each item
 * keeps its last accepted tap time in its own dataUltimoClick field, cleared when the menu is
 * built.
 */
using RenbeRex.GaltaZa.MasterDetail;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{
    /// <summary>
    /// Carries the tapped item, with its Operazione value, to Tapped subscribers.
    /// </summary>
    public class Chiamata_ControlMenuEventArgs : EventArgs
    {
        public Chiamata_ControlMenu.Chiamata_ControlMenuItem Item { get; set; }

        public Chiamata_ControlMenuEventArgs(Chiamata_ControlMenu.Chiamata_ControlMenuItem item)
        {
            this.Item = item;
        }
    }


    public class Chiamata_ControlMenu : ContentView
    {

        /// <summary>
        /// Raised once per accepted tap on an enabled item; with no subscribers a tap does nothing,
        /// not even show the spinner.
        /// </summary>
        public event EventHandler<Chiamata_ControlMenuEventArgs> Tapped;

        public Chiamata_ControlMenu(List<Chiamata_ControlMenuItem> items)
        {
            var Linea1 = new StackLayout()
            {
                HeightRequest = 100,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal
            };


            foreach (Chiamata_ControlMenuItem item in items)
            {
                // Clearing the timestamp means the first tap after the menu is built always passes
                // the one-second check below.
                item.dataUltimoClick = null;

                // Starts hidden and stopped; only an accepted tap shows it, and it is placed over
                // the icon only for enabled items.
                var LoadingIndicator = new ActivityIndicator()
                {
                    IsEnabled = false,
                    IsRunning = false,
                    IsVisible = false,
                    Color = Color.Red,
                    BackgroundColor = Color.Gray,
                    Opacity = 0.6
                };

                var itemContentMenu = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Padding = 0,
                    WidthRequest = 200,
                    VerticalOptions = LayoutOptions.EndAndExpand
                };

                if (item.Enabled)
                {
                    var contentMenuTapGR = new TapGestureRecognizer();
                    contentMenuTapGR.Tapped += (s, e) =>
                    {
                        EventHandler<Chiamata_ControlMenuEventArgs> handler = Tapped;
                        if (handler != null)
                        {

                            // Each tap is compared with the last accepted one: with taps at 0 s,
                            // 0.8 s and 1.2 s, the first is accepted, the second ignored and the
                            // third accepted, because 1.2 s is more than 1 s after 0 s.
                            if (item.dataUltimoClick == null || (DateTime.Now - item.dataUltimoClick.Value).TotalSeconds > 1)
                            {
                                item.dataUltimoClick = DateTime.Now;
                                // Disabling the item's layout before the handler runs keeps the
                                // item from taking more input until the callback enables it again.
                                itemContentMenu.IsEnabled = false;
                                LoadingIndicator.IsEnabled = true;
                                LoadingIndicator.IsRunning = true;
                                LoadingIndicator.IsVisible = true;
                                bool isLoading = false;
                                // The handler is deferred to a 0.1 s timer after the spinner is
                                // shown; every path of the callback returns false, so the timer
                                // fires once.
                                Device.StartTimer(TimeSpan.FromSeconds(0.1), () =>
                                {
                                    if (!isLoading)
                                    {
                                        isLoading = true;
                                        try
                                        {
                                            // If the handler throws, the exception is swallowed
                                            // and the item is enabled again with the spinner
                                            // hidden.
                                            handler(this, new Chiamata_ControlMenuEventArgs(item));
                                            itemContentMenu.IsEnabled = true;
                                            LoadingIndicator.IsEnabled = false;
                                            LoadingIndicator.IsRunning = false;
                                            LoadingIndicator.IsVisible = false;
                                            return false;
                                        }
                                        catch (Exception ex)
                                        {
                                            itemContentMenu.IsEnabled = true;
                                            LoadingIndicator.IsEnabled = false;
                                            LoadingIndicator.IsRunning = false;
                                            LoadingIndicator.IsVisible = false;
                                            return false;
                                        }

                                    }
                                    return false;

                                });
                            }
                        }
                    };
                    itemContentMenu.GestureRecognizers.Add(contentMenuTapGR);
                }


                // The icon and the spinner both go into this absolute layout, which places them at
                // the same spot so the spinner covers the icon.
                AbsoluteLayout itemAbsLayout = new AbsoluteLayout();

                Image itemImage = new Image()
                {
                    Aspect = Aspect.AspectFit,
                    BackgroundColor = item.BackgroundColor,
                    HeightRequest = 40,
                    WidthRequest = 40,
                    HorizontalOptions = LayoutOptions.Center,
                    Source = App.FileImageSource(item.IconImage)
                };

                var greyLayout = new StackLayout()
                {
                    BackgroundColor = Color.Gray,
                    HeightRequest = 40,
                    WidthRequest = 40,
                    HorizontalOptions = LayoutOptions.Center,
                    Opacity = 0.5
                };

                LoadingIndicator.HorizontalOptions = LayoutOptions.CenterAndExpand;
                LoadingIndicator.VerticalOptions = LayoutOptions.CenterAndExpand;
                LoadingIndicator.HeightRequest = 40;
                LoadingIndicator.WidthRequest = 40;

                itemAbsLayout.Children.Add(itemImage);
                itemAbsLayout.Children.Add(LoadingIndicator);

                // Forces the whole item to lay out again whenever the icon's size changes.
                itemImage.SizeChanged += (sender, e) => {
                    itemContentMenu.ForceLayout();
                };

                var itemLabel = new Label()
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Text = item.Text,
                    FontSize = 12,
                    HeightRequest = 30,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Start,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.Black,
                    WidthRequest = 200,
                    FontFamily = Device.OnPlatform(
                        iOS: "AvenirNextCondensed-Bold",
                        Android: "sans-serif-condensed",
                        WinPhone: null)
                };

                var itemWithImageLayout = new StackLayout() { HorizontalOptions = LayoutOptions.Center };


                // Disabled items wrap the icon in a box coloured #80000000, black at half alpha,
                // in place of the gray set above; the spinner layout is not added for them.
                if (!item.Enabled)
                {
                    greyLayout.BackgroundColor = Color.FromHex("#80000000");
                    greyLayout.Children.Add(itemImage);
                    itemWithImageLayout.Children.Add(greyLayout);
                }
                else
                {
                    itemWithImageLayout.Children.Add(itemAbsLayout);
                }

                itemContentMenu.Children.Add(itemWithImageLayout);
                itemContentMenu.Children.Add(itemLabel);


                // Copies the menu's IsVisible once, while the menu is built; later changes to the
                // menu's visibility are not passed on to the row.
                Linea1.IsVisible = this.IsVisible;

                Linea1.Children.Add(itemContentMenu);
            }
            this.Content = Linea1;

        }

        /// <summary>
        /// Describes one menu entry: IconImage, BackgroundColor and Text feed the icon and caption,
        /// and Enabled defaults to true through its backing field.
        /// </summary>
        public class Chiamata_ControlMenuItem
        {
            public string IconImage { get; set; }

            public bool Visible { get; set; }

            public Color BackgroundColor { get; set; }

            public string Text { get; set; }

            public string SubText { get; set; }

            public object Operazione { get; set; }

            /// <summary>
            /// Time of the last accepted tap, or null before any; the tap handler writes it and the
            /// menu constructor resets it.
            /// </summary>
            public DateTime? dataUltimoClick;

            public bool Enabled
            {
                get
                {
                    return _enabled;
                }
                set
                {
                    _enabled = value;
                }
            }
            private bool _enabled = true;
        }
    }
}
