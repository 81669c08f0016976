/*
 * A Xamarin.Forms page for collecting stock article readings: the user types or scans a barcode,
 * picks a quantity on a stepper, and the page records the article through the products client.
 * OnInit builds the controls and the control menu, so it must run before any other member that
 * touches them. The menu's add, list and send entries share the barcode box and stepper, which are
 * cleared after each action. Selecting a row in the list opens an edit popup, and closing that
 * popup reloads the list through OnLoad.
 */
using System;
using System.Collections.Generic;
using RenbeRex.AppMag.Model;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ZenteniaMobile.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    /// <summary>
    /// Pagina di raccolta dati articolo
    /// </summary>
    public partial class Page_Magazzino_raccolta_dati_articolo : ContentPage, IPage, IPageModal
    {
        private TextBox Textbarcode;
        private Label lblArtIns;
        private Grid grid;
        private Image ImageICon;
        private Label lblQuanti;
        private Stepper stepper;
        private ListView listaArticAgg;
        /// <summary>
        /// Last article decoded from a barcode by Controllo; its Code and Description are used for
        /// the recorded reading and the confirmation message.
        /// </summary>
        private Articolo ultimoArticoloLetto { get; set; }
        private ArticoloLetto ElimiaArticoloLetto { get; set; }
        /// <summary>
        /// Popup opened by OnSelection; a new one replaces it on each selection.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        private Articolo articoloSelezionato { get; set; }

        public Page_Magazzino_raccolta_dati_articolo()
        {
            InitializeComponent();
        }

        private void Stepper_ValueChanged(object sender, ValueChangedEventArgs e)
        {

            // NewValue arrives as a double, but the stepper moves in steps of 1, so moving it to 3
            // shows "Quantità: 3".
            lblQuanti.Text = string.Format("Quantità: {0}", e.NewValue);

           
        }
        public void OnInit()
        {

            LoadControlMenu();

            this.Style = (Style)AppStyle.PageStyle;
            this.Title = App.BL.Get_LabelText(this, "Title", "Articolo");

            Textbarcode = new TextBox(App.BL.Get_LabelText(this, "Txtbarcode", "Barcode articolo:"), "", "", Color.White);


            lblArtIns = new Label
            {
                Text = App.BL.Get_LabelText(this, "lblArtIns", "Articoli inseriti:"),
                FontSize = 20,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
                
            };

            grid = new Grid();

            grid.RowDefinitions.Add(new RowDefinition
            {
                Height = (GridLength)39
            });

            grid.RowDefinitions.Add(new RowDefinition
            {
                Height = (GridLength)39
            });

            grid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(2, GridUnitType.Star)
            });

            grid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(2, GridUnitType.Star)
            });


            // Quantity range is 0 to 50. Zero is the "no quantity" value that Controllo rejects.
            stepper = new Stepper { Value = 0, Minimum = 0, Maximum = 50, Increment = 1 };

            stepper.ValueChanged += Stepper_ValueChanged;


            // With the default text "Quantità: {0}", the only placeholder takes the first argument
            // after the format, the empty string. The label therefore starts as "Quantità: " until
            // the stepper first changes.
            lblQuanti = new Label
            {
                Text = string.Format(App.BL.Get_LabelText(this, "lblQuanti", "Quantità: {0}"), "", App.BL.Get_LabelText(this, "lblQuanti_PH", ""), Color.White, stepper.Value),
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            };

            listaArticAgg = new ListView { VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand,   HasUnevenRows = true, ItemTemplate = new DataTemplate(typeof(Control_ElencoArticoliAggiunti)) };

            // Removing the handlers before adding them keeps each one subscribed once.
            listaArticAgg.ItemTapped -= OnTap;
            listaArticAgg.ItemSelected -= OnSelection;
            listaArticAgg.ItemSelected += OnSelection;
            listaArticAgg.ItemTapped += OnTap;

            ImageICon = new Image { Source = "icon_Photo_BarCode.png", };

            var TapImage = new TapGestureRecognizer();
            TapImage.Tapped += TapImage_Tapped;

            ImageICon.GestureRecognizers.Add(TapImage);

            // The grid has two rows and two columns: row 0 holds the barcode box and the scan
            // icon, and row 1 holds the quantity label and the stepper.
            grid.Children.Add(Textbarcode, 0, 0);
            grid.Children.Add(ImageICon, 1, 0);
            grid.Children.Add(stepper, 1, 1);
            grid.Children.Add(lblQuanti, 0, 1);

            ContentInput.Children.Add(grid);
            ContentInput.Children.Add(lblArtIns);
            ContentInput.Children.Add(listaArticAgg);

            this.Content = centralContent;

        }
     

        /// <summary>
        /// Only the first scanned result is used. Controllo runs at once, so a scan records the
        /// article if the stepper already holds a quantity. Unlike the menu's add action, the
        /// fields are not cleared afterwards.
        /// </summary>
        private async void TapImage_Tapped(object sender, EventArgs e)
        {
            await RootPage.ScanBarcode(
                   "Scan barcode",
                   "Scansiona il barcode",
                   false,
                   (result) =>
                   {
                       this.Textbarcode.Text = result[0].OriginalValue;
                       Controllo();
                   });

        }
        private void OnTap(object sender, ItemTappedEventArgs e)
        {

        }

        private void OnSelection(object sender, SelectedItemChangedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared, so nothing opens in that case.
            if (e.SelectedItem == null)
                return;

            // The cast holds because the list's ItemsSource is always filled by
            // Get_ElencoArticoloAggiunto with ArticoloLetto_ListItem objects.
            var page = new Page_Magazzino_raccolta_dati_articolo_Modifica((ArticoloLetto_ListItem)e.SelectedItem);

            pageModalBase = RootPage.NavigateToPopup(page);

            pageModalBase.OnClose += PageModalBase_OnClose;

        }


        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            // The list reloads whether or not the popup reports a save, so it shows any edits made
            // there.
            OnLoad();
        }

        #region Controllo
        /// <summary>
        /// Checks run in order and stop at the first failure: a barcode that is a single space, a
        /// quantity of 0, then a barcode shorter than 3 characters. For example, "AB" with quantity
        /// 2 passes the first two checks and fails the length check.
        /// </summary>
        public void Controllo()
        {
            //Controllo barcode
            if (Textbarcode.Text == " ")
            {

                App.displayMessage(this, "Attenzione", "Attenzione: barcode articolo non indicato.", "ok");
                return;
            }
            //Controllo quantità
            if (stepper.Value == 0)
            {

                App.displayMessage(this, "Attenzione", "Attenzione: quantità non indicata.", "ok");
                return;
            }

            //controllo minimo 3 caratteri
            if (Textbarcode.Text.Length < 3)
            {

                App.displayMessage(this, "Attenzione", "Codice barcode errato", "ok");
                return;
            }
            // The decoded article is stored in ultimoArticoloLetto, and its Code and Description
            // feed both the recorded reading and the confirmation message.
            ultimoArticoloLetto = App.BL.Client.client_Products.DecodificaArticoloDaBarcode(Textbarcode.Text);

            // Records the reading under App.BL.MagazzinoSequenza with the raw barcode, the decoded
            // code and description, and the stepper value as the quantity. The six intermediate
            // arguments are passed as null.
            App.BL.Client.client_Products.AggiungiArticoloLetto(App.BL.MagazzinoSequenza, null, null, null, null, null, null, Textbarcode.Text, ultimoArticoloLetto.Code, ultimoArticoloLetto.Description, stepper.Value);

            App.displayMessage(this,"Aggiungi", "Aggiunto articolo "+ultimoArticoloLetto.Code+" "+ultimoArticoloLetto.Description, "ok");


        }

        #endregion

        #region Control
        public void LoadControlMenu()
        {
            // The menu items come from GetControlMenuItems. Each item's Operazione is cast back to
            // EnArticoloSelezio in the tap handler.
            Chiamata_ControlMenu _ControlMenu = new Chiamata_ControlMenu(GetControlMenuItems());
            _ControlMenu.Tapped -= _ControlMenu_Tapped_;
            _ControlMenu.Tapped += _ControlMenu_Tapped_;
            ControlBar.Children.Add(_ControlMenu);
        }

        private void _ControlMenu_Tapped_(object sender, Chiamata_ControlMenuEventArgs e)
        {

            // In the add case, the fields are cleared after Controllo whether or not validation
            // stopped early, so a rejected entry has to be re-entered. The list and send cases
            // also clear the fields, and the list case then reloads the list.
            switch ((EnArticoloSelezio)e.Item.Operazione)
            {

                case EnArticoloSelezio.Aggiungi:

                    Controllo();
                    AzzeraCampi();
                    break;

                case EnArticoloSelezio.Lista:
                    AzzeraCampi();
                    listaArticAgg.ItemsSource = Get_ElencoArticoloAggiunto("");
                    break;

                case EnArticoloSelezio.Invia:
                    AzzeraCampi();
                    
                    break;




            }
        }

      
        /// <summary>
        /// Three entries are returned, in this order: add, list and send. Their labels come from
        /// Get_LabelText, keyed by the enum name.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>
            {
                 new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_aggiungi.png",
                    Operazione = EnArticoloSelezio.Aggiungi,
                    Text = App.BL.Get_LabelText(this, EnArticoloSelezio.Aggiungi.ToString(), "Aggiungi Articolo")
                },
                  new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "icon_List.png",
                    Operazione = EnArticoloSelezio.Lista,
                    Text = App.BL.Get_LabelText(this, EnArticoloSelezio.Lista.ToString(), "Lista")
                },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "icon_Magazzino_invia.png",
                    Operazione = EnArticoloSelezio.Invia,
                    Text = App.BL.Get_LabelText(this, EnArticoloSelezio.Invia.ToString(), "Invia")
                }

            };
        }

        #endregion


        #region Azzera Campi
        /// <summary>
        /// Setting the stepper back to 0 fires Stepper_ValueChanged when the value actually
        /// changes, so the label then reads "Quantità: 0".
        /// </summary>
        private void AzzeraCampi()
        {
            Textbarcode.Text = "";
            stepper.Value = 0;
        }

        #endregion

        /// <summary>
        /// Fetches the readings filtered by the given text, then ends the root page's loading
        /// indicator before returning the list.
        /// </summary>
        public List<ArticoloLetto_ListItem> Get_ElencoArticoloAggiunto(string filter)
        {

            List<ArticoloLetto_ListItem> lista = App.BL.Client.client_Products.Get_ElencoArticoloAggiunto(filter);

            RootPage.EndLoading();

            return lista;
        }



        public void Load()
        {
            listaArticAgg.ItemsSource = Get_ElencoArticoloAggiunto("");
        }



        /// <summary>
        /// Called when the edit popup closes, so the list rebuilds from the client's current data.
        /// </summary>
        public void OnLoad()
        {
            Load();

        }

        #region Invia

        private void InviaMovimentiCaricoScarico()
        {
            var pageCausali = new Page_MagazzinoCausali();
            var item = new TipoDocumento();


        }
        #endregion


    }

}
