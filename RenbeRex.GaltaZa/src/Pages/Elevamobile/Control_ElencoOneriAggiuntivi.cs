/*
 * Builds a list cell that shows one additional charge as its description followed by its amount.
 * The constructor nests a grid inside two stacks and places a status box and a text stack in that
 * grid. Nothing is filled in until a binding context arrives. The status box's
 * BindingContextChanged handler then casts the cell's context to AdditionalTax and rebuilds the
 * children of both stacks, so one cell can be reused for different items.
 */
using RenbeRex.GaltaZa.Control;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public class Control_ElencoOneriAggiuntivi : ViewCell
    {
        public Color BackgroundColor { get; private set; }
        public Control_ElencoOneriAggiuntivi()
        {
            StackLayout StackCentralBox = new StackLayout
            {
                BackgroundColor = Color.FromHex("#ececec"),
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 2),

            };
            StackLayout HeaderBox = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(5, 0, 0, 0),
            };
            // The two fixed rows give 70 + 1 spacing + 30 + 2 padding = 103 units of height. The
            // first column has width zero, so anything placed in it takes no horizontal space and
            // the star column gets the full width.
            Grid HeaderGrid = new Grid
            {
                Padding = new Thickness(0, 1, 1, 1),
                RowSpacing = 1,
                ColumnSpacing = 1,
                BackgroundColor = AppStyle.Chiamate_BorderColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(70, GridUnitType.Absolute) },
                    new RowDefinition { Height = new GridLength(30, GridUnitType.Absolute) },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width  = new GridLength(0) },
                    new ColumnDefinition {Width = new GridLength(2,GridUnitType.Star) },
                }
            };
            // Replaces the border color set in the initializer, so the 1-unit padding and spacing
            // show the list item color.
            HeaderGrid.BackgroundColor = AppStyle.List_Item_BG_Color;

            StackLayout statusBoxView = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = 5,
            };
            AdditionalTax Item = null;

            StackLayout centralStack = new StackLayout
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            // An exception raised while building the layout is discarded and View stays
            // unassigned. The handler runs later, outside this try.
            try
            {
                statusBoxView.SetBinding(StackLayout.ClassIdProperty, "Chiamata_Stato");
                // Runs whenever the box receives a new binding context; old children are cleared
                // first.
                statusBoxView.BindingContextChanged += (sender, e) =>
                {
                    OnBindingContextChanged();
                    var model = BindingContext;
                    Item = (AdditionalTax)model;

                    // A null context skips this whole block, so the previous item's labels stay on
                    // screen.
                    if (Item != null)
                    {
                        statusBoxView.Children.Clear();
                        centralStack.Children.Clear();
                        statusBoxView.BackgroundColor = Color.Transparent;
                        string socFiltertitle = "";
                        // The status label gets an empty title and empty detail text.
                        statusBoxView.Children.Add(new ImageLabelDetail(socFiltertitle, "", 45, 18, FontAttributes.Bold, LayoutOptions.CenterAndExpand));

                        this.BackgroundColor = AppStyle.List_Item_BG_Color;

                        // Amount is joined through its default string conversion: description
                        // "Fee" with amount 12 becomes "Fee 12".
                        centralStack.Children.Add(new ImageLabelDetail("", Item.Description + " " + Item.Amount, 20, 14, FontAttributes.None, LayoutOptions.Start));
                    }
                };

                // The right and bottom bounds are exclusive, so this spans column 0 across rows 0
                // and 1.
                HeaderGrid.Children.Add(statusBoxView, 0, 1, 0, 2);

                // Column 1, row 0; row 1 of that column stays empty.
                HeaderGrid.Children.Add(centralStack, 1, 0);
                StackLayout ListItem = new StackLayout
                {
                    Spacing = 0,
                    Padding = new Thickness(0, 0, 0, 0),
                    Children = { HeaderGrid }
                };
                HeaderBox.Children.Add(ListItem);
                StackCentralBox.Children.Add(HeaderBox);
                this.View = StackCentralBox;
            }
            catch
            {
            }
        }
    }
}
