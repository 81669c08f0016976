/*
 * Renders one row of the added-articles list as a Xamarin.Forms ViewCell, and also provides a
 * delete handler for such a row. The constructor builds a fixed layout once: a grey outer stack, a
 * padded stack, and a two-row grid with a status box in column 0 and a text stack in column 1.
 * When the binding context changes, a handler on the status box rebuilds the labels from the bound
 * ArticoloLetto_ListItem, so a recycled cell shows the current article. OnDelete asks for
 * confirmation through the page field, deletes the article by Id through the client and then
 * reloads that page.
 */
using RenbeRex.AppMag.Model;
using RenbeRex.GaltaZa.BL;
using RenbeRex.GaltaZa.BL.Pages;
using RenbeRex.GaltaZa.BL.Pages.Elevapp;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using Plugin.TextToSpeech;
using System;
using Xamarin.Forms;
using MenuItem = Xamarin.Forms.MenuItem;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public  class Control_ElencoArticoliAggiunti : ViewCell
    {
        Page_Magazzino_raccolta_dati_articolo_Modifica pageEdit;
        /// <summary>
        /// Set to List_Item_BG_Color on each non-null rebind; the private setter means only this
        /// class writes it.
        /// </summary>
        public Color BackgroundColor { get; private set; }

        Page_MagazzinoCausali pageCaus = new Page_MagazzinoCausali();
        /// <summary>
        /// OnDelete uses this page to show the confirmation dialog and to reload after a deletion;
        /// every cell creates its own instance, as it also does with pageCaus.
        /// </summary>
        Page_Magazzino_raccolta_dati_articolo page = new Page_Magazzino_raccolta_dati_articolo();

        public Control_ElencoArticoliAggiunti()
        {
            var cell = new StackLayout
            {
                BackgroundColor = Color.FromHex("#ececec"),
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 2)
            };

            var outerStack = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(5, 0, 0, 0)
            };

            // The two star rows split the height 70:30, so a 100-unit-high grid gives 70 to the
            // top row and 30 to the bottom row. Column 0 is fixed at zero width and column 1 takes
            // the remaining width.
            var grid = new Grid
            {
                Padding = new Thickness(0, 1, 1, 1),
                RowSpacing = 1,
                ColumnSpacing = 1,
                BackgroundColor = AppStyle.Chiamate_BorderColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition {Height = new GridLength (70, GridUnitType.Star)},
                    new RowDefinition {Height = new GridLength (30, GridUnitType.Star)},
                },
                ColumnDefinitions = {
                    new ColumnDefinition{Width = new GridLength (0, GridUnitType.Absolute) },
                    new ColumnDefinition{Width = new GridLength (2, GridUnitType.Star) },
                }
            };
            // Replaces the border color set in the initializer, so the one-unit row and column
            // gaps show List_Item_BG_Color.
            grid.BackgroundColor = AppStyle.List_Item_BG_Color;

            var statusBoxView = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 5, 5, 5)
            };

            // Captured by the binding handler and overwritten on each context change, so it holds
            // the article last bound to this cell.
            ArticoloLetto_ListItem ArtiAgg = null;

            var centralStack = new StackLayout
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            try
            {
                // Binds ClassId to the Chiamata_Stato path of whatever item the cell is bound to.
                statusBoxView.SetBinding(StackLayout.ClassIdProperty, "Chiamata_Stato");
                statusBoxView.BindingContextChanged += (sender, e) =>
                {
                    base.OnBindingContextChanged();
                    object sourceBase = BindingContext;
                    // The cell's context is cast directly, so it must be an ArticoloLetto_ListItem
                    // or null. On null the block is skipped and the labels from the previous
                    // article stay.
                    ArtiAgg = (ArticoloLetto_ListItem)sourceBase;
                    if (ArtiAgg != null)
                    {
                        statusBoxView.Children.Clear();
                        centralStack.Children.Clear();
                        statusBoxView.BackgroundColor = Color.Transparent;
                        string testoPerc = "";
                        // An ImageLabelDetail with empty texts fills the status box.
                        ImageLabelDetail lblPerc = new ImageLabelDetail(testoPerc, "", 45, 18, FontAttributes.Bold, LayoutOptions.CenterAndExpand);
                        // Children are cleared first on every context change, so a reused cell
                        // shows only its own labels.
                        statusBoxView.Children.Add(lblPerc);
                        BackgroundColor = AppStyle.List_Item_BG_Color;

                        // The title line joins code and description with a space: code A1 and
                        // description Vite give "A1 Vite".
                        centralStack.Children.Add(new ImageLabelDetail("", ArtiAgg.Code + " " + ArtiAgg.Description, 26, 18, FontAttributes.Bold, LayoutOptions.Start));
                        // Both prefixes come from Get_LabelText, called with a key and a literal.
                        // If the literals are returned, quantity 3 and barcode 800 give
                        // "Quantita':3 - Barcode:800".
                        centralStack.Children.Add(new ImageLabelDetail("", RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "lblQuantita", "Quantita':") + ArtiAgg.Quantita + RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "lblBarcode", " - Barcode:") + ArtiAgg.Barcode, 20, 14, FontAttributes.None, LayoutOptions.Start));
                    }
                };

                // The status box covers column 0 from row 0 up to row 2 exclusive, so it spans
                // both rows; the text stack sits in column 1, row 0.
                grid.Children.Add(statusBoxView, 0, 1, 0, 2);
                grid.Children.Add(centralStack, 1, 0);

                var gridStack = new StackLayout
                {
                    Spacing = 0,
                    Padding = new Thickness(0, 0, 0, 0),
                    Children = { grid }
                };
                outerStack.Children.Add(gridStack);
                cell.Children.Add(outerStack);
                View = cell;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Expects sender to be a MenuItem whose CommandParameter is the row's
        /// ArticoloLetto_ListItem; any other sender makes the casts throw.
        /// </summary>
        async void OnDelete(object sender, EventArgs e)
        {
            var mi = ((MenuItem)sender);
            var item = ((ArticoloLetto_ListItem)mi.CommandParameter);
            // The deletion runs only when the user answers "Si". After the item is removed by Id,
            // OnLoad is called on the same page instance that showed the dialog.
            if (await page.DisplayAlert("Attenzione", "Eliminare la riga " + item.Description + " ?", "Si", "No"))
            {
                RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Products.EliminaArticoloLetto(item.Id); 
                page.OnLoad();
            }          
        }
    }
}
