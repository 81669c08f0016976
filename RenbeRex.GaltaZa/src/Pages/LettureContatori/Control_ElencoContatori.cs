/*
 * Builds the list row for a LettureIdriche_Contatore, using the same nested layout as the building
 * rows: a grey separator stack, a coloured left strip, and a grid with a zero-width status column
 * and a text column. The constructor wires a BindingContextChanged handler on the status box. On
 * each bind with a non-null item, the handler clears the old labels, colours the strip by IsSaved,
 * and adds a title line with Codice and RagioneSociale plus a read or unread line. The views
 * belong to the cell and are captured by the handler, so recycled cells reuse them.
 */
using System;
using Xamarin.Forms;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Control;

namespace RenbeRex.GaltaZa.Pages.LettureContatori
{
    public class Control_ElencoContatori : ViewCell
    {
        /// <summary>
        /// Declared here with a private setter, and set to AppStyle.List_Item_BG_Color on each bind
        /// with a non-null item; the layouts take their colours from AppStyle directly.
        /// </summary>
        public Xamarin.Forms.Color BackgroundColor { get; private set; }

        public Control_ElencoContatori()
        {
            // Its grey background shows only through the 2-unit bottom padding, which gives the
            // separator line under each row.
            StackLayout ViewColumn_1 = new StackLayout()
            {
                BackgroundColor = Xamarin.Forms.Color.FromHex("#ececec"),
                Spacing = 0,
                Padding = new Thickness(0,0,0,2),
            };

            //border outer state row
            StackLayout borderStateRow = new StackLayout()
            {
                Spacing = 0,
                Padding = new Thickness(5, 0, 0, 0)
            };

            //riga della griglia con bordo unico per tutte le celle
            Grid rowGrid = new Grid()
            {
                Padding = new Thickness(0, 1, 1, 1),
                RowSpacing = 1,
                ColumnSpacing = 1,
                BackgroundColor = AppStyle.Chiamate_BorderColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(70,GridUnitType.Auto) },
                    new RowDefinition { Height = new GridLength(30,GridUnitType.Auto)},
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0,GridUnitType.Absolute) },
                    new ColumnDefinition { Width = new GridLength(2,GridUnitType.Star) }
                }
            };
            // Replaces the border colour from the initializer, so the grid's padding and spacing
            // show the item background.
            rowGrid.BackgroundColor = AppStyle.List_Item_BG_Color;

            //status box
            StackLayout statusBoxView = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5)
            };

            // Captured by the handler below and reassigned on every binding.
            LettureIdriche_Contatore contatoreItem = null;

            //******************************************************

            //***MIDDLE  *****
            
            //******************************************************

            StackLayout centralStack = new StackLayout()
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            //******************************************************

            StackLayout Priorita = new StackLayout()
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0)
            };

            try
            {
                statusBoxView.SetBinding(Xamarin.Forms.Element.ClassIdProperty, "Chiamata_Stato", BindingMode.Default, null);
                // Runs on each bind and rebind of the cell, after the constructor has returned, so
                // the surrounding try does not cover it.
                statusBoxView.BindingContextChanged += (sender, e) =>
                {
                    OnBindingContextChanged();

                    //Get datasource
                    object rowData = BindingContext;              
                    // A null context casts to null and skips the block below; a context of any
                    // other type throws here.
                    contatoreItem = (LettureIdriche_Contatore)rowData;

                    //Reset
                    statusBoxView.BackgroundColor = Xamarin.Forms.Color.Transparent;

                    string StateText = "";

                    // All clearing happens inside this check, so a null context leaves the
                    // previous item's labels and strip colour in place.
                    if ((Object)contatoreItem != null) 
                    {


                        statusBoxView.Children.Clear();
                        centralStack.Children.Clear();
                        BackgroundColor = AppStyle.List_Item_BG_Color;

                        // IsSaved alone decides the strip colour here and the status text below;
                        // no count from the data layer is used for a single meter.
                        if (contatoreItem.IsSaved)
                        {                      
                            borderStateRow.BackgroundColor = AppStyle.Stato_Contatore_Letto_Color;
                        }
                        else
                        {
                            borderStateRow.BackgroundColor = AppStyle.Stato_Contatore_NonLetto_Color;
                        }
                        
                        // Old labels are cleared first, so rebinding the same cell no longer
                        // appends duplicates.
                        statusBoxView.Children.Add(new ImageLabelDetail(
                            StateText,
                            "",
                            45, //image size
                            18, //text size
                            FontAttributes.Bold,
                            LayoutOptions.CenterAndExpand //text position alias vertical alignment
                            ));


                        // Plain concatenation: Codice 7 and RagioneSociale ABC give "7 - ABC".
                        centralStack.Children.Add(
                            new ImageLabelDetail(
                            "",
                            contatoreItem.Codice + " - " + contatoreItem.RagioneSociale,
                            26, //image size
                            18, //text size
                            FontAttributes.Bold,
                            LayoutOptions.Start //text position alias vertical alignment
                            ));

                        // Uses the same flag as the strip colour, so the text and the strip always
                        // agree for the bound item.
                        var Stato = contatoreItem.IsSaved ? "LETTO" : "NON LETTO";

                        centralStack.Children.Add(
                            new ImageLabelDetail(
                            "", Stato, 20, 14, FontAttributes.Italic, LayoutOptions.Start));

                        
                    }
                };
                
                // Column 0 spanning both rows; that column is 0 wide in this grid, so the status
                // box takes no horizontal space.
                rowGrid.Children.Add(statusBoxView, 0, 1, 0, 2);

                // Text column, first row only.
                rowGrid.Children.Add(centralStack, 1, 0);

                //******************************************************

                StackLayout rowCell = new StackLayout()
                {
                    Spacing = 0,
                    Padding = new Thickness(0,0,0,0),
                };
               
                rowCell.Children.Add(rowGrid);

                // The 5-unit left padding of borderStateRow exposes its background as the coloured
                // strip beside the grid.
                borderStateRow.Children.Add(rowCell);

                ViewColumn_1.Children.Add(borderStateRow);

               
                // Assigned last, once the whole tree is built.
                View = ViewColumn_1;
            }
            catch
            {
            }
        }

    }
}
