/*
 * Shows the detail of one repair job and lets the technician act on it. OnInit sets the title, the
 * subtitle and a loading placeholder. OnLoad then fetches a RiparazioneDetail into Riparazione, or
 * reuses the one already there when reload is true, and builds three things: the read-only info
 * block, the tile menu from GetMenuItems and the bottom action bar from LoadControlMenu. Action
 * buttons call the interventions client, pass the result through ValidateOperation and redraw the
 * page. Tiles open child popups whose OnClose is wired to PageModalBase_OnClose, which fetches the
 * detail again. Riparazione is the shared state that every method reads, so it must be loaded
 * before the menus are built.
 */
using RenbeRex.AppMag.Model;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.BL.Pages.Elevapp;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_Riparazione_Dettaglio : ContentPage, IPageModal, IPage
    {
        #region property
        /// <summary>
        /// The list entry this page was opened for. OnLoad(false) reads its Riparazione_codCommessa
        /// and IdRisorsa to fetch the detail, OnInit uses its Impianto_Descrizione as the subtitle,
        /// and GetMenuItems uses its CompanyCode for one of the material counts.
        /// </summary>
        public Lista_Riparazioni_Item Riparazione_Item { get; set; }
        /// <summary>
        /// The current detail that all rendering and all server actions read. It stays null until
        /// the first OnLoad(false), so LoadControlMenu, GetMenuItems and the tap handlers work only
        /// after a load. Action handlers replace it with the service result when validation passes.
        /// </summary>
        public RiparazioneDetail Riparazione { get; set; }
        /// <summary>
        /// Rebuilt on every OnLoad. A new instance replaces the previous one, and Menu_Tapped is
        /// attached to each new instance.
        /// </summary>
        public Chiamata_Menu menu { get; set; }
        /// <summary>
        /// OnInit writes the subtitle through this, so it must be assigned before OnInit runs. Most
        /// tile handlers below assign the child popup's ModalPage to it, so after one of them runs
        /// it refers to that child popup.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Only stores the list item. No server call happens here; the detail is fetched later by
        /// OnLoad.
        /// </summary>
        public Page_Riparazione_Dettaglio(Lista_Riparazioni_Item riparazione_Item)
        {
            InitializeComponent();
            this.Riparazione_Item = riparazione_Item;

        }
        #endregion

        #region public methods
        /// <summary>
        /// Runs before OnLoad. It puts a StackLayout holding the loading indicator into
        /// scrollContent, and that placeholder stays until OnLoad replaces the content.
        /// </summary>
        public void OnInit()
        {
            //Layout
            this.Style = Control.AppStyle.PageStyle;
            this.Title = App.BL.Get_LabelText(this, "Title", "Riparazione");
            // Dereferences pageModalBase, so the host must set that property before calling
            // OnInit.
            this.pageModalBase.subTitlePage = Riparazione_Item.Impianto_Descrizione;
            this.scrollContent.BackgroundColor = Control.AppStyle.PageBG_color;
            this.scrollContent.Content = new StackLayout() { BackgroundColor = Color.Transparent, Orientation = StackOrientation.Vertical, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(5, 0, 5, 0), Children = { RootPage.InitLoading() } };
        }
        /// <summary>
        /// Forwards a change notification to OnLoad. True redraws from the current Riparazione, and
        /// false fetches the detail again first.
        /// </summary>
        void Page_Chiamata_Dettaglio_changeData(bool reload)
        {
            this.OnLoad(reload);
        }

        /// <summary>
        /// Picks the action buttons in two passes. The first pass uses the repair state and the
        /// second adjusts for the current resource's role. For example, Iniziata with
        /// RisorsaPartecipante gives Sospendi, Termina and TerminaPartecipazione.
        /// RisorsaSoloPartecipante gives an empty bar whatever the state, and TerminaPartecipante
        /// gives only Riprendi.
        /// </summary>
        public void LoadControlMenu()
        {
            bool isValid;
            // Full catalogue of five buttons. Entries are picked from it by their Operazione
            // value, and each operation chosen in this method has exactly one entry there.
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> AllControlItems = GetControlMenuItems();
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> Items = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();
            Items.Clear();
            // Any state not listed here, such as Terminata, adds no button in this first pass.
            switch (Riparazione.StatoRiparazione)
            {
                #region StatoRiparazione
                case EnStatoRiparazione.Attiva:
                    {
                        Items.Add(AllControlItems.Where(M => (EnOperazioneRiparazione)M.Operazione == EnOperazioneRiparazione.Inizia).FirstOrDefault());
                        break;
                    }
                case EnStatoRiparazione.Iniziata:
                    {
                        Items.Add(AllControlItems.Where(M => (EnOperazioneRiparazione)M.Operazione == EnOperazioneRiparazione.Sospendi).FirstOrDefault());
                        Items.Add(AllControlItems.Where(M => (EnOperazioneRiparazione)M.Operazione == EnOperazioneRiparazione.Termina).FirstOrDefault());
                        break;
                    }
                case EnStatoRiparazione.Sospesa:
                    {
                        Items.Add(AllControlItems.Where(M => (EnOperazioneRiparazione)M.Operazione == EnOperazioneRiparazione.Riprendi).FirstOrDefault());
                        break;
                    }
                    #endregion
            }
            // Runs after the state pass, so the Clear calls in this switch throw away the buttons
            // chosen there.
            switch (Riparazione.StatoRiparazioneRisorsa)
            {
                #region RisorsaSoloPartecipante
                case EnStatoRiparazioneRisorsa.RisorsaSoloPartecipante:
                    {
                        // A resource that only participates gets no action buttons at all.
                        Items.Clear();

                        break;
                    }
                case EnStatoRiparazioneRisorsa.RisorsaPartecipante:
                    {
                        // Appended after the state-based buttons, so a participant sees those
                        // buttons plus end-participation.
                        Items.Add(AllControlItems.Where(M => (EnOperazioneRiparazione)M.Operazione == EnOperazioneRiparazione.TerminaPartecipazione).FirstOrDefault());
                        break;
                    }
                case EnStatoRiparazioneRisorsa.TerminaPartecipante:
                    {
                        // Replaces whatever the state pass chose with a single Riprendi button.
                        Items.Clear();
                        Items.Add(AllControlItems.Where(M => (EnOperazioneRiparazione)M.Operazione == EnOperazioneRiparazione.Riprendi).FirstOrDefault());

                        break;
                    }
                    #endregion
            }

            // Built from the final selection. Its Tapped handler is attached before the control is
            // placed in ControlBar.
            Chiamata_ControlMenu controlChiamataMenu = new Chiamata_ControlMenu(Items);
            // isValid is shared by all branches of this handler. Riprendi, Inizia and Sospendi
            // redraw from the returned detail with OnLoad(true) when it is valid, and otherwise
            // fetch the detail again with OnLoad(false).
            controlChiamataMenu.Tapped += (sender, e) =>
            {
                // Operazione is cast back to EnOperazioneRiparazione, and each of the five
                // catalogue operations has a branch here.
                switch ((EnOperazioneRiparazione)e.Item.Operazione)
                {
                    case EnOperazioneRiparazione.Riprendi:
                        // The service result replaces Riparazione only after it passes validation.
                        RiparazioneDetail resRiprendi = ValidateOperation(App.BL.Client.client_Interventi.Set_Riparazione_Riprendi(Riparazione.CompanyCode, Riparazione.IdCommessa), out isValid);
                        if (isValid)
                            this.Riparazione = resRiprendi;
                        this.OnLoad(isValid);
                        break;
                    case EnOperazioneRiparazione.Inizia:
                        RiparazioneDetail resInizia = ValidateOperation(App.BL.Client.client_Interventi.Set_Riparazione_Inizia(Riparazione.CompanyCode, Riparazione.IdCommessa), out isValid);
                        if (isValid)
                            this.Riparazione = resInizia;
                        this.OnLoad(isValid);
                        break;
                    case EnOperazioneRiparazione.Sospendi:
                        RiparazioneDetail resSospendi = ValidateOperation(App.BL.Client.client_Interventi.Set_Riparazione_Sospendi(Riparazione.CompanyCode, Riparazione.IdCommessa), out isValid);
                        if (isValid)
                            this.Riparazione = resSospendi;
                        this.OnLoad(isValid);
                        break;
                    // Termina and TerminaPartecipazione go through their own methods. Those
                    // methods fetch the detail again with OnLoad(false) rather than redrawing from
                    // the returned detail.
                    case EnOperazioneRiparazione.Termina:

                        TerminaRiparazione();

                        break;
                    case EnOperazioneRiparazione.TerminaPartecipazione:
                        TerminaPartecipazione();
                        break;

                }
            };
            // LoadControlMenu runs on every OnLoad, so clearing first keeps only one action bar on
            // the page.
            this.ControlBar.Children.Clear();
            this.ControlBar.Children.Add(controlChiamataMenu);
        }


        /// <summary>
        /// Ends this resource's participation in the job. On success it shows a confirmation and
        /// then fetches the detail again. On failure ValidateOperation has already shown the first
        /// validation message, if there was one, and the page is left as it was.
        /// </summary>
        void TerminaPartecipazione()
        {
            bool isValid;
            // The result is kept in a local variable first. It becomes Riparazione only after
            // ValidateOperation accepts it.
            RiparazioneDetail riparazioneRes = App.BL.Client.client_Interventi.Set_Riparazioni_Termina_Partecipazione(Riparazione.CompanyCode, Riparazione.IdCommessa);
            // The return value is not needed because it is the same object that is assigned below;
            // only isValid is used.
            ValidateOperation(riparazioneRes, out isValid);
            if (isValid)
                this.Riparazione = riparazioneRes;

            if (isValid)
            {
                // The message body falls back to an empty string unless a label is configured for
                // it.
                App.displayAlert(App.BL.Get_LabelText(this, "Visita_TerminaPartecipazione_title", "Partecipazione terminata"), App.BL.Get_LabelText(this, "Visita_TerminaPartecipazione_message", ""), App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                this.OnLoad(false);
            }

        }
        /// <summary>
        /// When the multi-company warehouse module is active, closing the job needs a warehouse
        /// code for unloading the materials. Without that module, the job is closed with an empty
        /// warehouse code and the page is reloaded from the server.
        /// </summary>
        void TerminaRiparazione()
        {
            #region Gestione Magazzino
            // With this module enabled, closing the job needs the warehouse code stored in the
            // per-user device parameter.
            if (App.BL.GetModule_Enable(EnModulo.MagazzinoGestioneMultisocietaria2))
            {

                string Magazzino_PerScaricoInterventoSelezionato = App.BL.Get_DeviceParameter(EnDeviceParameter.MagazzinoPerScarico, EnDeviceParameterFuncion.Utente);
                // A configured code must match the string form of the Code of a warehouse returned
                // by Get_Magazzino. For example, a setting of "3" with no warehouse whose Code
                // prints as "3" shows a message and returns, with no server call and no reload.
                if (!String.IsNullOrEmpty(Magazzino_PerScaricoInterventoSelezionato) && App.BL.Client.client_Products.Get_Magazzino(true, true).Where(M => M.Code.ToString() == Magazzino_PerScaricoInterventoSelezionato).FirstOrDefault() == null)
                {
                    App.displayMessage(this, "Attenzione", "Magazzino non utilizzabile", "Cancel");
                    return;
                }

                if (!String.IsNullOrEmpty(Magazzino_PerScaricoInterventoSelezionato))
                {
                    // The service result is assigned without ValidateOperation, and OnLoad(false)
                    // below replaces it with a freshly fetched detail.
                    this.Riparazione = App.BL.Client.client_Interventi.Set_Riparazione_Termina(Riparazione.CompanyCode, Riparazione.IdCommessa, this.Riparazione.Impianto.Codice, Magazzino_PerScaricoInterventoSelezionato);

                }
                else
                {
                    // No code is configured, so no close request is sent. The user is instead
                    // asked whether to open the user settings page.
                    MancatoCodiceScaricoMag();

                }

                // MancatoCodiceScaricoMag is async void and returns at its first await, so this
                // reload runs while its confirm dialog is still open.
                this.OnLoad(false);

                return;

            }
            #endregion
            bool isValid;
            // Without the module, an empty warehouse code is passed. ValidateOperation only shows
            // a message here, and the page fetches the detail again whether or not the close
            // succeeded.
            ValidateOperation(App.BL.Client.client_Interventi.Set_Riparazione_Termina(Riparazione.CompanyCode, Riparazione.IdCommessa, this.Riparazione.Impianto.Codice, ""), out isValid);
            this.OnLoad(false);

        }
        /// <summary>
        /// Callers regain control at the first await, so they cannot see what the user chose.
        /// </summary>
        async void MancatoCodiceScaricoMag()
        {
            string Messaggio_Riparazione_Attenzione = App.BL.Get_LabelText(this, "Messaggio_Riparazione_Attenzione", "Attenzione");
            string Messaggio_Riparazione_MancatoCodiceScaricoMag = App.BL.Get_LabelText(this, "Messaggio_RiparazioneErroreMagazzinoScarico", "Inserire il codice magazzino di scarico da impostazione utente. ");
            string Messaggio_Riparazione_ImpostazioneUtente = App.BL.GetLabelText(this.ToString(), "Messaggio_Riparazione_ImpostazioneUtente", "Impostazioni utente");

            // Only the confirm button opens Page_Utente. The fourth argument labels the cancel
            // button, and choosing it does nothing.
            if (await App.displayConfirm(Messaggio_Riparazione_Attenzione, Messaggio_Riparazione_MancatoCodiceScaricoMag, Messaggio_Riparazione_ImpostazioneUtente, "Cancel"))
            {
                Page_Utente page = new Page_Utente();
                // Gives the new page its own ModalPage, the same way a host gives this page its
                // pageModalBase.
                page.pageModalBase = RootPage.NavigateToPopup(page);

            }
        }


        /// <summary>
        /// Returns a new list on each call. Labels are resolved through Get_LabelText, with the
        /// enum name as the key and Italian text as the fallback, and LoadControlMenu picks entries
        /// from it by Operazione.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>()
            {
                  #region MENU BASE

                  new Chiamata_ControlMenu.Chiamata_ControlMenuItem(){BackgroundColor = Color.Transparent, IconImage="ico_menu_sospendi.png" ,Operazione=EnOperazioneRiparazione.Sospendi, Text= App.BL.Get_LabelText(this, EnOperazioneRiparazione.Sospendi.ToString(),"Sospendi") },
                  new Chiamata_ControlMenu.Chiamata_ControlMenuItem(){BackgroundColor = Color.Transparent, IconImage="ico_menu_inizia.png" ,Operazione=EnOperazioneRiparazione.Inizia, Text= App.BL.Get_LabelText(this, EnOperazioneRiparazione.Inizia.ToString(),"Inizia") },
                  new Chiamata_ControlMenu.Chiamata_ControlMenuItem(){BackgroundColor = Color.Transparent, IconImage="ico_menu_riprendi.png" ,Operazione=EnOperazioneRiparazione.Riprendi, Text= App.BL.Get_LabelText(this, EnOperazioneRiparazione.Riprendi.ToString(),"Riprendi") },
                  new Chiamata_ControlMenu.Chiamata_ControlMenuItem(){BackgroundColor = Color.Transparent, IconImage="ico_menu_termina.png" ,Operazione=EnOperazioneRiparazione.Termina, Text= App.BL.Get_LabelText(this, EnOperazioneRiparazione.Termina.ToString(),"Termina") },
                  new Chiamata_ControlMenu.Chiamata_ControlMenuItem(){BackgroundColor = Color.Transparent, IconImage="ico_menu_termina_partecipazione.png" ,Operazione=EnOperazioneRiparazione.TerminaPartecipazione, Text= App.BL.Get_LabelText(this, EnOperazioneRiparazione.TerminaPartecipazione.ToString(),"Termina partecipazione") }
                #endregion

                };
        }

        // per le validazione delle operizioni
        public RiparazioneDetail ValidateOperation(RiparazioneDetail riparazioneDetail, out bool isValid)
        {
            // There are three outcomes. A non-null result with a validation list shows an alert
            // and reports invalid, a null result reports invalid without any message, and anything
            // else is valid. The same object is returned in every case, so callers must check
            // isValid before they use it.
            if (riparazioneDetail != null && riparazioneDetail.validation != null)
            {
                isValid = false;
                // Only the first validation entry is shown, with the name of its ValidateType as
                // the alert title.
                App.displayAlert(riparazioneDetail.validation[0].ValidateType.ToString(), riparazioneDetail.validation[0].Text, App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                return riparazioneDetail;
            }
            else if (riparazioneDetail == null)
            {
                isValid = false;
                return riparazioneDetail;
            }

            isValid = true;

            return riparazioneDetail;
        }


        /// <summary>
        /// Builds the tiles. Their SubText badges show counts read from Riparazione, so this must
        /// run after Riparazione is loaded. It also makes two server calls for the materials count
        /// every time OnLoad runs.
        /// </summary>
        public List<Chiamata_Menu.ChiamataMenuItem> GetMenuItems()
        {
            List<Chiamata_Menu.ChiamataMenuItem> items = new List<Chiamata_Menu.ChiamataMenuItem>();

            // The assign-to-technician tile is added only when both modules are enabled; every
            // other tile is always added.
            if (App.BL.GetModule_Enable(EnModulo.Impianti_TecniciAssociabili) && App.BL.GetModule_Enable(EnModulo.DelegheTecniciAttivo))
            {
                items.Add(new Chiamata_Menu.ChiamataMenuItem((EnModulo)11157) { FontColor = Color.Black, BackgroundColor = Color.FromHex("#ff7611"), IconImage = "ico_supervisore_elencotecnici.png", Operazione = EnMenuRiparazione.AssegnaATecnico, Text = App.BL.Get_LabelText(this, EnMenuRiparazione.AssegnaATecnico.ToString(), "Assegna a tecnico") });
            }

            items.Add(new Chiamata_Menu.ChiamataMenuItem((EnModulo)11158) { FontColor = Color.Black, BackgroundColor = Color.FromHex("#ecee15"), IconImage = "ico_impianto.png", Operazione = EnMenuRiparazione.DettagliImpianti, Text = App.BL.Get_LabelText(this, EnMenuRiparazione.DettagliImpianti.ToString(), "Dettagli Impianto"), });
            items.Add(new Chiamata_Menu.ChiamataMenuItem((EnModulo)10049) { BackgroundColor = Color.FromHex("#14a5c2"), IconImage = "ico_preventivi_ordini.png", Operazione = EnMenuRiparazione.PreventiviOrdini, Text = App.BL.Get_LabelText(this, EnMenuRiparazione.PreventiviOrdini.ToString(), "Preventivi\\Ordini"), });
            items.Add(new Chiamata_Menu.ChiamataMenuItem((EnModulo)10049) { BackgroundColor = Color.FromHex("#7ebb2f"), IconImage = "ico_chiamata_apertura.png", Operazione = EnMenuRiparazione.NoteRiparazioni, Text = App.BL.Get_LabelText(this, EnMenuRiparazione.NoteRiparazioni.ToString(), "Note"), });
            // The badge reads Lavori.Count directly, as the PostIt and Partecipanti tiles do with
            // their collections, so these collections must be non-null.
            items.Add(new Chiamata_Menu.ChiamataMenuItem((EnModulo)10050) { BackgroundColor = Color.FromHex("#e03760"), IconImage = "ico_chiamata_lavori_eseguiti.png", SubText = this.Riparazione.Lavori.Count.ToString(), Operazione = EnMenuRiparazione.Lavori, Text = App.BL.Get_LabelText(this, EnMenuRiparazione.Lavori.ToString(), "Lavori eseguiti") });
            items.Add(new Chiamata_Menu.ChiamataMenuItem((EnModulo)10054) { BackgroundColor = Color.FromHex("#14917f"), IconImage = "ico_chiamata_postit.png", Operazione = EnMenuRiparazione.PostIt, SubText = this.Riparazione.PostIt_Impianti.Count.ToString(), Text = App.BL.Get_LabelText(this, EnMenuRiparazione.PostIt.ToString(), "Post-IT") });
            items.Add(new Chiamata_Menu.ChiamataMenuItem((EnModulo)10055) { BackgroundColor = Color.FromHex("#6b503d"), IconImage = "ico_tempi.png", Text = App.BL.Get_LabelText(this, EnMenuRiparazione.Tempi.ToString(), "Tempi"), Operazione = EnMenuRiparazione.Tempi });
            items.Add(new Chiamata_Menu.ChiamataMenuItem((EnModulo)10056) { BackgroundColor = Color.FromHex("#9431a8"), IconImage = "ico_Storico_interventi.png", Operazione = EnMenuRiparazione.StoricoInterventi, Text = App.BL.Get_LabelText(this, EnMenuRiparazione.StoricoInterventi.ToString(), "Storico Interventi") });
            // The badge shows OK once a signature image exists and stays blank otherwise.
            items.Add(new Chiamata_Menu.ChiamataMenuItem((EnModulo)10059) { BackgroundColor = Color.FromHex("#ff5252"), IconImage = "ico_firma.png", Operazione = EnMenuRiparazione.Firma, Text = App.BL.Get_LabelText(this, EnMenuRiparazione.Firma.ToString(), "Firma"), SubText = this.Riparazione.Firma == null ? "" : "OK" });
            items.Add(new Chiamata_Menu.ChiamataMenuItem((EnModulo)11159) { BackgroundColor = Color.FromHex("#0710d5"), IconImage = "ico_chiamata_partecipanti.png", Operazione = EnMenuRiparazione.Partecipanti, SubText = this.Riparazione.Partecipanti.Count.ToString(), Text = App.BL.Get_LabelText(this, EnMenuRiparazione.Partecipanti.ToString(), "Partecipanti") });

            // First part of the materials badge: the articles counted by the products client for
            // this job.
            int articoliCostoZero = App.BL.Client.client_Products.Get_Intervento_TotaleArticoliLetti(Riparazione.CompanyCode, null, null, null, null, null, Riparazione.IdCommessa);
            // The badge is the sum of the two counts, so 2 articles from the products client and 5
            // saved articles show 7. This call takes its company code from Riparazione_Item, while
            // the first count uses Riparazione.
            int articoliCatalogoQuanelix = App.BL.Client.client_Interventi.Get_TotaleArticoliSalvati(Riparazione_Item.CompanyCode, null, null, Riparazione.IdCommessa, "", null, "") + articoliCostoZero;
            items.Add(new Chiamata_Menu.ChiamataMenuItem((EnModulo)10110) { BackgroundColor = Color.FromHex("#eea32c"), IconImage = "ico_MaterialiUtilizzati.png", SubText = articoliCatalogoQuanelix.ToString(), Operazione = EnMenuRiparazione.MaterialiUtilizzati, Text = App.BL.Get_LabelText(this, EnMenuRiparazione.MaterialiUtilizzati.ToString(), "Materiali Utilizzati") });
            // The badge text is Fermo or Attivo, chosen from the plant's stop state.
            items.Add(new Chiamata_Menu.ChiamataMenuItem((EnModulo)1226) { BackgroundColor = Color.FromHex("#19b28f"), IconImage = "Ico_FermoImpianto.png", SubText = Riparazione.Impianto.FermoImpianto.Stato == EnStatoImpianto.Fermo ? App.BL.GetLabelText(this.ToString(), "SubTextImpiantoFermo_Fermo", "Fermo") : App.BL.GetLabelText(this.ToString(), "SubTextImpiantoFermo_Attivo", "Attivo"), Operazione = EnMenuRiparazione.FermoImpianto, Text = App.BL.Get_LabelText(this, EnMenuRiparazione.FermoImpianto.ToString(), "Fermo Impianto") });

            return items;
        }

        /// <summary>
        /// Parameterless entry point that always fetches the detail from the server.
        /// </summary>
        public void OnLoad()
        {
            this.OnLoad(false);
        }
        /// <summary>
        /// True means Riparazione already holds a fresh result set by an action handler, so only
        /// the UI is rebuilt. False fetches the detail by job code and resource id. Both paths
        /// rebuild the info block, the tile menu and the action bar.
        /// </summary>
        public void OnLoad(bool reload)
        {
            if (!reload)
            {
                // The fetched detail goes straight into Riparazione without ValidateOperation, and
                // every step below reads it.
                this.Riparazione = App.BL.Client.client_Interventi.Get_RiparazioneDetail(Riparazione_Item.Riparazione_codCommessa, Riparazione_Item.IdRisorsa);


            }

            StackLayout Content = new StackLayout() { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };

            #region Fermo impianto
            string iconFermoImpianto = "";
            string subTextFermoImpianto = "";
            // Chooses the label and the icon for the plant-state row. A stopped plant gets the
            // negative icon and any other state gets the positive one.
            if (this.Riparazione.Impianto.FermoImpianto.Stato == EnStatoImpianto.Fermo)
            {
                subTextFermoImpianto = App.BL.Get_LabelText(this, "StatoFermoImpianto_Fermo", "Fermo");
                iconFermoImpianto = "Ico_esito_Negativo.png";
            }
            else
            {
                subTextFermoImpianto = App.BL.Get_LabelText(this, "StatoFermoImpianto_Attivo", "Attivo");
                iconFermoImpianto = "Ico_esito_Positivo.png";
            }
            #endregion

            #region PresenzaDisabile

            // Created here but added after the header row, so the plant code appears second in the
            // block.
            LabelValue_Detail lblImpianto_CodiceDescrittivo = new LabelValue_Detail("Codice impianto:", this.Riparazione.Impianto.CodiceDescrittivo, "lblImpianto_Codice", this, false);

            // Header row built from a label template whose placeholders are replaced with type,
            // type description, number and date. A number of 12, for example, fills "N.
            // [RIPARAZIONE_ELENCO_NUMERO]" as "N. 12". Data_Riparazione must have a value because
            // .Value is read, and it is formatted as dd/MM/yyyy.
            Content.Children.Add(new LabelValue_Detail("", App.BL.GetLabelText(this.ToString(), "Tipo_Riparazione_Detail", "[RIPARAZIONE_ELENCO_CODICETIPO] - [RIPARAZIONE_ELENCO_DESCRIZIONETIPO] N. [RIPARAZIONE_ELENCO_NUMERO] del [RIPARAZIONE_ELENCO_DATA]").Replace("[RIPARAZIONE_ELENCO_CODICETIPO]", this.Riparazione.Tipo).Replace("[RIPARAZIONE_ELENCO_DESCRIZIONETIPO]", this.Riparazione.DescrizioneTipoDocumento).Replace("[RIPARAZIONE_ELENCO_NUMERO]", this.Riparazione.Numero.ToString()).Replace("[RIPARAZIONE_ELENCO_DATA]", this.Riparazione.Data_Riparazione.Value.Date.ToString("dd/MM/yyyy")), "Tipo_Riparazione", this));
            Content.Children.Add(lblImpianto_CodiceDescrittivo);

            // The banner row is added only when the plant has the disabled-presence flag set.
            if (this.Riparazione.Impianto.PresenzaDisabile)
            {
                Content.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText(this.ToString(), "LblPresenzaDisabile", "*** PRESENZA DISABILE ***"), 26, 14, FontAttributes.Bold, LayoutOptions.StartAndExpand));
            }
            Content.Children.Add(new LabelValue_Detail("Tipo contratto", this.Riparazione.Impianto.TipoContratto, "Riparazione_Dettaglio_TipoContratto", this));
            Content.Children.Add(new LabelValue_Detail("Codice Fabbricazione", this.Riparazione.Impianto_CodiceFabbricazione, "Riparazione_Dettaglio_CodiceFabbr", this));
            Content.Children.Add(new LabelValue_Detail("Prossima visita manutenzione programmata", this.Riparazione.DataProxVisitaManutenzione_string, "Riparazione_Dettaglio_DataProxVisiManu", this));
            Content.Children.Add(new LabelValue_Detail("Data massima prossima visita semestrale", this.Riparazione.DataMaxProxVisitaManutenzioneSemestrale_String, "Riparazione_Dettaglio_DataProxVisiSeme", this));
            Content.Children.Add(new LabelValue_Detail("Ultima visita manutenzione:", this.Riparazione.DataUltimaVisitaManutenzione_string, "Riparazione_Dettaglio_DataUltimaVisManu", this));
            Content.Children.Add(new LabelValue_Detail("Stato impianto: ", subTextFermoImpianto, "RiparazioneStatoImpianto", this, iconFermoImpianto));
            Content.Children.Add(new LabelValue_Detail("Note", this.Riparazione.Note, "Riparazione_Dettaglio_Note", this));

            #endregion

            // Empties the StackLayout placed by OnInit, and sets a new empty one if clearing
            // throws. In either case scrollContent.Content is replaced a few steps later.
            if (scrollContent.Content is StackLayout)
                try
                {
                    ((StackLayout)this.scrollContent.Content).Children.Clear();

                }
                catch
                {
                    this.scrollContent.Content = new StackLayout() { BackgroundColor = Color.Transparent, Orientation = StackOrientation.Vertical, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(5, 0, 5, 0) };

                }

            var ChiamataMenuItem = this.GetMenuItems();
            // A new menu is made on each load, with the tiles built just before from the current
            // Riparazione.
            this.menu = new Chiamata_Menu(ChiamataMenuItem);
            this.menu.Tapped += Menu_Tapped;

            // The outer container holds the info block and then the tiles. The action bar is kept
            // separately in ControlBar.
            this.scrollContent.Content = new StackLayout()
            {
                BackgroundColor = Control.AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5, 0, 5, 0)
            };


            ((StackLayout)this.scrollContent.Content).Children.Add(Content);
            ((StackLayout)this.scrollContent.Content).Children.Add(this.menu);


            // Runs last, once Riparazione is final, because the choice of buttons depends on its
            // two states.
            this.LoadControlMenu();

        }
        /// <summary>
        /// Sends each tile tap to its handler. Each handler either opens a popup or shows a
        /// message, and any other value does nothing.
        /// </summary>
        void Menu_Tapped(object sender, Chiamata_MenuEventArgs e)
        {
            switch ((EnMenuRiparazione)e.Chiamata.Operazione)
            {
                case EnMenuRiparazione.AssegnaATecnico:
                    {
                        AssegnaATecnico();
                        break;
                    }
                case EnMenuRiparazione.Partecipanti:
                    {
                        Partecipanti();
                        break;
                    }
                case EnMenuRiparazione.DettagliImpianti:
                    {
                        DettagliImpianto();
                        break;
                    }
                case EnMenuRiparazione.Firma:
                    {
                        Firma();
                        break;
                    }
                case EnMenuRiparazione.Lavori:
                    {
                        Lavori();
                        break;
                    }
                case EnMenuRiparazione.MaterialiUtilizzati:
                    {
                        MaterialiUtilizzati();
                        break;
                    }
                case EnMenuRiparazione.NoteRiparazioni:
                    {
                        NoteRiparazioni();
                        break;
                    }
                case EnMenuRiparazione.PostIt:
                    {
                        PostIT();
                        break;
                    }
                case EnMenuRiparazione.PreventiviOrdini:
                    {
                        PreventiviOrdini();
                        break;
                    }
                case EnMenuRiparazione.StoricoInterventi:
                    {
                        StoricoInterventi();
                        break;
                    }
                case EnMenuRiparazione.Tempi:
                    {
                        Tempi();
                        break;
                    }
                case EnMenuRiparazione.FermoImpianto:
                    {
                        FermoImpianto();
                        break;
                    }

                default:
                    break;
            }
        }

        private void AssegnaATecnico()
        {
            // Assignment is allowed only while the repair is in none of the states Sospesa,
            // Iniziata or Terminata. Attiva passes, for example, while Iniziata shows the warning.
            if (this.Riparazione.StatoRiparazione != EnStatoRiparazione.Sospesa && this.Riparazione.StatoRiparazione != EnStatoRiparazione.Iniziata && this.Riparazione.StatoRiparazione != EnStatoRiparazione.Terminata)
            {
                Page_Supervisione_Tecnici page = new Page_Supervisione_Tecnici(null, null, this.Riparazione);
                this.pageModalBase = RootPage.NavigateToPopup(page);
                // Unsubscribing before subscribing means at most one copy of this handler is
                // attached to the popup's OnClose.
                this.pageModalBase.OnClose -= new PageEvent(this.PageModalBase_OnClose);
                this.pageModalBase.OnClose += new PageEvent(this.PageModalBase_OnClose);
            }
            else
            {
                App.displayAlert(App.BL.Get_LabelText(this, "Riparazione_AssegnaATecnico_Title", "Attenzione"), App.BL.Get_LabelText(this, "Riparazione_AssegnaATecnico_body", "Non è possibile assegnare la una riparazione già iniziata"), App.BL.Get_LabelText(this, "Riparazione_AssegnaATecnico_Cancel", "Chiudi"));

            }

        }

        private void FermoImpianto()
        {

            Page_Ferma_Impianto page = new Page_Ferma_Impianto(this.Riparazione);
            // The ModalPage is kept in a local variable and not in pageModalBase, but it still
            // gets the reloading close handler.
            ModalPage modalPage = RootPage.NavigateToPopup(page, false);
            modalPage.OnClose -= new PageEvent(this.PageModalBase_OnClose);
            modalPage.OnClose += new PageEvent(this.PageModalBase_OnClose);

        }
        private void Tempi()
        {
            // No close handler is attached, so closing the times list does not fetch the detail
            // again.
            RootPage.NavigateToPopup(new Page_Tempi_Elenco_Attività(this.Riparazione.IdCommessa), false);
        }
        private void StoricoInterventi()
        {
            // The popup receives the plant code and its full address.
            Page_Storico_Interventi page = new Page_Storico_Interventi(this.Riparazione.Impianto.Codice, Riparazione.Impianto.IndirizzoCompleto);
            this.pageModalBase = RootPage.NavigateToPopup(page);
            this.pageModalBase.OnClose -= new PageEvent(this.PageModalBase_OnClose);
            this.pageModalBase.OnClose += new PageEvent(this.PageModalBase_OnClose);
        }
        private void PreventiviOrdini()
        {
            Page_Preventivi_Ordini page = new Page_Preventivi_Ordini(EnTipo_PreventiviOrdini.Impianto, this.Riparazione.Impianto);
            this.pageModalBase = RootPage.NavigateToPopup(page);
            this.pageModalBase.OnClose -= new PageEvent(this.PageModalBase_OnClose);
            this.pageModalBase.OnClose += new PageEvent(this.PageModalBase_OnClose);

        }
        private void PostIT()
        {
            Page_PostIt_Elenco page = new Page_PostIt_Elenco(EnTipo_PostIt.Impianti, this.Riparazione);
            this.pageModalBase = RootPage.NavigateToPopup(page);
            this.pageModalBase.OnClose -= new PageEvent(this.PageModalBase_OnClose);
            this.pageModalBase.OnClose += new PageEvent(this.PageModalBase_OnClose);

        }

        /// <summary>
        /// Callback passed to TakeSignature. It casts the data to Firma, starts the loading page,
        /// sends the signer and image, and then redraws with OnLoad(true). That redraw uses the
        /// current Riparazione without fetching it again.
        /// </summary>
        void InsertSignature(object data)
        {
            Firma firma = (Firma)data;
            RootPage.StartLoading(RootPage.CloseLoadingPage);
            App.BL.Client.client_Interventi.Set_Riparazione_Firma_Aggiungi_Asynk(Riparazione.CompanyCode, Riparazione.IdCommessa, firma.Firmatario, firma.FirmaImage);
            this.OnLoad(true);

        }
        private void NoteRiparazioni()
        {
            // The notes page receives the whole detail object. Its close handler fetches the
            // detail again, so saved notes appear in the rebuilt page.
            Page_Riparazione_Note page = new Page_Riparazione_Note(Riparazione);
            this.pageModalBase = RootPage.NavigateToPopup(page);
            this.pageModalBase.OnClose -= new PageEvent(this.PageModalBase_OnClose);
            this.pageModalBase.OnClose += new PageEvent(this.PageModalBase_OnClose);

        }
        private void MaterialiUtilizzati()
        {
            // Opened with only the repair detail set, and its close handler fetches the detail
            // again, which refreshes the materials count badge.
            Page_Intervento_Materiali_Elenco page = new Page_Intervento_Materiali_Elenco(null, this.Riparazione, null);
            this.pageModalBase = RootPage.NavigateToPopup(page);
            this.pageModalBase.OnClose -= new PageEvent(this.PageModalBase_OnClose);
            this.pageModalBase.OnClose += new PageEvent(this.PageModalBase_OnClose);

        }
        private void Lavori()
        {
            // The lavori page is opened with the repair-specific type, and closing it fetches the
            // detail again, which refreshes the Lavori count badge.
            Page_Intervento_Lavori page = new Page_Intervento_Lavori(EnTipo_InterventiLavori.LavoriEseguiti_Riparazioni, Riparazione);
            this.pageModalBase = RootPage.NavigateToPopup(page);
            this.pageModalBase.OnClose -= new PageEvent(this.PageModalBase_OnClose);
            this.pageModalBase.OnClose += new PageEvent(this.PageModalBase_OnClose);

        }

        private void Firma()
        {
            // Prefilled with the current signature and signer, and marked as editable.
            Firma firma = new Firma() { FirmaImage = this.Riparazione.Firma, Firmatario = this.Riparazione.Firmatario, ModifyEnable = true };
            // Saving happens in InsertSignature, which TakeSignature receives as its callback.
            firma = App.BL.SystemUtility.TakeSignature(InsertSignature, firma);
        }
        private void DettagliImpianto()
        {
            // Opens the plant record for the repair's plant. The other two constructor arguments
            // are null.
            Page_Anagrafica_Impianti page = new Page_Anagrafica_Impianti(null, this.Riparazione.Impianto, null);
            this.pageModalBase = RootPage.NavigateToPopup(page);
            this.pageModalBase.OnClose -= new PageEvent(this.PageModalBase_OnClose);
            this.pageModalBase.OnClose += new PageEvent(this.PageModalBase_OnClose);
        }

        private void Partecipanti()
        {
            // Managing participants is blocked only once the repair is Terminata.
            if (this.Riparazione.StatoRiparazione != EnStatoRiparazione.Terminata)
            {
                Page_Partecipanti page = new Page_Partecipanti(null, null, this.Riparazione);
                this.pageModalBase = RootPage.NavigateToPopup(page);
                this.pageModalBase.OnClose -= new PageEvent(this.PageModalBase_OnClose);
                this.pageModalBase.OnClose += new PageEvent(this.PageModalBase_OnClose);
            }
            else
            {
                App.displayAlert(App.BL.Get_LabelText(this, "Riparazione_Partecipanti_title", "Attenzione"), App.BL.Get_LabelText(this, "Riparazione_Partecipanti_message", "Riparazione terminata"), App.BL.Get_LabelText(this, "OK", "OK"));
            }
        }



        /// <summary>
        /// Shared close handler for the child popups. It ignores all its arguments and fetches the
        /// detail again, so changes made in a popup show up in the info block, the badges and the
        /// action bar.
        /// </summary>
        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            this.OnLoad(false);
        }
        #endregion

    }
}
