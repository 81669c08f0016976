/*
 * Defines a list cell for customer accounting entries whose text is filled in when the cell gets a
 * binding context, not in the constructor. The constructor builds the fixed layout once: a grid
 * holding an empty, zero-width StatusBox and a text column, wrapped in grey-backed stacks and set
 * as the cell's View. StatusBox inherits the cell's context, and its BindingContextChanged handler
 * casts that context to Accounting_AccountingEntry. The handler then rebuilds three lines: the
 * causal, the reference number with its date, and the gross balance.
 */
using RenbeRex.GaltaZa.Control;
using Xamarin.Forms;
using static  RenbeRex.GaltaZa.MasterDetail.App;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public class Control_ElencoFattureCliente : ViewCell
    {
        public Color BackgroundColor { get; private set; }

        public Control_ElencoFattureCliente()
        {
            StackLayout MainStack, TopStack, StatusBox,centralStack;
            Grid TitleBar;

            MainStack = new StackLayout { BackgroundColor = Color.FromHex("#ececec"), Spacing = 0, Padding = new Thickness(0, 0, 0, 2) };
            TopStack = new StackLayout { Spacing = 0, Padding = new Thickness(5, 0, 0, 0) };
            TitleBar = new Grid { Padding = new Thickness(0, 1, 1, 1),RowSpacing=1,ColumnSpacing=1, BackgroundColor = GaltaZa.Control.AppStyle.Chiamate_BorderColor,VerticalOptions=LayoutOptions.FillAndExpand ,RowDefinitions =
                                new RowDefinitionCollection {
                                    new RowDefinition {Height = new GridLength(70, GridUnitType.Auto)},
                                    new RowDefinition {Height = new GridLength(30, GridUnitType.Auto)},
                            },
                                ColumnDefinitions = new ColumnDefinitionCollection {
                                    new ColumnDefinition {Width = new GridLength(0, GridUnitType.Absolute)},
                                    new ColumnDefinition {Width = new GridLength(2, GridUnitType.Star)},
                            } };
            TitleBar.BackgroundColor = GaltaZa.Control.AppStyle.List_Item_BG_Color;
            StatusBox = new StackLayout { VerticalOptions = LayoutOptions.Center,HorizontalOptions=LayoutOptions.FillAndExpand,
                Padding=new Thickness(5)};
            // Captured by the handler below and overwritten on each bind; nothing outside the
            // handler reads it.
            RenbeRex.ElevApp.Model.Accounting_AccountingEntry Item=null;
            
            
            
            centralStack = new StackLayout { BackgroundColor = GaltaZa.Control.AppStyle.List_Item_BG_Color, Spacing = 0, Padding = new Thickness(10, 0, 0, 0), VerticalOptions = LayoutOptions.CenterAndExpand };
            // The empty catch covers only building the layout; the handler's body runs later,
            // outside this try.
            try
            {
                // Binds StatusBox's ClassId to the Chiamata_Stato path of whatever object is
                // bound.
                StatusBox.SetBinding(ClassIdProperty, "Chiamata_Stato");
                // Runs each time the cell is bound or rebound; old children are cleared before new
                // labels are added.
                StatusBox.BindingContextChanged += (sender, e) =>
                {
                    base.OnBindingContextChanged();

                    // The context must be an Accounting_AccountingEntry or null, and another type
                    // makes the cast throw. A null context skips the rebuild, so the previous
                    // item's labels stay.
                    var d = BindingContext; Item = (RenbeRex.ElevApp.Model.Accounting_AccountingEntry)d;
                    if (Item != null)
                    {
                        StatusBox.Children.Clear();
                        centralStack.Children.Clear();
                        StatusBox.BackgroundColor = Color.Transparent;
                        string img = "";
                        // With an empty image name and empty text, this entry sits in the
                        // zero-width column and shows nothing.
                        StatusBox.Children.Add(new ImageLabelDetail(img, "", 45, 18, FontAttributes.Bold, LayoutOptions.CenterAndExpand));
                        BackgroundColor = GaltaZa.Control.AppStyle.List_Item_BG_Color;
                        centralStack.Children.Add(new ImageLabelDetail("", Item.Causal, 0, 15, FontAttributes.Bold, LayoutOptions.Start));
                        // Each line joins text from BL.Get_LabelText, given a key and a literal,
                        // with item fields. If the lookups return the literals, NRif "N" and
                        // Date_toString "D" give "Partita: N del D".
                        centralStack.Children.Add(new ImageLabelDetail("", GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "lblpartita", "Partita: ") + Item.NRif + GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "lbldel", " del ") + Item.Date_toString, 20, 14, FontAttributes.None, LayoutOptions.Start));
                        // Uses the same lookup-plus-field pattern for the balance, in regular
                        // rather than bold weight.
                        centralStack.Children.Add(new ImageLabelDetail("", GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "lblSaldoLordo", "Saldo lordo: ") + Item.Balance_Total_toString,20,14,FontAttributes.None, LayoutOptions.Start));
                    }
                };
                TitleBar.Children.Add(StatusBox, 0, 1, 0, 2);
                TitleBar.Children.Add(centralStack, 1, 0);
                StackLayout StackCentral = new StackLayout { Spacing = 0, Padding = new Thickness(0, 0, 0, 0) };
                StackCentral.Children.Add(TitleBar);
                TopStack.Children.Add(StackCentral);
                MainStack.Children.Add(TopStack);
                View = MainStack;
            }
            catch { }
        }
    }
}
