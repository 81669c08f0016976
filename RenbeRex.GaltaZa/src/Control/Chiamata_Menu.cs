/*
 * Builds a tile menu: from the given items it keeps only those whose module App.BL reports as
 * enabled, lays each out as a coloured tile in a three-column grid, and raises Tapped with the
 * item when its tile is tapped. The filtering happens once in the constructor, so a module enabled
 * later does not change an existing menu. Each tile's taps are debounced with a timestamp stored
 * on the item object itself.
 */
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.MasterDetail;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Xamarin.Forms;
using ImageCircle.Forms.Plugin.Abstractions;

namespace RenbeRex.GaltaZa.Control
{
    public class Chiamata_Menu : ContentView
    {
        /// <summary>
        /// Describes one tile; the constructor below reads its colours, icon, texts and
        /// TipoAbilitazione, and writes dataUltimoClick on each accepted tap.
        /// </summary>
        public class ChiamataMenuItem
        {
            public ChiamataMenuItem()
            { }

            /// <summary>
            /// Sets the module that must be enabled for the tile to appear; the parameterless
            /// constructor leaves it at the enum's default value.
            /// </summary>
            public ChiamataMenuItem(EnModulo tipoAbilitazione)
            {
                TipoAbilitazione = tipoAbilitazione;
            }

            public string IconImage { get; set; }
            public Color BackgroundColor { get; set; }
            public string Text { get; set; }
            public string SubText { get; set; }
            public int Column { get; set; }
            public int Row { get; set; }
            public Type NavigateType { get; set; }
            /// <summary>
            /// Time of the last tap that raised Tapped, null until the first one. Because it lives
            /// on the item, two menus built from the same item instance share one debounce window.
            /// </summary>
            public DateTime? dataUltimoClick { get; set; }
            public object Operazione { get; set; }
            public Color? FontColor { get; set; }
            public EnModulo TipoAbilitazione { get; set; }
        }

        public Chiamata_Menu(List<ChiamataMenuItem> itemsOriginal)
        {
            // Works on a new list, so the caller's list is left unchanged.
            List<ChiamataMenuItem> Items = new List<ChiamataMenuItem>();

            foreach (var item in itemsOriginal)
            {
                if (App.BL.GetModule_Enable(item.TipoAbilitazione))
                {
                    Items.Add(item);
                }
            }


            var stacklayout = new StackLayout();
            var MenuGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // Four equal star-height rows, room for twelve tiles at three per row; no column
            // definitions are added here.
            foreach (var item in Enumerable.Range(0, 4).ToList())
                MenuGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

            // Counts positions among the enabled items only, so a disabled item leaves no gap in
            // the grid.
            int i = 0;
            foreach (var item in Items)
            {
                var layout = new StackLayout();
                var TapGestureRecognizer = new TapGestureRecognizer();
                TapGestureRecognizer.Tapped += (s, e) =>
                {
                    // A tap is accepted only if none was accepted for this item in the last 3
                    // seconds. Example: taps at 0 s, 2 s and 4 s fire at 0 s and 4 s, because the
                    // ignored tap at 2 s does not reset the timestamp.
                    if (item.dataUltimoClick == null || (DateTime.Now - item.dataUltimoClick).Value.TotalSeconds > 3)
                    {

                        item.dataUltimoClick = DateTime.Now;
                        Tapped?.Invoke(this, new Chiamata_MenuEventArgs(item));
                    }
                };

                // The same recognizer also goes on the inner tile, so a tap anywhere on the tile,
                // including the 2-unit padding border, counts.
                layout.GestureRecognizers.Add(TapGestureRecognizer);

                StackLayout menu = new StackLayout();
                menu.BackgroundColor = item.BackgroundColor;
                layout.BackgroundColor = item.BackgroundColor;
                menu.GestureRecognizers.Add(TapGestureRecognizer);


                var image = new Image
                {
                    BackgroundColor = item.BackgroundColor,
                    HeightRequest = 50,
                    WidthRequest = 50,
                    Source = App.FileImageSource(item.IconImage),
                };
                // Re-measures the outer layout when the image's size changes, so the tile does not
                // keep a size computed from the earlier image size.
                image.SizeChanged += (object sender, EventArgs e) =>
                {
                    layout.ForceLayout();
                };

                menu.Padding = 10;
                layout.Padding = 2;

                var nameLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    Text = item.Text,
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = Color.White,
                    FontFamily = Device.OnPlatform<string>(
                         "AvenirNextCondensed-Bold",
                         "sans-serif-condensed",
                         null
                    )
                };
                var SubNameLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    Text = item.SubText,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.White,
                    FontFamily = Device.OnPlatform<string>(
                         "AvenirNextCondensed-Bold",
                         "sans-serif-condensed",
                         null
                    )
                };
                // When set, FontColor replaces the default white on both labels.
                if (item.FontColor != null)
                {
                    SubNameLabel.TextColor = item.FontColor.Value;
                    nameLabel.TextColor = item.FontColor.Value;
                }


                // Stacks the sub text above the icon and the main text below it.
                menu.Children.Add(SubNameLabel);
                menu.Children.Add(image);
                menu.Children.Add(nameLabel);
                menu.HeightRequest = 100;
                menu.WidthRequest = 100;

                layout.Children.Add(menu);
                layout.HeightRequest = 150;
                layout.WidthRequest = 150;

                double RIGA = 0;
                try
                {
                    // Integer division happens before the value is stored as a double. For
                    // example, tile 4 gives row 4 / 3 = 1 and column 4 % 3 = 1, the second tile of
                    // the second row.
                    RIGA = i / 3;
                }
                catch { }
                double COLONNA = i % 3;


                MenuGrid.Children.Add(layout, Convert.ToInt32(COLONNA), Convert.ToInt32(RIGA));
                // The grid is attached only when the first tile is placed, so with no enabled
                // items the view shows an empty StackLayout.
                if (i == 0)
                    stacklayout.Children.Add(MenuGrid);

                i++;
            }

            this.Content = stacklayout;
        }

        /// <summary>
        /// Raised once per accepted tap, with the tapped item in the event args.
        /// </summary>
        public event EventHandler<Chiamata_MenuEventArgs> Tapped;
    }
}
