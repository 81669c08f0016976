/*
 * Builds a fixed row for one instalment of an accounting entry. The constructor reads the item
 * once and stacks three label/value rows in a text column: instalment number, expiration date and
 * amount. That column sits in a two-column grid wrapped in grey-backed stacks. No binding is set,
 * so assigning Item later does not change the shown values.
 */
using System;using RenbeRex.GaltaZa.Control;using Xamarin.Forms;
using static  RenbeRex.GaltaZa.MasterDetail.App;
namespace  RenbeRex.GaltaZa.Pages.Elevamobile
{
    public class Control_ElencoDettaglioPartita_Scadenze : ContentView
    {
        public Color BackgroundColor { get; private set; }
        public RenbeRex.ElevApp.Model.Accounting_AccountingEntryExpiration Item { get; set; }

        /// <summary>
        /// The item must be non-null, because its instalment_index, expiration_date_Tostring and
        /// installment_amount_Tostring are read at once.
        /// </summary>
        public Control_ElencoDettaglioPartita_Scadenze(RenbeRex.ElevApp.Model.Accounting_AccountingEntryExpiration item)
        {
            Item = item;
            StackLayout MainStack,TopStack,StatusBox,centralStack;
            Grid TitleBar;

            // The 2-unit bottom padding lets this grey background show as a strip under each row.
            MainStack = new StackLayout {BackgroundColor = Color.FromHex("#ececec"), Spacing = 0, Padding = new Thickness(0, 0, 0, 2) };
            TopStack = new StackLayout { Spacing = 0,Padding=new Thickness(5,0,0,0)};
            // Column 0 has an absolute width of 0, so anything placed there takes no horizontal
            // space, and both rows size to their content.
            TitleBar = new Grid { Padding=new Thickness(0,1,1,1),RowSpacing=1,ColumnSpacing=1 ,BackgroundColor= GaltaZa.Control.AppStyle.Chiamate_BorderColor,VerticalOptions=LayoutOptions.FillAndExpand,RowDefinitions =
                                new RowDefinitionCollection {
                                    new RowDefinition {Height = new GridLength(70, GridUnitType.Auto)},
                                    new RowDefinition {Height = new GridLength(30, GridUnitType.Auto)},
                            },
                                ColumnDefinitions = new ColumnDefinitionCollection {
                                    new ColumnDefinition {Width = new GridLength(0, GridUnitType.Absolute)},
                                    new ColumnDefinition {Width = new GridLength(2, GridUnitType.Star)},
                            } };
            // Replaces the border colour from the initializer, so the 1-unit padding and spacing
            // gaps show the list-item colour.
            TitleBar.BackgroundColor = GaltaZa.Control.AppStyle.List_Item_BG_Color;
            StatusBox = new StackLayout { VerticalOptions = LayoutOptions.Center,HorizontalOptions=LayoutOptions.FillAndExpand,
                Padding=new Thickness(5)};

            centralStack = new StackLayout { BackgroundColor = GaltaZa.Control.AppStyle.List_Item_BG_Color, Spacing = 0, Padding = new Thickness(10, 0, 0, 0), VerticalOptions = LayoutOptions.CenterAndExpand };
            // Built with the EstrattoConto kind and null for every other argument, and used only
            // as the page argument of the three rows below.
            RenbeRex.GaltaZa.BL.Pages.Elevapp.Page_EstrattoConto_Dettaglio page = new RenbeRex.GaltaZa.BL.Pages.Elevapp.Page_EstrattoConto_Dettaglio(GaltaZa.Model.EnTipo_EstrattoConto.EstrattoConto, null, null, null, null, null, null);

            centralStack.Children.Add(new LabelValue_Detail("Rata n.", Item.instalment_index.ToString(), "lbDataRegistrazione", page));
            centralStack.Children.Add(new LabelValue_Detail(" del ", Item.expiration_date_Tostring, "lblDocumento_del", page));
            centralStack.Children.Add(new LabelValue_Detail("Di Importo ", Item.installment_amount_Tostring, "lblDocumento", page));

            // StatusBox spans column 0 and both rows, so it gets no visible width, while the text
            // column fills row 0 of the star column.
            TitleBar.Children.Add(StatusBox, 0, 1, 0, 2);
            TitleBar.Children.Add(centralStack, 1, 0);
            StackLayout StackCentral = new StackLayout { Spacing = 0, Padding = new Thickness(0, 0, 0, 0) };
            StackCentral.Children.Add(TitleBar);
            TopStack.Children.Add(StackCentral);
            MainStack.Children.Add(TopStack);
            Content = MainStack;
        }
    }
}
