/*
 * Builds a selectable list row for a LettureIdriche_Zona: a checkbox-style ImageButton in a
 * 50-wide left column and the zone's Descrizione in the text column. On every bind with a non-null
 * item, the BindingContextChanged handler clears both stacks and creates a new ImageLabelDetail
 * and ImageButton. The button's dataSource is the bound item, its Checked value is seeded from
 * Selected, and ChkSeleziona_Tapped is hooked to it. Tapping toggles the button and writes the new
 * state back to the item's Selected, so the selection lives in the data objects rather than in the
 * cell. Items flagged IsLocal are shown checked with the on icon whatever their Selected value.
 */
using Xamarin.Forms;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Control;
using ImageButton = RenbeRex.GaltaZa.BL.Control.ImageButton;

namespace RenbeRex.GaltaZa.Pages.LettureContatori
{
    public class Control_ElencoZone : ViewCell
    {
        /// <summary>
        /// Declared here with a private setter and set on each bind with a non-null item; the
        /// layouts take their colours from AppStyle directly.
        /// </summary>
        public Xamarin.Forms.Color BackgroundColor { get; private set; }

        public Control_ElencoZone()
        {
            StackLayout ViewColumn_1 = new StackLayout()
            {
                BackgroundColor = Xamarin.Forms.Color.FromHex("#ececec"),
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 2),
            };


            // Unlike in the other list cells, nothing in this file sets a colour on this strip.
            var borderStateRow = new StackLayout()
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
                    new ColumnDefinition { Width = new GridLength(50,GridUnitType.Absolute) },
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

            // Captured by the handler and reassigned on each binding.
            LettureIdriche_Zona zonaItem = null;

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


                    // The cast happens only after this null check; a context of another type would
                    // still throw at the cast.
                    if (rowData != null) //c'è sempre perchè la lista non include la riga del totale/vuota
                    {
                        zonaItem = (LettureIdriche_Zona)rowData;

                        //Reset
                        statusBoxView.BackgroundColor = Xamarin.Forms.Color.Transparent;
                        // Removes the button created by the previous binding, together with the
                        // handler hooked to it, before a new one is added.
                        statusBoxView.Children.Clear();
                        centralStack.Children.Clear();

                        //simbolo di selezione
                        ImageButton btSeleziona = new ImageButton(new ImageButtonItem()
                        {
                            IconImageOff = "ico_checkbutton_off.png",
                            IconImage = "ico_checkbutton_preOn.png",
                            dataSource = zonaItem
                        }, true);
                        // Reads the item's current Selected value, so a recycled cell shows each
                        // zone's own selection.
                        btSeleziona.Checked = zonaItem.Selected;
                        // Handler attached to a button created per binding. Buttons from earlier
                        // bindings are removed from the box above.
                        btSeleziona.Tapped += ChkSeleziona_Tapped;
                        statusBoxView.Children.Add(btSeleziona);

                        // IsLocal overrides the display: the button is checked and shows the on
                        // icon, but this code does not change Selected on the item.
                        if (zonaItem.IsLocal)
                        {
                            btSeleziona.Checked = true;
                            btSeleziona.Item.IconImage = "ico_checkbutton_on.png";
                            btSeleziona.Refresh();
                        }

                        // Sets the property declared in this class, not a colour on any of the
                        // views.
                        BackgroundColor = AppStyle.List_Item_BG_Color;

                        centralStack.Children.Add(
                            new ImageLabelDetail(
                            "",
                            zonaItem.Descrizione,
                            26, //image size
                            18, //text size
                            FontAttributes.Bold,
                            LayoutOptions.Start //text position alias vertical alignment
                            ));

                    }
                };
                
                // Column 0 spanning both rows; here that column is 50 wide, so the checkbox is
                // visible beside the text.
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

                borderStateRow.Children.Add(rowCell);

                ViewColumn_1.Children.Add(borderStateRow);

               
                // Assigned last, once the whole tree is built.
                View = ViewColumn_1;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reaches the model through e.Item.dataSource, the item handed to the button when it was
        /// created, rather than through the cell's binding context.
        /// </summary>
        void ChkSeleziona_Tapped(object sender, ImageButtonEventArgs e)
        {
            ImageButton s2 = (ImageButton)sender;
            // Example: for an item with Selected false, a tap makes Checked true and the next line
            // stores true on the item; a second tap sets both back to false. An IsLocal item
            // starts with Checked true, so its first tap sets Selected to false.
            s2.Checked = !s2.Checked;

            ((LettureIdriche_Zona)e.Item.dataSource).Selected = s2.Checked;
        }
    }
}
