/*
 * Renders one customer row as a Xamarin.Forms ViewCell with the same nested layout as the article
 * list cell. The constructor builds a grey outer stack, a padded stack and a two-row grid, with a
 * status box in column 0 and a text stack in column 1. A handler on the status box's
 * BindingContextChanged reads the cell's Customer_ListItem and rebuilds two labels: one with code
 * and description, and one with the address.
 */
using RenbeRex.GaltaZa.BL;
using RenbeRex.GaltaZa.BL.Pages;
using RenbeRex.GaltaZa.BL.Pages.Elevapp;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ElevApp.Model;
using Plugin.TextToSpeech;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public  class Control_ElencoClienti : ViewCell
    {
        /// <summary>
        /// Written with List_Item_BG_Color on each non-null rebind; only this class can set it.
        /// </summary>
        public Color BackgroundColor { get; private set; }

        public Control_ElencoClienti()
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

            // The rows share the height 70:30 by star sizing. Column 0 has an absolute width of
            // zero, so column 1 gets all the width.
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
            // Overrides the Chiamate_BorderColor from the initializer, so the one-unit gaps take
            // the list item color.
            grid.BackgroundColor = AppStyle.List_Item_BG_Color;

            var statusBoxView = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 5, 5, 5)
            };

            // Shared with the binding handler, which replaces it with the customer bound most
            // recently.
            Customer_ListItem ClienteItems = null;

            var centralStack = new StackLayout
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            try
            {
                // Binds ClassId to the Chiamata_Stato path on the bound customer item.
                statusBoxView.SetBinding(StackLayout.ClassIdProperty, "Chiamata_Stato");
                statusBoxView.BindingContextChanged += (sender, e) =>
                {
                    base.OnBindingContextChanged();
                    object sourceBase = BindingContext;
                    // A direct cast, so the cell's context must be a Customer_ListItem or null. On
                    // null, nothing is cleared and the previous customer's labels remain.
                    ClienteItems = (Customer_ListItem)sourceBase;
                    if (ClienteItems != null)
                    {
                        statusBoxView.BackgroundColor = Color.Transparent;

                        string testoPerc = "";
                        ImageLabelDetail lblPerc = new ImageLabelDetail(testoPerc, "", 45, 18, FontAttributes.Bold, LayoutOptions.CenterAndExpand);
                        // Earlier labels are cleared before adding, so rebinding a recycled
                        // cell does not stack duplicate rows.
                        statusBoxView.Children.Clear();
                        centralStack.Children.Clear();
                        statusBoxView.Children.Add(lblPerc);

                        BackgroundColor = AppStyle.List_Item_BG_Color;

                        // Bold first line: code C7 and description Rossi become "C7 Rossi".
                        centralStack.Children.Add(new ImageLabelDetail("", ClienteItems.Code + " " + ClienteItems.Description, 26, 18, FontAttributes.Bold, LayoutOptions.Start));
                        // The address line formats as address, postal code, a dash, locality and
                        // the province in parentheses. Address "Via Roma 1", Cap 10100, Locality
                        // Torino and Prov TO give "Via Roma 1 10100 - Torino (TO) ", including the
                        // trailing space.
                        centralStack.Children.Add(new ImageLabelDetail("", ClienteItems.Address + " " + ClienteItems.Cap + " - " + ClienteItems.Locality + " (" + ClienteItems.Prov + ") ", 20, 14, FontAttributes.None, LayoutOptions.Start));
                    }
                };

                // Column 0 spans rows 0–1 for the status box; the text stack goes in column 1, row
                // 0, the 70-star row.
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
    }
}
