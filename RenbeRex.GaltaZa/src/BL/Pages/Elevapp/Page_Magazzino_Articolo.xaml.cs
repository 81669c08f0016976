/*
 * Lets an operator look up warehouse articles by barcode, by family and code or by description,
 * record a quantity for each one under a chosen document type, causal and loading/unloading
 * warehouses, review the stored readings and send them to be turned into stock movements. The
 * constructor only stores those selections. OnInit shows a loading view and a title built from
 * them, and OnLoad(bool) builds the search tabs, the detail area and the bottom control menu, then
 * applies device settings through LeggiImpostazioni. A search fills searchContent with tappable
 * rows, and tapping one calls VisualizzaArticolo, which puts a fresh
 * Control_Magazzino_DettagliArticolo panel into detail. AggiungiArticolo stores a reading under an
 * incremented App.BL.MagazzinoSequenza, and InviaDati sends every stored reading and sets that
 * counter back to zero on success. Reset, called by many handlers, clears the search boxes that
 * OnLoad creates, so OnLoad must run before any of them.
 */
using Acr.BarCodes;
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.AppMag.Model;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ElevApp.Model;
using RenbeRex.GaltaZa.Data;
using RenbeRex.GaltaZa.Base;
using ImageButton = RenbeRex.GaltaZa.BL.Control.ImageButton;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_Magazzino_Articolo : ContentPage, IPageModal, IPage
    {
        /// <summary>
        /// Search and display flags filled by LeggiImpostazioni from device parameters. Each one is
        /// true only when its stored value matches exactly, so a missing parameter leaves it false.
        /// </summary>
        private bool Filtra_CodiceArticolo;
        private bool Filtra_Descrizione;
        private bool Filtra_LetturaBarcode;
        private bool Filtra_StatoAttivo;
        private bool Filtra_StatoEliminabile;
        private bool Filtra_StatoFuoriListino;
        private bool Filtra_RicercaDigitazione;
        private bool Filtra_StatoNonUtilizzabile;
        /// <summary>
        /// When true, AggiungiArticolo records a quantity of 1 and ignores the quantity typed into
        /// the article panel.
        /// </summary>
        private bool Proponi1SuQuantitàRilevata;
        /// <summary>
        /// Search mode number passed as text to Get_ListaArticoli. LeggiImpostazioni uses 1 when
        /// the parameter is empty.
        /// </summary>
        private int Filtra_Ricerca;

        /// <summary>
        /// Tabs recreated by every OnLoad. LeggiImpostazioni sets which of the three is selected.
        /// </summary>
        TabControl tab_Descrizione;
        TabControl tab_Barcode;
        TabControl tab_CodiceArticolo;
        TabsControl tabControl;
        /// <summary>
        /// Selections received by the constructor. Either warehouse may be null: OnInit then leaves
        /// out its part of the subtitle, and VisualizzaArticolo passes 0 as its code.
        /// </summary>
        private RenbeRex.AppMag.Model.Magazzini magazzinoDaCaricare_selezionato;
        private RenbeRex.AppMag.Model.Magazzini magazzinoDaScaricare_selezionato;
        private RenbeRex.AppMag.Model.TipoDocumento tipoDocumento_selezionato;
        private RenbeRex.AppMag.Model.CausaliMagazzino causUtil_selezionato;
        /// <summary>
        /// The Leggi and Lista menu commands switch visibility between the acquisition area and the
        /// list of stored readings.
        /// </summary>
        public TabContent mainAcquisizioneContent { get; set; }
        public TabContent mainListaContent { get; set; }
        public TabContent searchContent { get; set; }

        TextBox txtSearchArticolo { get; set; }
        TextBox txtSearchBarcode { get; set; }
        TextBox txtSearchFamigliaArticolo { get; set; }
        TextBox txtSearchCodiceArticolo { get; set; }
        /// <summary>
        /// Operation type and duplication causal from the constructor. They are passed unchanged to
        /// AggiungiArticoloLetto and to the article panel.
        /// </summary>
        byte TipoOperazione { get; set; }
        byte CausaleDuplicazione { get; set; }
        public TabContent listaContent { get; set; }

        public Chiamata_Menu menu { get; set; }

        /// <summary>
        /// Modal wrapper that hosts this page. OnInit writes its subtitle and the Magazzino command
        /// closes it, so it has to be assigned before either runs.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        public ModalPage pageConfirmNFC { get; set; }

        /// <summary>
        /// Sets the title to the label, then "-", then the document description with its code in
        /// brackets. It replaces the content with the loading view, which OnLoad later swaps for
        /// the real layout.
        /// </summary>
        public void OnInit()
        {
            Style = AppStyle.PageStyle;
            Title = MasterDetail.App.BL.Get_LabelText(this, "Title", "Magazzino") + "-" + tipoDocumento_selezionato.Description + "(" + tipoDocumento_selezionato.Codice + ")";
            if (magazzinoDaCaricare_selezionato != null)
            {
                // With loading warehouse Centrale(1) and unloading Negozio(2), the subtitle
                // becomes "Centrale(1)-->Negozio(2)". If only the unloading warehouse is set, its
                // text is appended to whatever subtitle is already there.
                pageModalBase.subTitlePage = magazzinoDaCaricare_selezionato.Description + "(" + magazzinoDaCaricare_selezionato.Code + ")" + "-->";
            }
            if (magazzinoDaScaricare_selezionato != null)
            {
                pageModalBase.subTitlePage += magazzinoDaScaricare_selezionato.Description + "(" + magazzinoDaScaricare_selezionato.Code + ")";
            }

            scrollContent.BackgroundColor = AppStyle.PageBG_color;
            scrollContent.Content = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = {
					RootPage.InitLoading()
				}
            };
        }

        /// <summary>
        /// Rebuilds the page with reload set to true. InviaDati calls this after a successful send.
        /// </summary>
        public void OnLoad()
        {
            OnLoad(true);
        }



        #region "Inizializzazione controlli e variabili"

        /// <summary>
        /// Only stores the selections. No controls exist until OnLoad runs.
        /// </summary>
        public Page_Magazzino_Articolo(byte tipoOperazione, byte causaleDuplicazione,
            RenbeRex.AppMag.Model.Magazzini magazzinoDaCaricare_selezionato,
             RenbeRex.AppMag.Model.Magazzini magazzinoDaScaricare_selezionato,
             RenbeRex.AppMag.Model.TipoDocumento tipoDocumento_selezionato,
            RenbeRex.AppMag.Model.CausaliMagazzino causUtil_selezionato, bool reload)
        {
            InitializeComponent();
            TipoOperazione = tipoOperazione;
            CausaleDuplicazione = causaleDuplicazione;
            this.magazzinoDaCaricare_selezionato = magazzinoDaCaricare_selezionato;
            this.magazzinoDaScaricare_selezionato = magazzinoDaScaricare_selezionato;
            this.tipoDocumento_selezionato = tipoDocumento_selezionato;
            this.causUtil_selezionato = causUtil_selezionato;
          

        }

        /// <summary>
        /// Forwards to OnLoad, which rebuilds the whole page.
        /// </summary>
        void Page_Chiamata_Dettaglio_changeData(bool reload)
        {
            OnLoad(reload);
        }
        /// <summary>
        /// Builds a new control menu on every call and clears ControlBar first, so repeated OnLoad
        /// calls do not stack menus. Removing the handler before adding it keeps a single
        /// subscription.
        /// </summary>
        public void LoadControlMenu()
        {
            var control = new Chiamata_ControlMenu(GetControlMenuItems());
            control.Tapped -= _ControlMenu_Tapped_;
            control.Tapped += _ControlMenu_Tapped_;

            ControlBar.Children.Clear();
            ControlBar.Children.Add(control);

        }
        /// <summary>
        /// Handles bottom menu commands by their Operazione value. Reset after a command clears the
        /// search boxes so the next lookup starts empty.
        /// </summary>
        async void _ControlMenu_Tapped_(object sender, Chiamata_ControlMenuEventArgs e)
        {
            switch ((EnArticoloSelezio)e.Item.Operazione)
            {
                case EnArticoloSelezio.Magazzino:
                    pageModalBase.Close();
                    break;
                case EnArticoloSelezio.Leggi:
                    // The scanner starts only when the acquisition area is already visible. A
                    // first tap from the list view just switches back to acquisition.
                    if (mainAcquisizioneContent.IsVisible)
                    {
                        Launch_BarcodeSearch();
                    }
                    mainListaContent.IsVisible = false;
                    mainAcquisizioneContent.IsVisible = true;
                    break;
                case EnArticoloSelezio.Impostazioni:
                    Page_Magazzino_Impostazioni modalPage = new Page_Magazzino_Impostazioni();
                    modalPage.pageModalBase = RootPage.NavigateToPopup(modalPage);
                    // When the settings popup closes, PageModalBase_OnClose1 rereads the
                    // parameters, so changed filters take effect without a full reload.
                    modalPage.pageModalBase.OnClose += PageModalBase_OnClose1;
                    Reset();
                    break;
                case EnArticoloSelezio.Aggiungi:
                    AggiungiArticolo();
                    Reset();
                    break;
                case EnArticoloSelezio.Lista:
                    Reset();
                    searchContent.Children.Clear();
                    // Clears pending search results before showing the rebuilt list of stored
                    // readings.
                    ListaArticoli();
                    mainListaContent.IsVisible = true;
                    mainAcquisizioneContent.IsVisible = false;
                    break;
                case EnArticoloSelezio.Invia:
                    // Sending runs only if the user confirms the dialog.
                    if (await App.displayConfirm(App.BL.Get_LabelText(this, "MagazzinoInvio_TitleConferma", "Conferma"), App.BL.Get_LabelText(this, "MagazzinoInvio_TxtConferma", "Sei sicuro di voler inviare la generazione dei movimenti di magazzino?"),
                          App.BL.Get_LabelText(this, "MagazzinoInvio_SiConferma", "SI"), App.BL.Get_LabelText(this, "MagazzinoInvio_NoConferma", "NO")))
                    {
                        InviaDati();
                        Reset();

                    }
                    break;
            }
        }

        /// <summary>
        /// Sends every stored reading through ScriviMovimentiCaricoScarico and treats the returned
        /// numbers as movement references. With no stored readings it only shows a warning. Success
        /// requires a non-empty result with no zero in it. For example, [105,106] shows "105,106",
        /// resets the sequence, rebuilds the list and reloads the page, while [105,0] or [] shows
        /// the error and keeps the readings.
        /// </summary>
        public void InviaDati()
        {
            bool ok = false;
            List<RenbeRex.AppMag.Model.ArticoloLetto_ListItem> listArticoli =
                App.BL.Client.client_Products.List_Articoli();
            if (listArticoli.Count > 0)
            {
                var codici = (from M in listArticoli
                              select M.Code).ToArray();
                var quantita = (from M in listArticoli
                                select M.Quantita).ToArray();


                var movimenti = App.BL.Client.client_Products.ScriviMovimentiCaricoScarico(listArticoli);
                if (movimenti.Count > 0)
                {
                    // A zero in the returned list counts as a movement that was not generated, so
                    // the whole send is reported as failed.
                    if ((from M in movimenti
                         where M == 0
                         select M).Count() == 0)
                    {
                        App.displayAlert("", "Sono stati generati i movimenti di magazzino con numero riferimento: " + string.Join(",", movimenti),
                            "OK");
                        // Sets the sequence back to zero, so the next AggiungiArticolo numbers its
                        // reading 1 again.
                        App.BL.MagazzinoSequenza = 0;
                        ListaArticoli();
                        ok = true;
                    }

                }
                if (!ok)
                    App.displayAlert("Errore",
                        "Attenzione: i movimenti di magazzino non sono stati generati a causa di un errore. Informare Velmora Software per verificare il dettaglio dell'errore nella tabella 'Log' presente sul server di interscambio. Le letture eseguite non sono state eliminate.",
                        "OK");


            }
            else
                App.displayAlert("Attenzione", "Attenzione: nessun dato da inviare!", "OK");
            // Reloads only after success, leaving the page untouched when the send failed or there
            // was nothing to send.
            if (ok)
                OnLoad();
        }
        /// <summary>
        /// Rebuilds the list from stored readings. listaContent is added to mainListaContent
        /// only when it is not already there, and EndLoading runs even when the list is empty.
        /// </summary>
        private void ListaArticoli()
        {
            listaContent.Children.Clear();
            // Each stored reading becomes one row showing "code - description" and "Q.tà: quantity
            // - Barcode:barcode".
            foreach (ArticoloLetto_ListItem M in App.BL.Client.client_Products.List_Articoli())
            {
                Label Descrizione = new Label()
                {
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    FontSize = 15,
                    Text = M.Code + " - " + M.Description,
                    TextColor = Color.FromHex("#538552"),


                };
                Label quantita = new Label()
                {
                    FontSize = 15,

                    Text = "Q.tà: " + M.Quantita.ToString() + " - Barcode:" + M.Barcode,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    TextColor = Color.FromHex("#538552"),


                };
                // The causal line is filled only when the reading has a causal code. With code 7
                // and the default label, it reads "Codice causale:7".
                string causale = "";
                if (M.codiceCausale != null)
                    causale = MasterDetail.App.BL.Get_LabelText(this, "causale", "Codice causale:[CAUSALE]").Replace("[CAUSALE]", M.codiceCausale.Value.ToString());
                var searchContentItem = new Control_Articolo_Magazzino(2, M, Descrizione.Text, quantita.Text, causale , "");
                listaContent.HorizontalOptions = LayoutOptions.FillAndExpand;
                listaContent.VerticalOptions = LayoutOptions.FillAndExpand;
                listaContent.Children.Add(searchContentItem);

                // Tapping a row runs ListaItem_Tapped, which opens the edit popup for that stored
                // reading.
                searchContentItem.Tapped += ListaItem_Tapped;

                mainListaContent.BackgroundColor = Color.Aqua;
                if (!mainListaContent.Children.Contains(listaContent))
                    mainListaContent.Children.Add(listaContent);
                mainListaContent.VerticalOptions = LayoutOptions.CenterAndExpand;
                mainListaContent.HorizontalOptions = LayoutOptions.Fill;
            }
            RootPage.EndLoading();

        }
        /// <summary>
        /// Chooses the action from the row's source type. An Articolo opens the detail panel. A
        /// stored reading opens the edit popup, and closing that popup rebuilds the page through
        /// PageModalBase_OnClose.
        /// </summary>
        void ListaItem_Tapped(object sender, Control_Articolo_MagazzinoArgs e)
        {

            if (e.Source is Articolo)
            {
                var item = (Articolo)e.Source;
                VisualizzaArticolo(item.Famiglia, item.Code, item.Barcode, item.Description, true,item.Stato);
                searchContent.Children.Clear();
            }
            if (e.Source is ArticoloLetto_ListItem)
            {
                Page_Magazzino_raccolta_dati_articolo_Modifica page = new Page_Magazzino_raccolta_dati_articolo_Modifica((ArticoloLetto_ListItem)e.Source);
                var popupModifica = RootPage.NavigateToPopup(page, false);
                popupModifica.OnClose += PageModalBase_OnClose;
            }
        }

        /// <summary>
        /// Runs only when the panel holds an article with a non-empty code. It stores the reading
        /// with the next sequence number and the current document, causal and warehouse codes. It
        /// then resets the panel, removes it from detail and clears the search boxes.
        /// </summary>
        private void AggiungiArticolo()
        {
            if (!(string.IsNullOrEmpty(articoloContent.Articolo.Code)))
            {
                double quantita = 0;
                // Uses a fixed quantity of 1 when that setting is on. Otherwise it uses the
                // quantity entered in the panel.
                if (Proponi1SuQuantitàRilevata)
                {
                    quantita = 1;
                }
                else
                    quantita = articoloContent.GetQuantità();

               
                    // The counter is incremented before storing, so the first reading after a
                    // successful send gets number 1.
                    App.BL.MagazzinoSequenza++;
                    App.BL.Client.client_Products.AggiungiArticoloLetto(App.BL.MagazzinoSequenza, tipoDocumento_selezionato.Codice, TipoOperazione, causUtil_selezionato.Code, CausaleDuplicazione,magazzinoDaScaricare_selezionato.Code,magazzinoDaCaricare_selezionato.Code, articoloContent.Articolo.Barcode,
                        articoloContent.Articolo.Code, articoloContent.Articolo.Description,
                        quantita);


                articoloContent.Reset();
                
                


                // Removes at most one panel. The break leaves the loop right after the collection
                // being enumerated has changed.
                foreach (var view in detail.Children)
                {
                    if (view is Control_Magazzino_DettagliArticolo)
                    {
                        detail.Children.Remove(view);
                        articoloContent = null;
                        break;
                    }
                }
                Reset();
            }
        }

        /// <summary>
        /// When validation messages are present, shows the first one's type as the title and its
        /// text as the message. The input is returned unchanged in every case.
        /// </summary>
        public ChiamataDetail ValidateOperation(ChiamataDetail chiamat)
        {
            if (chiamat != null && chiamat.validation != null)
            {
                App.displayAlert(chiamat.validation[0].ValidateType.ToString(), chiamat.validation[0].Text,
                    App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                return chiamat;
            }
            else

                return chiamat;
        }
        #region Control Menu

        /// <summary>
        /// Builds five commands in this order: Magazzino, Leggi, Impostazioni, Lista, Invia. Each
        /// Operazione value is what _ControlMenu_Tapped_ switches on, and each label key is the
        /// enum name with an Italian default.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>
            {
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_magazzino.gif",
                    Operazione = EnArticoloSelezio.Magazzino,
                    Text = App.BL.Get_LabelText(this, EnArticoloSelezio.Magazzino.ToString(),"Magazzino"),
                },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_Leggi.gif",
                    Operazione = EnArticoloSelezio.Leggi,
                    Text =App.BL.Get_LabelText(this, EnArticoloSelezio.Leggi.ToString(),"Leggi"),
                },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_settings.gif",
                    Operazione = EnArticoloSelezio.Impostazioni,
                    Text = App.BL.Get_LabelText(this, EnArticoloSelezio.Impostazioni.ToString(), "Impostazioni"),
                },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "icon_List.png",
                    Operazione = EnArticoloSelezio.Lista,
                    Text = App.BL.Get_LabelText(this, EnArticoloSelezio.Lista.ToString(), "Lista"),
                },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "icon_Magazzino_invia.png",
                    Operazione = EnArticoloSelezio.Invia,
                    Text =App.BL.Get_LabelText(this, EnArticoloSelezio.Invia.ToString(), "Invia"),
                }
            };
        }
        #endregion


        #region Menu RigheDettaglio
        /// <summary>
        /// Builds the single barcode entry of the row menu that OnLoad creates.
        /// </summary>
        public List<Chiamata_Menu.ChiamataMenuItem> GetMenuItems()
        {
            return new List<Chiamata_Menu.ChiamataMenuItem>
            {
                new Chiamata_Menu.ChiamataMenuItem
                {
                   BackgroundColor = Color.FromHex("#14a5c2"),
                    IconImage = "icon_Photo_BarCode.png",
                    Operazione = EnMenuInventario.Barcode,
                    Text = App.BL.Get_LabelText(this, EnMenuInventario.Barcode.ToString(),"Barcode")
                }
            };
        }

        #endregion

        /// <summary>
        /// After the settings popup closes, rereads the parameters and clears the search boxes.
        /// </summary>
        private void PageModalBase_OnClose1(
        object param, bool saved, Action callback)
        {
            LeggiImpostazioni();
            Reset();
        }
        /// <summary>
        /// Reloads every search setting from device parameters in the article-search group.
        /// ModalitaInserimento is read three times: "1" selects barcode, "2" selects code and "3"
        /// selects description, so at most one of those flags is true. For example, "2" selects
        /// only the code tab.
        /// </summary>
        private void LeggiImpostazioni()
        {
        Filtra_StatoNonUtilizzabile = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraŃonUtilizzabile, EnDeviceParameterFuncion.MagazzinoImpostazioniRicercaArticolo) == "1";
        Filtra_StatoAttivo = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraAttivo, EnDeviceParameterFuncion.MagazzinoImpostazioniRicercaArticolo) == "1";
        Filtra_StatoEliminabile = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraEliminabile, EnDeviceParameterFuncion.MagazzinoImpostazioniRicercaArticolo) == "1";
            Filtra_StatoFuoriListino = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.MostraFuoriListino, EnDeviceParameterFuncion.MagazzinoImpostazioniRicercaArticolo) == "1";
            Filtra_LetturaBarcode = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.ModalitaInserimento, EnDeviceParameterFuncion.MagazzinoImpostazioniRicercaArticolo) == "1";
            Filtra_CodiceArticolo = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.ModalitaInserimento, EnDeviceParameterFuncion.MagazzinoImpostazioniRicercaArticolo) == "2";
            Filtra_Descrizione = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.ModalitaInserimento, EnDeviceParameterFuncion.MagazzinoImpostazioniRicercaArticolo) == "3";
            Filtra_RicercaDigitazione = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.RicercaInDigitazione, EnDeviceParameterFuncion.MagazzinoImpostazioniRicercaArticolo) == "1";
            Proponi1SuQuantitàRilevata = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.ProponiUno, EnDeviceParameterFuncion.MagazzinoImpostazioniRicercaArticolo) == "1";
            var RicercaPer = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.ModalitaDiRicerca, EnDeviceParameterFuncion.MagazzinoImpostazioniRicercaArticolo);
            // An empty search mode defaults to "1". Convert.ToInt32 throws on text that is not a
            // number.
            if (string.IsNullOrEmpty(RicercaPer))
                RicercaPer = "1";
            Filtra_Ricerca = Convert.ToInt32(RicercaPer);


            // Copies the input mode onto the tabs that OnLoad built.
            if (tab_Barcode != null || tab_CodiceArticolo != null || tab_Descrizione !=null)
            {
                tab_Barcode.IsSelected = Filtra_LetturaBarcode;
                tab_CodiceArticolo.IsSelected = Filtra_CodiceArticolo;
                tab_Descrizione.IsSelected = Filtra_Descrizione;
            }
            // If no input mode is stored, the barcode tab is selected and "1" is written back, so
            // the next read finds barcode mode.
            if (!Filtra_LetturaBarcode && !Filtra_CodiceArticolo && !Filtra_Descrizione)
                {
              tab_Barcode.IsSelected = true;
                    App.BL.Set_DeviceParameter(EnDeviceParameter.ModalitaInserimento, "1", EnDeviceParameterFuncion.MagazzinoImpostazioniRicercaArticolo);
            }

        // Live search on the description box is attached only when its setting is "1" and the box
        // exists.
        if (Filtra_RicercaDigitazione && txtSearchArticolo != null)
            {
                txtSearchArticolo.TextChange += TxtSearchArticolo_TextChange;

            }

        }
        #endregion
        #region "Gestione dati"
        /// <summary>
        /// Vertical stack holding the causal label, the tabs, the search results and the list.
        /// VisualizzaArticolo adds the article panel at the end and removes it again.
        /// </summary>
        private StackLayout detail { get; set; }
        private Control_Magazzino_DettagliArticolo articoloContent { get; set; }
        /// <summary>
        /// Rebuilds every control from scratch on each call, so handlers attached to the old
        /// controls go away with them. LeggiImpostazioni runs only after the tabs and text boxes
        /// exist, because it selects tabs and may attach a handler to txtSearchArticolo.
        /// </summary>
        public void OnLoad(bool reload)
        {
            Color txtColore = Color.FromHex("#060606");
            tabControl = new TabsControl(Color.FromHex("#d9effa"), Color.FromHex("#6dc1e7"), 2, Color.FromHex("f6ffff"), Color.FromHex("286986"),20);

            tabControl.TabHeight = 20;
            // Selecting the Barcode tab starts the camera scanner through TabControl_TabSelect.
            tabControl.TabSelect += TabControl_TabSelect;
            tab_Barcode = new TabControl("Barcode", "Barcode", tabControl);
            tab_Barcode.IsSelected = Filtra_LetturaBarcode;

            tab_Barcode.IsSelected = Filtra_LetturaBarcode;
            txtSearchBarcode = new TextBox("Barcode", "", "", txtColore, null, 30, null, false);
            searchContent = new TabContent(Color.Transparent, Color.Transparent, 2);
            listaContent = new TabContent(Color.Transparent, Color.Transparent, 2);

            mainAcquisizioneContent = new TabContent(Color.Transparent, Color.Transparent, 0);
            mainListaContent = new TabContent(Color.Transparent, Color.Transparent, 0);
            new ImageButton(new ImageButtonItem
            {
                Text = App.BL.Get_LabelText(this,"btnImpostazioniarticolo","Impostazioni"),
                IconImage = "ico_settings.gif"
            });

            ImageButton cercaBarcode_Button = new ImageButton(new ImageButtonItem
            {
                Text = App.BL.Get_LabelText(this,"btnCercaBarcode","Cerca"),
                IconImage = "ico_search.png"
            });
            cercaBarcode_Button.Tapped += BtnCercaBarcode_Tapped;
            tab_Barcode.ContentTab.Children.Add(txtSearchBarcode);
            tab_Barcode.ContentTab.Children.Add(cercaBarcode_Button);

            // The code tab has two boxes, family and code, and both are passed to the search.
            tab_CodiceArticolo = new TabControl("Code", "Codice articolo", tabControl);
            StackLayout CodArticoloDettagli = new StackLayout { Orientation = StackOrientation.Horizontal };
            txtSearchFamigliaArticolo = new TextBox("Articolo:(famiglia-codice)", "", "", txtColore, null, 50);
            txtSearchCodiceArticolo = new TextBox("", "", "", txtColore, null, 150);
            CodArticoloDettagli.Children.Add(txtSearchFamigliaArticolo);
            CodArticoloDettagli.Children.Add(txtSearchCodiceArticolo);

            tab_CodiceArticolo.IsSelected = Filtra_CodiceArticolo;
            ImageButton cercaArticolo_Button = new ImageButton(new ImageButtonItem
            {
                Text = App.BL.Get_LabelText(this,"btnCercaCodiceArticolo","Cerca"),
                IconImage = "ico_search.png"
            });
            cercaArticolo_Button.Tapped += BtnCercaCodiceArticolo_Tapped;
            tab_CodiceArticolo.ContentTab.Children.Add(CodArticoloDettagli);
            tab_CodiceArticolo.ContentTab.Children.Add(cercaArticolo_Button);
            tab_Descrizione = new TabControl("Descrizione", "Descrizione", tabControl);
            txtSearchArticolo = new TextBox("Descrizione", "", "", txtColore, null, null);
            ImageButton btnDescrizione = new ImageButton(new ImageButtonItem
            {
                Text = App.BL.Get_LabelText(this,"btnCercaArticolo","Cerca"),
                IconImage = "ico_search.png"
            });
            btnDescrizione.Tapped += BtnCercaArticolo_Tapped;
            tab_Descrizione.IsSelected = Filtra_Descrizione;
            tab_Descrizione.ContentTab.Children.Add(txtSearchArticolo);
            tab_Descrizione.ContentTab.Children.Add(btnDescrizione);

            TabControl tab_NFC = new TabControl("NFC", "NFC", tabControl);
            TextBox txtScansioneNFC = new TextBox("NFC", "", "", txtColore, null, null);
            ImageButton btnNFC = new ImageButton(new ImageButtonItem
            {
                Text = App.BL.Get_LabelText(this,"btnCercaNfc","Cerca"),
                IconImage = "ico_search.png"
            });
            tab_NFC.ContentTab.Children.Add(txtScansioneNFC);
            tab_NFC.ContentTab.Children.Add(btnNFC);

            // Live search for all four boxes is switched by the RicercaDigitazione parameter in
            // the inventory settings group, not the warehouse group that LeggiImpostazioni reads.
            if (App.BL.Client.client_Users.Get_DeviceParameter(
                            EnDeviceParameter.RicercaDigitazione, EnDeviceParameterFuncion.InventarioImpostazioniRicercaArticolo) == "1")
            {
                txtSearchCodiceArticolo.TextChange += TxtSearchCodiceArticolo_TextChange;
                txtSearchArticolo.TextChange += TxtSearchArticolo_TextChange;
                txtSearchBarcode.TextChange += TxtSearchBarcode_TextChange;
                txtSearchFamigliaArticolo.TextChange += TxtSearchFamigliaArticolo_TextChange;
            }

            // Only these three tabs are added, in this order. refresh draws them.
            tabControl.tabs.Add(tab_Barcode);
            tabControl.tabs.Add(tab_CodiceArticolo);
            tabControl.tabs.Add(tab_Descrizione);
            tabControl.refresh();
            LeggiImpostazioni();

            mainAcquisizioneContent.Children.Add(tabControl);
            mainAcquisizioneContent.Children.Add(searchContent);
            mainListaContent.Children.Add(listaContent);
            mainListaContent.IsVisible = false;
            // Shows the causal as "code - description", so causUtil_selezionato must be set.
            LabelValue_Detail labelValue_DettagliMagazzino_CausaleMagazzino = new LabelValue_Detail("Causale:",
                causUtil_selezionato.Code + " - " + causUtil_selezionato.Description
                , "lblCausale", this);


            detail = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { labelValue_DettagliMagazzino_CausaleMagazzino,
                             tabControl ,searchContent,
                             mainListaContent
                }
            };


            // Empties the previous layout before installing the new one.
            if (scrollContent.Content is StackLayout)
                ((StackLayout)scrollContent.Content).Children.Clear();
            var options = GetMenuItems();

            menu = new Chiamata_Menu(options);
            menu.Tapped += Menu_Tapped;

            scrollContent.Content = new StackLayout
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = {
                              detail
                }
            };
            // The control menu is rebuilt last, after the content is in place.
            LoadControlMenu();

        }

        /// <summary>
        /// Live search by family and code. The changed value is ignored and both boxes are read
        /// directly.
        /// </summary>
        private void TxtSearchFamigliaArticolo_TextChange(string value)
        {
            CercaArticolo(txtSearchFamigliaArticolo.Text, txtSearchCodiceArticolo.Text, "", "",Filtra_Ricerca.ToString());
        }

        private void TxtSearchBarcode_TextChange(string value)
        {
        }

        /// <summary>
        /// Live search by description, reading the box directly.
        /// </summary>
        private void TxtSearchArticolo_TextChange(string value)
        {
            CercaArticolo("", "", "", txtSearchArticolo.Text,Filtra_Ricerca.ToString());
        }

        private void TxtSearchCodiceArticolo_TextChange(string value)
        {
            CercaArticolo(txtSearchFamigliaArticolo.Text, txtSearchCodiceArticolo.Text, "", "",Filtra_Ricerca.ToString());
        }

        /// <summary>
        /// Hides the list view so the results are visible, then searches by description.
        /// </summary>
        private void BtnCercaArticolo_Tapped(object sender, ImageButtonEventArgs e)
        {
            mainListaContent.IsVisible = false;
            CercaArticolo("", "", "", txtSearchArticolo.Text,Filtra_Ricerca.ToString());
        }
        /// <summary>
        /// Replaces previous results with those from Get_ListaArticoli, filtered by the status
        /// flags and search mode. A null result leaves the area empty. Each row shows
        /// "Famiglia-Code" above the description: family A1 and code 100 give "A1-100".
        /// </summary>
        void CercaArticolo(string famigliaArticolo, string codArticolo, string barcode, string descrizione,string RicercaPer)
        {
            searchContent.Children.Clear();
            List<Articolo> listaArticoli = App.BL.Client.client_Products.Get_ListaArticoli(famigliaArticolo, codArticolo, barcode, descrizione, Filtra_StatoAttivo, Filtra_StatoEliminabile, Filtra_StatoFuoriListino, Filtra_StatoNonUtilizzabile,RicercaPer);
            if (listaArticoli != null)
                foreach (Articolo articolo in listaArticoli)
                {
                    Label Descrizione = new Label()
                    {
                        FontSize = 15,
                        Text = articolo.Famiglia + "-" + articolo.Code,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        TextColor = Color.FromHex("#538552"),
                        
                    };
                    Label quantita = new Label()
                    {
                        FontSize = 15,
                        Text = articolo.Description,
                       TextColor = Color.FromHex("#538552")
                    };
                    var searchContentItem = new Control_Articolo_Magazzino(2, articolo, Descrizione.Text,quantita.Text,"","");
                    searchContentItem.Tapped += CellSearch_Tapped;
                    searchContent.Spacing = 10;
                    searchContent.Children.Add(searchContentItem);
                }
        }
        /// <summary>
        /// Clears the results before acting, so the chosen article's panel replaces the list.
        /// </summary>
        void CellSearch_Tapped(object sender, Control_Articolo_MagazzinoArgs e)
        {

    
            searchContent.Children.Clear();

            if (e.Source is Articolo)
            {
                var item = (Articolo)e.Source;
                VisualizzaArticolo(item.Famiglia, item.Code, item.Barcode, item.Description, true,item.Stato);
                searchContent.Children.Clear();
            }
            if (e.Source is ArticoloLetto_ListItem)
            {
                Page_Magazzino_raccolta_dati_articolo_Modifica page = new Page_Magazzino_raccolta_dati_articolo_Modifica((ArticoloLetto_ListItem)e.Source);
                var popupModifica = RootPage.NavigateToPopup(page, false);
                popupModifica.OnClose += PageModalBase_OnClose;
            }
        }

        private void SearchContentItem_Tapped(object sender, TabContentArgs e)
        {
            if (e.Source is Articolo)
            {
                var item = (Articolo)e.Source;
                VisualizzaArticolo(item.Famiglia, item.Code, item.Barcode, item.Description, true,item.Stato);
                searchContent.Children.Clear();
            }
            if (e.Source is ArticoloLetto_ListItem)
            {
                Page_Magazzino_raccolta_dati_articolo_Modifica page = new Page_Magazzino_raccolta_dati_articolo_Modifica((ArticoloLetto_ListItem)e.Source);
                var popupModifica = RootPage.NavigateToPopup(page, false);
                popupModifica.OnClose += PageModalBase_OnClose;
            }
        }
 

        /// <summary>
        /// Clearing mainListaContent also removes listaContent from it. ListaArticoli adds it back
        /// through its Contains check.
        /// </summary>
        void BtnCercaCodiceArticolo_Tapped(object sender, ImageButtonEventArgs e)
        {
            mainListaContent.Children.Clear();
            CercaArticolo(txtSearchFamigliaArticolo.Text, txtSearchCodiceArticolo.Text, "", "",Filtra_Ricerca.ToString());
        }


        void BtnCercaBarcode_Tapped(object sender, ImageButtonEventArgs e)
        {
        }
        /// <summary>
        /// Article currently shown in the panel. It is null when barcode decoding fails or an
        /// uncoded article is discarded.
        /// </summary>
        Articolo ArticoloLetto { get; set; }
        List<double> Rilevazioni { get; set; }
        /// <summary>
        /// An empty family means a barcode lookup through DecodificaArticoloDaBarcode. Otherwise
        /// the article is built from the search row's fields. When search is true, an article
        /// described as "** Non codificato **" is dropped and no panel appears. The scanner passes
        /// false, so an uncoded barcode still gets a panel. The old panel is always removed, and a
        /// new one gets the document, causal and duplication values plus warehouse codes, using 0
        /// for a missing warehouse.
        /// </summary>
        void VisualizzaArticolo(string famigliaArticolo, string codArticolo, string barcode, string description,bool search,EnStatoArticolo enStato)
        {  
            if (String.IsNullOrEmpty(famigliaArticolo))
                ArticoloLetto = App.BL.Client.client_Products.DecodificaArticoloDaBarcode(barcode);
            else
                ArticoloLetto = new Articolo
                {
                    Code = codArticolo,
                    Barcode = barcode,
                    Famiglia = famigliaArticolo,
                    Description = description,
                    Stato = enStato
                };
            if (ArticoloLetto != null)
            {
                if (ArticoloLetto.Description == "** Non codificato **" && search)
                    ArticoloLetto = null;
            }
          
            foreach (var view in detail.Children)
            {
                if (view is Control_Magazzino_DettagliArticolo)
                {
                    detail.Children.Remove(view);
                    articoloContent = null;
                    break;
                }
            }


        articoloContent = null;
            if (ArticoloLetto != null)
            {
                if (articoloContent == null)
                {



                    articoloContent = new Control_Magazzino_DettagliArticolo(ArticoloLetto,
                       tipoDocumento_selezionato.Codice,causUtil_selezionato.CausDup,causUtil_selezionato.Code,
                       CausaleDuplicazione,
                       magazzinoDaScaricare_selezionato != null?magazzinoDaScaricare_selezionato.Code:0, 
                       magazzinoDaCaricare_selezionato != null? magazzinoDaCaricare_selezionato.Code:0
                      );
                    // The panel reports errors through Alert and saves through ArticoloSalvato.
                    // Both are handled below.
                    articoloContent.Alert += ArticoloContent_Alert;
                    articoloContent.ArticoloSalvato += ArticoloContent_ArticoloSalvato;
                    detail.Children.Add(articoloContent);
                }
                else
                {
                    articoloContent.Articolo = ArticoloLetto;
                    articoloContent.Refresh();
                }
            }
            // Clears every search box, including the barcode text that Launch_BarcodeSearch has
            // just written.
            Reset();
        }
        /// <summary>
        /// After the panel saves an article, clears the search boxes for the next lookup.
        /// </summary>
        private void ArticoloContent_ArticoloSalvato()
        {
            Reset();
        }
        /// <summary>
        /// Empties the four search boxes. They exist only after OnLoad has run.
        /// </summary>
        private void Reset()
        {
            txtSearchBarcode.Text = "";
            txtSearchCodiceArticolo.Text = "";
            txtSearchArticolo.Text = "";
            txtSearchFamigliaArticolo.Text = "";
        }
        void ArticoloContent_Alert(string message)
        {

            App.displayAlert("Errore",
            message,
            "OK");
        }

        /// <summary>
        /// Only the tab with code "Barcode" starts a scan. Other tabs just change the visible
        /// inputs.
        /// </summary>
        private void TabControl_TabSelect(object sender, TabEventArgs e)
        {
            if (e.Tab.Code == "Barcode")
            {
                Launch_BarcodeSearch();
            }
        }
        /// <summary>
        /// Awaits one camera read. On failure it shows a dialog and stops. On success it writes the
        /// code into the barcode box and calls VisualizzaArticolo with an empty family, so the
        /// article is decoded from the barcode and uncoded results are kept.
        /// </summary>
        private async void Launch_BarcodeSearch()
        {
            var result = await BarCodes.Instance.Read();
            if (!result.Success)
            {
                await RenbeRex.GaltaZa.MasterDetail.App.displayConfirm(
                    "Lettura barcode fallita!",
                    "Impossibile leggere il barcode",
                    "OK");
                return;
            }
            else
            {
                txtSearchBarcode.Text = result.Code;
                VisualizzaArticolo("", "", result.Code, "", false, 0);
            }
        }
        #endregion
        private void Menu_Tapped(object sender, Chiamata_MenuEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the whole page when the edit popup closes, whether or not it saved.
        /// </summary>
        void PageModalBase_OnClose(
              object param,
            bool saved, Action callback)
        {
            OnLoad(true);
        }








    }
}
