/*
 * Builds a list cell that shows one Amministrator_ListItem. A fixed tree of StackLayouts around a
 * two-column grid is created once in the constructor, and its labels are rebuilt whenever the
 * binding context changes. The grid's first column has zero width, so the status box placed there
 * takes no horizontal room, and the readable content is the central stack of two labels.
 */
using System;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using Xamarin.Forms;
using RenbeRex.ElevApp.Model;
using RenbeRex.Global.Model;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public class Control_ElencoAmministratori : ViewCell
    {
        public Color BackgroundColor { get; private set; }



        public Control_ElencoAmministratori()
        {
            StackLayout sl1 = new StackLayout() { BackgroundColor = Color.FromHex("#ececec"), Spacing = 0, Padding = new Thickness(0, 0, 0, 2) };
            StackLayout sl2 = new StackLayout() { Spacing = 0, Padding = new Thickness(5, 0, 0, 0), };
            // The two star rows split the height 70:30, but statusBoxView spans both rows and
            // centralStack sits in row 0. Column 0 has a fixed zero width and column 1 takes the
            // rest.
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

            // Replaces the border colour set in the initializer, so the one-unit padding and
            // spacing show the item colour rather than a border colour.
            gridStackItemContainer.BackgroundColor = AppStyle.List_Item_BG_Color;



            StackLayout statusBoxView = new StackLayout() { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(5) };

            Amministrator_ListItem AdmiItems = null;

            StackLayout centralStack = new StackLayout() { BackgroundColor = AppStyle.List_Item_BG_Color, Spacing = 0, Padding = new Thickness(10, 0, 0, 0), VerticalOptions = LayoutOptions.CenterAndExpand };


            try
            {
                // ClassId follows a Chiamata_Stato property of whatever object is bound. The
                // cell's binding context is inherited by statusBoxView, and that is what makes the
                // handler below fire.
                statusBoxView.SetBinding(ClassIdProperty, "Chiamata_Stato");
                statusBoxView.BindingContextChanged += (sender, e) =>
                {
                    OnBindingContextChanged();
                    object item = BindingContext;
                    // This is a direct cast. A null context leaves AdmiItems null and skips the
                    // rebuild, while any other type throws here, outside the constructor's try
                    // block.
                    AdmiItems = (Amministrator_ListItem)item;

                    if (AdmiItems != null)
                    {

                        // Cells are reused for different rows, so the old labels are removed
                        // first; without this, each rebind would append more labels.
                        statusBoxView.Children.Clear();
                        centralStack.Children.Clear();
                        statusBoxView.BackgroundColor = Color.Transparent;

                        //Stato 
                        statusBoxView.Children.Add(new ImageLabelDetail("", "", 45, 18, FontAttributes.Bold, LayoutOptions.CenterAndExpand));
                        BackgroundColor = AppStyle.List_Item_BG_Color;
                        centralStack.Children.Add(new ImageLabelDetail("", AdmiItems.Code +" "+ AdmiItems.Description, 26, 18, FontAttributes.Bold, LayoutOptions.Start));
                        // With Address "Via Roma 1", Cap "00100", Locality "Roma" and Prov "RM",
                        // this reads "Via Roma 1 00100 Roma(RM)", with no space before the
                        // parenthesis; a null part becomes an empty string.
                        centralStack.Children.Add(new ImageLabelDetail("", AdmiItems.Address + " " + AdmiItems.Cap + " " + AdmiItems.Locality + "(" + AdmiItems.Prov + ")", 20, 14, FontAttributes.None, Color.Black, LayoutOptions.Start));
                    }
                };


                // Spans column 0 only, across both rows, while centralStack takes row 0 of column
                // 1.
                gridStackItemContainer.Children.Add(statusBoxView, 0, 1, 0, 2);
                gridStackItemContainer.Children.Add(centralStack, 1, 0);

                StackLayout sl3 = new StackLayout() { Spacing = 0, Padding = new Thickness(0, 0, 0, 0) };

                sl3.Children.Add(gridStackItemContainer);
                sl2.Children.Add(sl3);
                sl1.Children.Add(sl2);
                // The visible tree is sl1, sl2, sl3, then the grid. The 2-unit bottom padding of
                // sl1 lets its grey background show as a strip below each item.
                View = sl1;

            }
            catch (Exception exe)
            {

            }
        }

    }
}
