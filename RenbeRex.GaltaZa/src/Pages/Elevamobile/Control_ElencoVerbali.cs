/*
 * Builds a list cell for an attached document, with a preview made from the document's bytes on
 * the left and its file name on the right. A grid with two fixed rows sits inside two padded
 * stacks. Content is created only in the status box's BindingContextChanged handler. That handler
 * casts the cell's context to DocumentoAllegato and rebuilds the preview stack and the text stack
 * on each rebind.
 */
using RenbeRex.GaltaZa.Control;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public class Control_ElencoVerbali : ViewCell
    {
        public Color BackgroundColor { get; private set; }
        public Control_ElencoVerbali()
        {
            // The 2-unit bottom padding lets this stack's light gray background show as a
            // separator under each row.
            StackLayout StackCentralBox = new StackLayout
            {
                BackgroundColor = Color.FromHex("#ececec"),
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 2),

            };
            // A left padding of 5 indents the whole row.
            StackLayout HeaderBox = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(5, 0, 0, 0),
            };
            // The auto-width first column sizes to the preview. The star
            // column fills the remaining width.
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
                    new ColumnDefinition { Width  = GridLength.Auto },
                    new ColumnDefinition {Width = new GridLength(2,GridUnitType.Star) },
                }
            };
            // Overrides the border color from the initializer, so the grid's padding and spacing
            // show the list item color.
            HeaderGrid.BackgroundColor = AppStyle.List_Item_BG_Color;

            StackLayout statusBoxView = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = 5,
            };
            DocumentoAllegato DocumentItem = null;

            StackLayout centralStack = new StackLayout
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            try
            {
                // The status box's ClassId takes its value from the bound item's Chiamata_Stato
                // property.
                statusBoxView.SetBinding(StackLayout.ClassIdProperty, "Chiamata_Stato");
                // Runs on every new binding context. Previous content is cleared before the
                // preview and label are appended.
                statusBoxView.BindingContextChanged += (sender, e) =>
                {
                    OnBindingContextChanged();
                    var model = BindingContext;
                    DocumentItem = (DocumentoAllegato)model;
                    // Both stacks are cleared ahead of the null check, so a null context leaves
                    // them empty.
                    statusBoxView.Children.Clear();
                    centralStack.Children.Clear();

                    if (DocumentItem != null)
                    {
                        statusBoxView.BackgroundColor = Color.Transparent;
                        // The attachment's raw bytes go to ImageLabelDetail together with an empty
                        // text.
                        byte[] socFiltertitle = DocumentItem.Data;
                        statusBoxView.Children.Add(new ImageLabelDetail(socFiltertitle, "", 45, 18, FontAttributes.Bold, LayoutOptions.CenterAndExpand));

                        this.BackgroundColor = AppStyle.List_Item_BG_Color;

                        // Unlike the preview, this label is given an explicit black text color.
                        centralStack.Children.Add(new ImageLabelDetail("", DocumentItem.FileName, 20, 14, FontAttributes.None,Color.Black, LayoutOptions.Start));
                    }
                };

                // Spans column 0 across rows 0 and 1, so the preview can use the full 70 + 1 + 30
                // = 101 units of height.
                HeaderGrid.Children.Add(statusBoxView, 0, 1, 0, 2);

                // The file name sits in column 1, row 0 only.
                HeaderGrid.Children.Add(centralStack, 1, 0);
                StackLayout ListItem = new StackLayout
                {
                    Spacing = 0,
                    Padding = new Thickness(0, 0, 0, 0),
                    Children = { HeaderGrid }
                };
                HeaderBox.Children.Add(ListItem);
                StackCentralBox.Children.Add(HeaderBox);
                // View is assigned last, after the whole tree is built. If anything above throws,
                // the empty catch discards the exception and the cell has no View.
                this.View = StackCentralBox;
            }
            catch
            {
            }
        }
    }
}
