/*
 * Builds a list cell for one Customer_Statement_Details entry with the same layout as the
 * administrator cell: a nested StackLayout and grid built once, with a central stack of labels
 * refilled on every binding-context change. Each label starts with a prefix from
 * App.BL.Get_LabelText, which is passed a key and an Italian default. The prefix is followed by
 * fields of the bound item's Customer or by its TotalBalanceString.
 */
using System;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ElevApp.Model;
using Xamarin.Forms;
namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public class Control_ElencoAmministratoriClienti : ViewCell
    {

        public Color BackgroundColor { get; private set; }


        public Control_ElencoAmministratoriClienti()
        {
            StackLayout sl1 = new StackLayout() { BackgroundColor = Color.FromHex("#ececec"), Spacing = 0, Padding = new Thickness(0, 0, 0, 2), Orientation = StackOrientation.Vertical };
            StackLayout sl2 = new StackLayout() { Spacing = 0, Padding = new Thickness(5, 0, 0, 0), };
            // Column 0 has zero width, so the status box placed there occupies no horizontal
            // space. The border colour given here is replaced by the item colour a few lines
            // below.
            Grid gridStackItemContainer = new Grid()
            {
                Padding = new Thickness(0, 1, 1, 1),
                RowSpacing = 1,
                ColumnSpacing = 1,
                BackgroundColor = AppStyle.Chiamate_BorderColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions = {
                     new RowDefinition { Height = new GridLength (70, GridUnitType.Star) },
                     new RowDefinition { Height = new GridLength (30, GridUnitType.Star)},

                 },
                ColumnDefinitions = {
                      new ColumnDefinition{ Width = new GridLength (0) },
                      new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star)},
                 },

            };

            gridStackItemContainer.BackgroundColor = AppStyle.List_Item_BG_Color;



            StackLayout statusBoxView = new StackLayout() { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(5) };

            Customer_Statement_Details Item = null;

            StackLayout centralStack = new StackLayout() { BackgroundColor = AppStyle.List_Item_BG_Color, Spacing = 0, Padding = new Thickness(10, 0, 0, 0), VerticalOptions = LayoutOptions.CenterAndExpand };


            try
            {
                // ClassId is bound to a Chiamata_Stato property of the bound object. The binding
                // context that statusBoxView inherits from the cell is what triggers the handler
                // below.
                statusBoxView.SetBinding(ClassIdProperty, "Chiamata_Stato");
                statusBoxView.BindingContextChanged += (sender, e) =>
                {
                    OnBindingContextChanged();
                    object item = BindingContext;
                    // This is a direct cast. Null skips the rebuild and any other type throws; the
                    // handler runs after the constructor, so the constructor's catch does not
                    // cover it.
                    Item = (Customer_Statement_Details)item;

                    // Only Item is checked here, yet Item.Customer is dereferenced below and must
                    // be set.
                    if (Item != null)
                    {

                        // Recycled cells keep their children, so both stacks are emptied before
                        // the three new labels are added.
                        statusBoxView.Children.Clear();
                        centralStack.Children.Clear();
                        statusBoxView.BackgroundColor = Color.Transparent;

                        //Stato 
                        statusBoxView.Children.Add(new ImageLabelDetail("", "", 45, 18, FontAttributes.Bold, LayoutOptions.CenterAndExpand));
                        BackgroundColor = AppStyle.List_Item_BG_Color;
                        // With the default prefix, Code "C01" and Description "Rossi" give
                        // "Cliente: C01 - Rossi".
                        centralStack.Children.Add(new ImageLabelDetail("", App.BL.Get_LabelText(this, "lblCliente", "Cliente: ") + Item.Customer.Code+" - "+ Item.Customer.Description, 0, 15, FontAttributes.Bold, LayoutOptions.Start));
                        // Unlike the administrator cell, no postal code is shown, and Prov is
                        // written as " (RM) " with spaces on both sides.
                        centralStack.Children.Add(new ImageLabelDetail("", App.BL.Get_LabelText(this, "lblIndirizzo", "Indirizzo: ") + Item.Customer.Address +" "+ Item.Customer.Locality +" ("+ Item.Customer.Prov +") ", 20, 14, FontAttributes.None, LayoutOptions.Start));
                        // The balance appears exactly as TotalBalanceString supplies it; no
                        // formatting happens here.
                        centralStack.Children.Add(new ImageLabelDetail("", App.BL.Get_LabelText(this, "lblSaldoLordo", "Saldo lordo: ") + Item.TotalBalanceString, 20, 14, FontAttributes.None, LayoutOptions.Start));
                    }
                };


                gridStackItemContainer.Children.Add(statusBoxView, 0, 1, 0, 2);
                gridStackItemContainer.Children.Add(centralStack, 1, 0);

                StackLayout sl3 = new StackLayout() { Spacing = 0, Padding = new Thickness(0, 0, 0, 0) };

                sl3.Children.Add(gridStackItemContainer);
                sl2.Children.Add(sl3);
                sl1.Children.Add(sl2);
                View = sl1;

            }
            catch (Exception exe)
            {

            }
        }
    }
}
