/*
 * Shows one accounting entry as a vertical list of label-and-value rows, one of which is a link
 * that opens the entry's invoice. The constructor copies preformatted string values from the entry
 * into LabelValue_Detail rows, each with its own label key and one shared
 * Page_EstrattoConto_Dettaglio. Tapping the invoice link runs lnkFattura_onClick, which opens the
 * document by its DocumentID through SystemUtility.
 */
using RenbeRex.GaltaZa.Control;
using RenbeRex.ElevApp.Model;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.BL.Pages.Elevapp;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public  class Control_ElencoDettaglioPartita : ContentView
    {
        public Color BackgroundColor { get; private set; }
        /// <summary>
        /// Read once in the constructor, where its values are passed to the rows as strings, so
        /// setting Item later does not change what is displayed.
        /// </summary>
        public Accounting_AccountingEntry Item { get;  set; }

        /// <summary>
        /// item must not be null, because every row reads one of its properties during
        /// construction.
        /// </summary>
        public Control_ElencoDettaglioPartita(Accounting_AccountingEntry item)
        {
            Item = item;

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
            grid.BackgroundColor = AppStyle.List_Item_BG_Color;

            var statusBoxView = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 5, 5, 5)
            };

            var centralStack = new StackLayout
            {
                BackgroundColor = AppStyle.List_Item_BG_Color,
                Spacing = 0,
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            // A single detail page is built with the EstrattoConto type and null for every other
            // argument, then passed to each row together with that row's label key.
            var pageDettaglio = new RenbeRex.GaltaZa.BL.Pages.Elevapp.Page_EstrattoConto_Dettaglio(EnTipo_EstrattoConto.EstrattoConto, null, null, null, null, null, null);

            centralStack.Children.Add(new LabelValue_Detail("Data registrazione: ", Item.Date_toString, "lblDataReg", pageDettaglio));
            centralStack.Children.Add(new LabelValue_Detail("Documento: ", Item.Document, "lblDocumento", pageDettaglio));
            // The link receives the entry itself as well as the Document text, so a click can hand
            // back the entry from which the document is opened.
            var lnkFattura = new LabelValue_Detail_link("Visualizza fattura: ", Item.Document, "lblDocumentoVisualizza", pageDettaglio, Item);
            // Subscribes through the callbackLink delegate; the handler expects the source it
            // receives to be the entry.
            lnkFattura.onClick += new callbackLink(lnkFattura_onClick);
            centralStack.Children.Add(lnkFattura);
            centralStack.Children.Add(new LabelValue_Detail("Causale: ", Item.Causal, "lblCausale", pageDettaglio));
            // The gross, withholding and net amounts come from the entry's own *_toString
            // properties, so their formatting is decided in the model, not in this view.
            centralStack.Children.Add(new LabelValue_Detail("Importo lordo ", Item.Balance_Total_toString, "lblImportoLordo", pageDettaglio));
            centralStack.Children.Add(new LabelValue_Detail("Ritenuta ", Item.WithholdingTax_ToString, "lblRitenuta", pageDettaglio));
            centralStack.Children.Add(new LabelValue_Detail("Importo netto ", Item.Balance_Net_toString, "lblImportoNetto", pageDettaglio));
            centralStack.Children.Add(new LabelValue_Detail("Mod.pagamento: ", Item.PaymentType, "lblModPaga", pageDettaglio));

            // The status box spans both rows of the zero-width column 0; the rows stack sits in
            // column 1, row 0.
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

            Content = centralStack;
        }

        public ModalPage pageModalBase { get; set; }

        /// <summary>
        /// source must be an Accounting_AccountingEntry, otherwise the cast throws. The document is
        /// opened by DocumentID, not by the Document text shown on the link.
        /// </summary>
        private void lnkFattura_onClick(object source)
        {
            Accounting_AccountingEntry item = (Accounting_AccountingEntry)source;

            RenbeRex.GaltaZa.MasterDetail.App.BL.SystemUtility.ViewDocument(item.DocumentID);
        }
    }
}
