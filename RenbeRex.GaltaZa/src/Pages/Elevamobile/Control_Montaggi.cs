/*
 * Builds a list cell for a mounting-order item: a two-column grid holds a status icon (50 wide)
 * and a detail stack (star width). The grid sits inside a stack whose 5-unit left padding shows a
 * colored state strip. Whenever statusBoxView's binding context changes, the handler reads the
 * cell's context as a MountingOrder_ListItem, picks the strip color and icon from its Open string,
 * and rebuilds three header lines from templated captions.
 */
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ElevApp.Model;
using System;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public class Control_Montaggi : ViewCell
    {
        public Color BackgroundColor { get; private set; }

        public Control_Montaggi()
        {
            // Visible only through contentView's 2-unit bottom padding, where it forms a separator
            // beneath each cell.
            Color baseColor = Color.FromHex("#ececec");

            var contentView = new StackLayout
            {
                BackgroundColor = baseColor,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 2)
            };

            // Its background is set per item. Only the 5-unit left padding shows around rootStack,
            // which gives the colored strip.
            var borderStateRow = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(5, 0, 0, 0)
            };

            // Column 0 is a fixed 50 units for the status icon, and column 1 takes the remaining
            // width for the text.
            var grid = new Grid
            {
                Padding = new Thickness(0, 1, 1, 1),
                RowSpacing = 1,
                ColumnSpacing = 1,
                BackgroundColor = AppStyle.Chiamate_BorderColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions = {
                    new RowDefinition {  Height = new GridLength (70, GridUnitType.Auto) },
                    new RowDefinition {  Height = new GridLength (30, GridUnitType.Auto) }
                },
                ColumnDefinitions = {
                    new ColumnDefinition { Width = new GridLength(50, GridUnitType.Absolute) },
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) }
                }
            };

            // Replaces the border color assigned in the initializer, so the grid shows the
            // list-item background.
            grid.BackgroundColor = AppStyle.List_Item_BG_Color;

            // Left Column
            var statusBoxView = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = 5
            };

            // Captured by the handler closure and reassigned on each binding-context change.
            MountingOrder_ListItem montaggioItem = null;

            // Right columns 
            var centralStack = new StackLayout
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            try
            {
                // Binds statusBoxView's ClassId to the item's Chiamata_Stato.
                statusBoxView.SetBinding(ImageCircle.Forms.Plugin.Abstractions.CircleImage.ClassIdProperty, "Chiamata_Stato");
                // Rows and the icon are cleared and rebuilt each time the binding context
                // changes.
                statusBoxView.BindingContextChanged += (sender, e) =>
                {
                    OnBindingContextChanged();

                    var BindingContext = this.BindingContext;
                    // A direct cast: a context of another type throws InvalidCastException inside
                    // the handler. With a null context, both stacks are left empty.
                    montaggioItem = (MountingOrder_ListItem)BindingContext;
                    statusBoxView.BackgroundColor = Color.Transparent;
                    statusBoxView.Children.Clear();
                    centralStack.Children.Clear();

                    string ImgStato = "";
                    if (montaggioItem != null)
                    {
                        // Open is compared as a string against "True" and "False",
                        // case-sensitively. Any other value, such as "true", leaves ImgStato empty
                        // and keeps the strip color from the previous item.
                        if (montaggioItem.Open == true.ToString())
                        {
                            borderStateRow.BackgroundColor = AppStyle.Stato_Montaggi_InEsecuzione_Color;
                            ImgStato = "ico_stato_chiamata_inesecuzione.png";
                        }
                        else
                        {
                            if (montaggioItem.Open == false.ToString())
                            {
                                borderStateRow.BackgroundColor = AppStyle.Stato_Montaggi_Aperti_Color;
                                ImgStato = "ico_montaggio_accettato.png";
                            }
                        }
                        // A 45-unit image, centred, with no caption text.
                        statusBoxView.Children.Add(new ImageLabelDetail(ImgStato, "", 45, 18, FontAttributes.Bold, LayoutOptions.CenterAndExpand));

                        BackgroundColor = AppStyle.List_Item_BG_Color;

                        // Each caption template has tokens that Replace fills with item fields.
                        // Here OrderCode replaces [NUMERO_COMMESSA].
                        centralStack.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText((this).ToString(), "MontaggioList_NumeroCommessa", "Commessa: [NUMERO_COMMESSA]").Replace("[NUMERO_COMMESSA]", montaggioItem.OrderCode), 20, 18, FontAttributes.Bold, LayoutOptions.Start));
                        centralStack.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText((this).ToString(), "MontaggioList_Impianto", "Impianto: [INDIRIZZO_IMPIANTO]").Replace("[INDIRIZZO_IMPIANTO]", montaggioItem.Address), 20, 14, FontAttributes.Bold, LayoutOptions.Start));
                        // The address token is built as address, postal code, locality and
                        // province in parentheses. If all are empty, it reads "   ()".
                        centralStack.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText((this).ToString(), "MontaggioList_Cliente", "Cliente: [DESCRIZIONE_CLIENTE] - [INDIRIZZO_CLIENTE]").Replace("[DESCRIZIONE_CLIENTE]", montaggioItem.cust_Description).Replace("[INDIRIZZO_CLIENTE]", montaggioItem.cust_Address + " " + montaggioItem.cust_Cap + " " + montaggioItem.cust_Locality + " (" + montaggioItem.cust_Prov + ")"), 20, 14, FontAttributes.None, LayoutOptions.Start));
                    }
                };

                // The overload takes left, right, top, bottom with exclusive ends: column 0
                // spanning rows 0–1. centralStack goes to column 1, row 0.
                grid.Children.Add(statusBoxView, 0, 1, 0, 2);
                grid.Children.Add(centralStack, 1, 0);

                // create the ContentView            
                var rootStack = new StackLayout
                {
                    Spacing = 0,
                    Padding = new Thickness(0, 0, 0, 0),                    
                    Children = { grid }
                };
                
                // Nesting is contentView, then borderStateRow, then rootStack, then grid; the two
                // padded outer layers produce the separator and the state strip.
                borderStateRow.Children.Add(rootStack);
                contentView.Children.Add(borderStateRow);
                this.View = contentView;
            }
            catch
            {

            }
        }
    }
}
