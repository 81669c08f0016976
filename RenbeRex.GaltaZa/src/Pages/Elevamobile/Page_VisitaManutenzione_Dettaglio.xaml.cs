/*
 * Shows one maintenance visit as a Xamarin.Forms page: a header of plant and visit details, a tile
 * menu that opens popup sub-pages, and a bar of operations that depend on the visit's state
 * (suspend, resume, terminate, end participation). The page is built from either a full
 * VisitaManutenzioneDetail or a list item, and OnLoad fetches the detail through client_Interventi
 * when a reload is asked for or none is held yet. Each operation first passes an NFC gate: while
 * ConfermatoNFC is DaConfermare, the operation opens the NFC popup and stores itself as the
 * callback, and the popup's confirm or skip handler runs it again. After that, the server call's
 * result goes through ValidateOperation and, if valid, replaces visitaDetail and the page is
 * rebuilt with OnLoad(false). The host is expected to set pageModalBase, then call OnInit and then
 * OnLoad.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.BL.Pages.Elevapp;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Data;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ZenteniaMobile.Model;
using global::GaltaZa.Client.BL;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lista_VisitaManutenzione_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_VisitaManutenzione_Item;
using EnStatoVisitaManutenzione = RenbeRex.ZenteniaMobile.Model.EnStatoVisitaManutenzione;
using EnStatoVisitaManutenzioneRisorsa = RenbeRex.ZenteniaMobile.Model.EnStatoVisitaManutenzioneRisorsa;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_VisitaManutenzione_Dettaglio : ContentPage, Base.IPageModal, Base.IPage
	{
        private Page_NFC_Conferma NFC_Page;
        /// <summary>
        /// callbackConfermatoNFC holds the operation to run again after the NFC popup confirms or
        /// skips. callbackEventoConcluso is taken from the NFC page's callback, and the operations
        /// invoke it when they finish.
        /// </summary>
        private Action callbackConfermatoNFC, callbackEventoConcluso;
        TextBoxSearch ddlTipo;
        /// <summary>
        /// Rebuilt on every OnLoad, so it always reflects the counters of the detail loaded last.
        /// </summary>
        public Control.Chiamata_Menu menu { get; set; }
		/// <summary>
		/// The detail that every header row, menu counter and server operation reads. It is
		/// replaced by the detail the server returns after a valid operation or a reload.
		/// </summary>
		public VisitaManutenzioneDetail visitaDetail { get; set; }
        /// <summary>
        /// Used only to fetch the detail when visitaDetail is still null. Its CompanyCode,
        /// Impianto_Codice, Visita_Data, CodiceTipo and IdRiga identify the visit.
        /// </summary>
        public Lista_VisitaManutenzione_Item Visita { get; set; }
        /// <summary>
        /// OnInit writes subTitlePage on it whenever a visit is present, so it must already be set
        /// by then. Menu_Tapped and DescrizioneImpianto_Tapped later overwrite it with the popup
        /// they open last.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        public ModalPage pageConfirmNFC { get; set; }
        /// <summary>
        /// NFC gate state. Only DaConfermare blocks an operation. ResetNFC sets it again from
        /// BL.ConfirmNFC() on every OnLoad and after every NFC outcome, so the nothing default
        /// lasts only until the first load.
        /// </summary>
        public EnConfermaNFC ConfermatoNFC = EnConfermaNFC.nothing;

        /// <summary>
        /// With a ready detail, OnLoad(false) can draw the page without fetching. Visita stays null
        /// here.
        /// </summary>
        public Page_VisitaManutenzione_Dettaglio(VisitaManutenzioneDetail VisitaDetail)
		{
			InitializeComponent ();
            try
            {
                visitaDetail = VisitaDetail;
            }
            catch (Exception ex)
            {
                
            }
        }
        /// <summary>
        /// With only a list item, visitaDetail starts null, so the first OnLoad fetches the detail
        /// whatever its reload flag.
        /// </summary>
        public Page_VisitaManutenzione_Dettaglio(Lista_VisitaManutenzione_Item visita)
        {
            InitializeComponent();
            try
            {
                Visita = visita;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Prepares the page before data arrives. It sets the title and the subtitle, and puts a
        /// loading indicator in the scroll area that OnLoad later replaces.
        /// </summary>
        public void OnInit()
        {
            this.Style = Control.AppStyle.PageStyle;

            this.Title = MasterDetail.App.BL.Get_LabelText(this, "Title", "Visita");
            // The subtitle comes from the detail's full address when there is a detail, otherwise
            // from the list item. With neither, the subtitle is left unchanged.
            if (visitaDetail != null)
                pageModalBase.subTitlePage = visitaDetail.Impianto.IndirizzoCompleto;
            else if (Visita != null)
            {
                // Null parts become empty strings. For example, address "Via Roma 1" with code
                // "A12" gives "Via Roma 1 (A12) ", and both null give " () ".
                string indirizzo = Visita.Impianto_Indirizzo == null ? "" : Visita.Impianto_Indirizzo;
                string codice = Visita.Impianto_Codice == null? "": Visita.Impianto_Codice;
                pageModalBase.subTitlePage = indirizzo +" ("+ codice+") ";
            }
           
            // The content set next is only a placeholder holding RootPage.InitLoading(). OnLoad
            // swaps it for the header and the menu once the detail is available.
            scrollContent.BackgroundColor = AppStyle.PageBG_color;

            //chiamata in corso
            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Children =
                {
                    RootPage.InitLoading()
                },
                Orientation = StackOrientation.Vertical,
                VerticalOptions =LayoutOptions.FillAndExpand, //sara' sostituito nel load
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5,0,5,0)
            };
        }
        /*
        //caricamento del control menu in base all'opertazione
        */
        public void LoadControlMenu()
        {
            // The list of operations comes from two switches run in turn: the visit's state, then
            // the resource's state, which can add to the list or replace it. For example, visit
            // EsecuzioneSospesa with resource InEsecuzione gives Sospendi, Termina and
            // TerminaPartecipazione. Visit Sospesa with resource Accettata ends with an empty bar.
            // Resource Nessuna keeps only the visit-based items. Each lookup finds its item,
            // because GetControlMenuItems returns one item for each of the four operations.
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> menuAll = GetControlMenuItems();
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> menuVisita = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();
            // Dereferences visitaDetail, so this may run only after a detail is loaded; OnLoad
            // calls it only past its null check.
            switch (visitaDetail.StatoVisita)
            {
                // While the visit is running, or running but suspended, it can be suspended or
                // terminated.
                case EnStatoVisitaManutenzione.EsecuzioneSospesa:
                    menuVisita.Add(menuAll.Where(M => ((EnOperazioniVisita)M.Operazione) == EnOperazioniVisita.Sospendi).FirstOrDefault());
                    menuVisita.Add(menuAll.Where(M => ((EnOperazioniVisita)M.Operazione) == EnOperazioniVisita.Termina).FirstOrDefault());
                    break;
                // A suspended visit can only be resumed.
                case EnStatoVisitaManutenzione.Sospesa:
                    menuVisita.Add(menuAll.Where(M => ((EnOperazioniVisita)M.Operazione) == EnOperazioniVisita.Riprendi).FirstOrDefault());
                    break;
                // A completed visit adds nothing, so the bar stays empty unless the resource state
                // adds an item.
                case EnStatoVisitaManutenzione.Eseguita:
                    break;
            }
            // Runs second on purpose, so the resource's own state can widen or reset what the
            // visit state chose.
            switch (visitaDetail.StatoVisitaRisorsa)
            {
                // A resource that has only accepted gets no operations at all, even if the visit
                // itself is running.
                case EnStatoVisitaManutenzioneRisorsa.Accettata:
                    menuVisita.Clear();
                    break;
                // A resource that is working can also end its own participation, on top of the
                // visit-level items.
                case EnStatoVisitaManutenzioneRisorsa.InEsecuzione:
                    menuVisita.Add(menuAll.Where(M => ((EnOperazioniVisita)M.Operazione) == EnOperazioniVisita.TerminaPartecipazione).FirstOrDefault());
                    break;
                // A suspended resource can only resume, whatever the visit state allowed.
                case EnStatoVisitaManutenzioneRisorsa.EsecuzioneSospesa:
                    menuVisita.Clear();
                    menuVisita.Add(menuAll.Where(M => ((EnOperazioniVisita)M.Operazione) == EnOperazioniVisita.Riprendi).FirstOrDefault());
                    break;
            }


            // A new control is built on every call and its Tapped event is routed to the
            // dispatcher below.
            var _ControlMenu = new Chiamata_ControlMenu(menuVisita);
            _ControlMenu.Tapped -= _ControlMenu_Tapped_;
            _ControlMenu.Tapped += _ControlMenu_Tapped_;
            // Clearing first keeps exactly one control bar on the page when this runs again after
            // each operation or reload.
            ControlBar.Children.Clear();
            ControlBar.Children.Add(_ControlMenu);

        }
        /// <summary>
        /// Maps the tapped item's Operazione back to the visit operation. Any other value is
        /// ignored.
        /// </summary>
        private void _ControlMenu_Tapped_(object sender, Chiamata_ControlMenuEventArgs e)
        {
            switch ((EnOperazioniVisita)e.Item.Operazione)
            {
                case EnOperazioniVisita.Sospendi:
                    Visita_Sospendi();
                    break;
                case EnOperazioniVisita.Riprendi:
                    Visita_Riprendi();
                    break;
                case EnOperazioniVisita.Termina:
                    Visita_Termina();
                    break;
                case EnOperazioniVisita.TerminaPartecipazione:
                    Visita_TerminaPartecipazione();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Ends this resource's participation. On a valid result it shows an alert and redraws from
        /// the returned detail. Unlike Termina and Riprendi, it invokes callbackEventoConcluso only
        /// on success.
        /// </summary>
        private void Visita_TerminaPartecipazione()
        {
            // Defers to the NFC popup. When the popup confirms or skips, this method is called
            // again with the gate already passed.
            if (ConfermatoNFC == EnConfermaNFC.DaConfermare)
            {
                OpenConfermaNFC(Visita_TerminaPartecipazione);
                return;
            }
            bool isValid;
            // Sends the current detail and receives the updated detail, or null when the server
            // returned nothing.
            VisitaManutenzioneDetail detail = MasterDetail.App.BL.Client.client_Interventi.VisitaManutenzione_Termina_Partecipazione(visitaDetail);
            detail = ValidateOperation(detail, out isValid);
            if (isValid)
            {
                this.visitaDetail = detail;
                MasterDetail.App.displayAlert(
                    MasterDetail.App.BL.Get_LabelText(this, "Visita_TerminaPartecipazione_title", "Partecipazione terminata"),
                    MasterDetail.App.BL.Get_LabelText(this, "Visita_TerminaPartecipazione_message", ""),
                    MasterDetail.App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                // reload is false so the detail just returned is drawn as is. OnLoad also resets
                // the NFC state and rebuilds the control bar for the new state.
                OnLoad(false);

              
                if (callbackEventoConcluso != null)
                    callbackEventoConcluso();
            }
            
        }
        /// <summary>
        /// Opens the NFC check for the visit's plant and remembers which operation to run if it
        /// succeeds or is skipped. The popup is built from the plant code, the full address and
        /// companyCode, so visitaDetail must be loaded.
        /// </summary>
        private void OpenConfermaNFC(Action callback)
        {
            callbackConfermatoNFC = callback;
           
            Page_NFC_Conferma NFC_Page = new Page_NFC_Conferma(visitaDetail.Impianto.Codice, visitaDetail.Impianto.IndirizzoCompleto, companyCode);

            // Publishes the NFC page in the app-wide Page_Confirm_NFC slot before the popup is
            // shown.
            MasterDetail.App.Page_Confirm_NFC = NFC_Page;
            pageConfirmNFC = RootPage.NavigateToPopup(NFC_Page);

            // The close handler is empty, so closing the popup without a choice runs no operation
            // and leaves ConfermatoNFC unchanged.
            pageConfirmNFC.OnClose += PageConfirmNFC_OnClose;
            
            NFC_Page.ConfermatoNFC += NFC_Page_ConfermatoNFC;
            NFC_Page.NonConfermatoNFC += NonConfermatoNFC;
            NFC_Page.SaltaConfermaNFC += NFC_Page_SaltaConfermaNFC;
        }

        /// <summary>
        /// Does nothing; only the confirm, not-confirmed and skip events move the NFC flow on.
        /// </summary>
        private void PageConfirmNFC_OnClose(object param, bool saved, Action callback)
        {
            
        }

        /// <summary>
        /// Skipping the check marks it as SaltoConferma, which is not DaConfermare, so the stored
        /// operation passes the gate when it runs again. The operation runs before ResetNFC,
        /// because resetting first could put the gate back to DaConfermare and reopen the popup.
        /// </summary>
        private void NFC_Page_SaltaConfermaNFC(object param, bool saved, Action callback)
        {
            ConfermatoNFC = EnConfermaNFC.SaltoConferma;
            callbackEventoConcluso = callback;
            callbackConfermatoNFC();
            ResetNFC();
        } 

        /// <summary>
        /// Same flow as skipping, but records Confermato. The popup's callback becomes
        /// callbackEventoConcluso, and the stored operation then invokes it.
        /// </summary>
        private void NFC_Page_ConfermatoNFC(object param, bool saved, Action callback)
        {
            ConfermatoNFC = EnConfermaNFC.Confermato;
            callbackEventoConcluso = callback;
            callbackConfermatoNFC();
            ResetNFC();
        }

        /// <summary>
        /// A failed check only warns that the tag belongs to another plant. The pending operation
        /// is not run, and callbackEventoConcluso is left as it was.
        /// </summary>
        private void NonConfermatoNFC(object param, bool saved, Action callback)
        {
            ConfermatoNFC = EnConfermaNFC.NonConfermato;
            MasterDetail.App.displayAlert(
                    MasterDetail.App.BL.Get_LabelText(this, "NonConfermatoNFC_title", "NFC"),
                    MasterDetail.App.BL.Get_LabelText(this, "NonConfermatoNFC_message", "Impianto diverso da quello richiesto"),
                    MasterDetail.App.BL.Get_LabelText(this, "NonConfermatoNFC_close", "chiudi"));
            ResetNFC();
        }

        /// <summary>
        /// Checks run in order: signature when the mobile setting makes it mandatory, then the
        /// signer's name, then the NFC gate, then the server call. The local checks return before
        /// the NFC popup, so the tag is never scanned for a terminate that would be refused anyway.
        /// </summary>
        private void Visita_Termina()
        {

            // Requires a stored signature only when AcquisizioneFirmaObbligatoria is Enable;
            // FirmaEsistente decides whether visitaDetail.Firma counts as present.
            if (MasterDetail.App.BL.ParametriMobile.AcquisizioneFirmaObbligatoria == EnMobileSetting.Enable && !MasterDetail.App.BL.FirmaEsistente(visitaDetail.Firma))
            {
                MasterDetail.App.displayAlert(
                                MasterDetail.App.BL.Get_LabelText(this, "Visita_Termina_FirmaObbligatoria_title", "Firma obbligatoria")
                                , MasterDetail.App.BL.Get_LabelText(this, "Visita_Termina_FirmaObbligatoria_message", "")
                                , MasterDetail.App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                if (callbackEventoConcluso != null)
                    callbackEventoConcluso();
                return;
            }
            // A signer's name is required whatever the signature setting is.
            if (string.IsNullOrEmpty(visitaDetail.Firmatario))
            {
                MasterDetail.App.displayAlert(
                    MasterDetail.App.BL.Get_LabelText(this, "Visita_Termina_FirmatarioObbligatorio_title", "Attenzione.")
                    , MasterDetail.App.BL.Get_LabelText(this, "Visita_Termina_FirmatarioObbligatorio_message", "Firmatario obbligatorio")
                    , MasterDetail.App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                if (callbackEventoConcluso != null)
                    callbackEventoConcluso();
                return;
            }
            //termina partecipazione
            if (ConfermatoNFC == EnConfermaNFC.DaConfermare)
            {
                OpenConfermaNFC(Visita_Termina);
                return;
            }
            //termina intervento
            bool isValid;
            // Asks the server to terminate the visit using the current detail.
            VisitaManutenzioneDetail detail = MasterDetail.App.BL.Client.client_Interventi.VisitaManutenzione_Termina(visitaDetail);
            detail = ValidateOperation(detail, out isValid);
            if (isValid)
            {
                this.visitaDetail = detail;
                MasterDetail.App.displayAlert(
                    MasterDetail.App.BL.Get_LabelText(this, "Visita_Termina_title", "Visita terminata"),
                    MasterDetail.App.BL.Get_LabelText(this, "Visita_Termina_message", ""),
                    MasterDetail.App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                OnLoad(false);
            }
            // Invoked whether or not the server result was valid, so whoever started the flow is
            // always notified.
            if (callbackEventoConcluso != null)
                callbackEventoConcluso();
        }
        /// <summary>
        /// Resumes a suspended visit or resource. It redraws on success without an alert, and
        /// always invokes callbackEventoConcluso.
        /// </summary>
        private void Visita_Riprendi()
        {
            if (ConfermatoNFC == EnConfermaNFC.DaConfermare)
            {
                OpenConfermaNFC(Visita_Riprendi);
                return;
            }

            bool isValid;
            VisitaManutenzioneDetail detail = MasterDetail.App.BL.Client.client_Interventi.VisitaManutenzione_Riprendi(visitaDetail);
            detail = ValidateOperation(detail, out isValid);
            if (isValid)
            {
                this.visitaDetail = detail;
                OnLoad(false);
            }
            if (callbackEventoConcluso != null)
                callbackEventoConcluso();
        }
        /// <summary>
        /// Suspends the visit. The reason is entered in a suspension popup, and all the work
        /// happens when that popup closes.
        /// </summary>
        public void Visita_Sospendi()
        {
            if (ConfermatoNFC == EnConfermaNFC.DaConfermare)
            {
                OpenConfermaNFC(Visita_Sospendi);
                return;
            }

            // The popup result arrives as paramReturn. saved tells whether the user confirmed or
            // dismissed it.
            RootPage.NavigateToPopup(new Page_VisitaManutenzione_Sospensione(visitaDetail, EnOperazioniDescrizioneSospensione.SospendiVisita), false).OnClose += ((paramReturn, saved, callback) =>
            {
                // A dismissed popup skips the server call but still reaches the callback below.
                if (saved)
                {
                    // A confirmed popup must also return a non-empty reason. Otherwise the else
                    // branch warns that suspension notes are mandatory.
                    if (paramReturn != null && !string.IsNullOrEmpty(paramReturn.ToString()))
                    {
                        bool isValid;
                        // The reason text travels with the detail to the server.
                        VisitaManutenzioneDetail detail = MasterDetail.App.BL.Client.client_Interventi.VisitaManutenzione_Sospendi(visitaDetail, paramReturn != null ? paramReturn.ToString() : "");
                        detail = ValidateOperation(detail, out isValid);
                        if (isValid)
                        {
                            this.visitaDetail = detail;
                            MasterDetail.App.displayAlert(
                                MasterDetail.App.BL.Get_LabelText(this, "Visita_Sospendi_title", "Visita sospesa"),
                                MasterDetail.App.BL.Get_LabelText(this, "Visita_Sospendi_message", ""),
                                MasterDetail.App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                            // Rebuilds the operation bar for the suspended state, then redraws the
                            // page from the returned detail.
                            LoadControlMenu();
                            OnLoad(false);
                          
                        }
                    }
    
                    else
                    {
                        MasterDetail.App.displayAlert(
                            MasterDetail.App.BL.Get_LabelText(this, "Visita_Sospendi_validazione_title", "Note sospensione obbligatorie"),
                            MasterDetail.App.BL.Get_LabelText(this, "Visita_Sospendi_validazione_message", "Inserire il motivo della sospensione"),
                            MasterDetail.App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                    }
                }
                // Runs on every close of the suspension popup, whether it was saved, rejected for
                // empty notes or dismissed.
                if (callbackEventoConcluso != null)
                    callbackEventoConcluso();

            });
        }   

        /// <summary>
        /// Returns its input unchanged and reports through isValid whether the caller should adopt
        /// it. A non-null result with a validation list is invalid, and its first entry's type and
        /// text are shown. A null result is invalid with no message. Anything else is valid. A
        /// non-null validation list is assumed to have at least one entry.
        /// </summary>
        public VisitaManutenzioneDetail ValidateOperation(VisitaManutenzioneDetail visita, out bool isValid)
        {
            if (visita != null && visita.validation != null)
            {
                isValid = false;
                MasterDetail.App.displayAlert(
                    visita.validation[0].ValidateType.ToString(),
                    visita.validation[0].Text,
                    MasterDetail.App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                return visita;
            }
            else if (visita == null)
            {
                isValid = false;
                return visita;
            }
            else
            {
                isValid = true;
                return visita;
            }
        }

        /// <summary>
        /// The full set of control-bar operations, one item each, in a fixed order: Sospendi,
        /// Riprendi, Termina, TerminaPartecipazione. LoadControlMenu picks items from it by
        /// Operazione. Each text is looked up by the operation's name, with the Italian default as
        /// fallback.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>
            {
                 new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                 {
                     BackgroundColor = Color.Transparent,
                 IconImage= "ico_menu_sospendi.png",
                 Operazione = EnOperazioniVisita.Sospendi,
                 Text =  MasterDetail.App.BL.Get_LabelText(this, EnOperazioniVisita.Sospendi.ToString(), "Sospendi"),
                 },
                 new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                 {
                     BackgroundColor = Color.Transparent,
                 IconImage= "ico_menu_riprendi.png",
                 Operazione = EnOperazioniVisita.Riprendi,
                 Text =  MasterDetail.App.BL.Get_LabelText(this, EnOperazioniVisita.Riprendi.ToString(), "Riprendi"),
                 },
                 new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                 {
                     BackgroundColor = Color.Transparent,
                 IconImage= "ico_menu_termina.png",
                 Operazione = EnOperazioniVisita.Termina,
                 Text =  MasterDetail.App.BL.Get_LabelText(this, EnOperazioniVisita.Termina.ToString(), "Termina"),
                 },
                   new Chiamata_ControlMenu.Chiamata_ControlMenuItem
                 {
                      BackgroundColor = Color.Transparent,
                 IconImage= "ico_menu_termina_partecipazione.png",
                 Operazione = EnOperazioniVisita.TerminaPartecipazione,
                 Text =  MasterDetail.App.BL.Get_LabelText(this, EnOperazioniVisita.TerminaPartecipazione.ToString(), "Termina partecipazione"),
                }
            };

        }
        /// <summary>
        /// Builds the tiles shown under the header. Each tile carries an EnModulo, a colour, an
        /// icon, an operation for Menu_Tapped and, for many, a SubText counter or status read from
        /// visitaDetail. Some counters come from client calls, so every OnLoad repeats them. Tiles
        /// that read visitaDetail.LavoriEseguiti, Partecipanti and Impianto use them without a null
        /// check, so these must be present in the loaded detail.
        /// </summary>
        public List<Chiamata_Menu.ChiamataMenuItem> GetMenuItems()
        {
            // Counters shown here: executed works, suggested works (empty when the list is null),
            // suggestions ("OK" when text exists), post-its ("0" when null), attachments,
            // signature (label defaulting to "OK" when FirmaEsistente), participants, materials
            // and plant stopped or active.
            List<Chiamata_Menu.ChiamataMenuItem> voci = new List<Chiamata_Menu.ChiamataMenuItem>();
            //IMPIANTI PIU VICINI
            voci.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Alib_VM_impianti_piu_vicini_all_impianto) { BackgroundColor = Color.FromHex("#9431a8"), IconImage = "ico_chiamata_impianti_vicini.png", Operazione = EnMenuVisitaManutenzione.ImpiantiVicini, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuVisitaManutenzione.ImpiantiVicini.ToString(), "Impianti più vicini") }
                );
            //DETTAGLIO IMPIANTO
            voci.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Alib_VM_dettagli_impianto) { BackgroundColor = Color.FromHex("#e8ea2a"), IconImage = "ico_chiamata_impianto.png", Operazione = EnMenuVisitaManutenzione.ImpiantoDettaglio, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuVisitaManutenzione.ImpiantoDettaglio.ToString(), "Dettagli impianto"), FontColor = Color.Black }
                );
          
            //Visite Ispettive
           voci.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Alib_precedenti_visite_per_ogni_singolo_impianto) { BackgroundColor = Color.FromHex("#a7a7a7"), IconImage = "ico_visite_ispettive.png", Operazione = EnMenuVisitaManutenzione.UltimaVisitaIspettia, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuVisitaManutenzione.UltimaVisitaIspettia.ToString(), "Dati ultima visita ispettiva"),FontColor=Color.Black }
                );

            //LAVORI ESEGUITI VISITA
            voci.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Alib_Visite_manutenzione_lavori_eseguiti) { BackgroundColor = Color.FromHex("#e03760"), IconImage = "ico_chiamata_lavori_eseguiti.png", SubText = visitaDetail.LavoriEseguiti.Count().ToString(), Operazione = EnMenuVisitaManutenzione.LavoriEseguiti, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuVisitaManutenzione.LavoriEseguiti.ToString(), "Lavori eseguiti") }
                );
            //LAVORI SUGGERITI VISITA
            voci.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Alib_visite_manutenzione_lavori_suggeriti) { BackgroundColor = Color.FromHex("#eea32c"), IconImage = "ico_chiamata_lavori_suggeriti.png", SubText = visitaDetail.LavoriSuggeriti == null ? "" : visitaDetail.LavoriSuggeriti.Count().ToString(), Operazione = EnMenuVisitaManutenzione.LavoriSuggeriti, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuVisitaManutenzione.LavoriSuggeriti.ToString(), "Lavori suggeriti") }
                );
            //SUGGERIMENTI VISITA
            voci.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Alib_visite_manutenzione_suggerimenti) { BackgroundColor = Color.FromHex("#7ebb2f"), IconImage = "ico_chiamata_suggerimenti.png", SubText = string.IsNullOrEmpty(visitaDetail.Suggerimenti) ? "" : "OK", Operazione = EnMenuVisitaManutenzione.Suggerimenti, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuVisitaManutenzione.Suggerimenti.ToString(), "Suggerimenti") }
                );
            //POSTIT VISITA
            voci.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Alib_Chia_Man_Pint) { BackgroundColor = Color.FromHex("#fff60d"), IconImage = "ico_chiamata_postit.png", FontColor = Color.Black, SubText = visitaDetail.PostIt == null ? "0" : visitaDetail.PostIt.Count.ToString(), Operazione = EnMenuVisitaManutenzione.PostIt, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuVisitaManutenzione.PostIt.ToString(), "Post-IT") }
                );
            //ALLEGATI
            voci.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Alib_visite_manutenzione_allegati) { BackgroundColor = Color.FromHex("#14917f"), IconImage = "ico_chiamata_allegati.png", SubText = visitaDetail.AllegatiCount.ToString(), Operazione = EnMenuVisitaManutenzione.Allegati, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuVisitaManutenzione.Allegati.ToString(), "Allegati") }
                );
            //TEMPI
            voci.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Alib_visite_manutenzione_tempi) { BackgroundColor = Color.FromHex("#6b503d"), IconImage = "ico_tempi.png", Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuVisitaManutenzione.Tempi.ToString(), "Tempi"), Operazione = EnMenuVisitaManutenzione.Tempi}
                );
            //FIRMA
            voci.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Alib_termina_visita_manutenzione) { BackgroundColor = Color.FromHex("#ff5252"), IconImage = "ico_firma.png", Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuChiamata.Firma.ToString(), "Firma"), SubText = MasterDetail.App.BL.FirmaEsistente(visitaDetail.Firma) ? MasterDetail.App.BL.Get_LabelText(this, "SUB_" + EnMenuVisitaManutenzione.Firma.ToString(), "OK") : "", Operazione = EnMenuVisitaManutenzione.Firma}
               );
            //PARTECIPANTI
            voci.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Aa_VM_recupero_partecipanti) { BackgroundColor = Color.FromHex("#0710d5"), IconImage = "ico_chiamata_partecipanti.png", SubText = visitaDetail.Partecipanti.Count().ToString(), Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuVisitaManutenzione.Partecipanti.ToString(), "Partecipanti"), Operazione = EnMenuVisitaManutenzione.Partecipanti}
               );

            //STORICO INTERVENTI
            voci.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Alib_storico_interventi_impianto) { BackgroundColor = Color.FromHex("#eb3601"), IconImage = "ico_Storico_interventi.png", FontColor = Color.Black, Operazione = EnMenuVisitaManutenzione.StoricoInterventi, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuVisitaManutenzione.StoricoInterventi.ToString(), "Storico interventi") }
                );

            //STORICO MATERIALI UTILIZZATI
            int TotaleArticoliGiorno = MasterDetail.App.BL.Client.client_Products.Get_Intervento_TotaleArticoliLetti(visitaDetail.CompanyCode, null, null, visitaDetail.DataVisita_int, visitaDetail.TipoVisita, visitaDetail.Impianto.Codice, "");
            // The materials counter adds the articles read for this plant, visit date and visit
            // type to the articles already saved for the same visit. For example, 3 read plus 2
            // saved shows "5".
            int TotaliArticoliSalvati = MasterDetail.App.BL.Client.client_Interventi.Get_TotaleArticoliSalvati(visitaDetail.CompanyCode, null, null, "", visitaDetail.Impianto.Codice, visitaDetail.DataVisita_int, visitaDetail.TipoVisita);
            // Plain int addition; the two client calls supply the operands.
            int TotalMatiriali = TotaleArticoliGiorno + TotaliArticoliSalvati;

            // The materials tile takes the summed total as its SubText.
            voci.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Alib_Intervento_Articoli_Storico) { BackgroundColor = Color.FromHex("#eea32c"), IconImage = "ico_MaterialiUtilizzati.png", Operazione = EnMenuVisitaManutenzione.MaterialiUtilizzati, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuVisitaManutenzione.MaterialiUtilizzati.ToString(), "Materiali Utilizzati"), SubText = TotalMatiriali.ToString() }
                );
            //STORICO PREVENTIVI ORDINI
            voci.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Alib_Preventivi_Ordini_Storico) { BackgroundColor = Color.FromHex("#14a5c2"), IconImage = "ico_storico_PreventiviOrdini.png", FontColor = Color.Black, Operazione = EnMenuVisitaManutenzione.StoricoPreventiviOrdini, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuVisitaManutenzione.StoricoPreventiviOrdini.ToString(), "Storico preventivi ordini") }
                );

            //CERTIFICATI CONFORMITA

            voci.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Alib_certificati_conformita_impianto) { BackgroundColor = Color.FromHex("#4b98ff"), IconImage = "ico_Certificato_Conformita.png", Operazione = EnMenuVisitaManutenzione.CertificatiConformita, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuVisitaManutenzione.CertificatiConformita.ToString(), "Certificati conformità"), FontColor = Color.Black });
            //FERMO IMPIANTO

            voci.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Alib_storico_visite_impianto) { BackgroundColor = Color.FromHex("#19b28f"), IconImage = "Ico_FermoImpianto.png", SubText = (visitaDetail.Impianto.ImpiantoFermo == true) ? MasterDetail.App.BL.GetLabelText(this.ToString(), "SubTextImpiantoFermo_Fermo", "Fermo") : MasterDetail.App.BL.GetLabelText(this.ToString(), "SubTextImpiantoFermo_Attivo", "Attivo"), Operazione = EnMenuVisitaManutenzione.FermoImpianto, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuVisitaManutenzione.FermoImpianto.ToString(), "Fermo Impianto")
            }
            );

            // Tile order on screen follows the order of the Add calls above.
            return voci;
        }
        /// <summary>
        /// Entry point without arguments; it always refetches the detail.
        /// </summary>
        public void OnLoad()
        {
            OnLoad(true);
        }

        /// <summary>
        /// Reads the loaded detail, so it may be used only once visitaDetail is non-null;
        /// OpenConfermaNFC, InsertSignature and the detail popups rely on it.
        /// </summary>
        public string companyCode { get { return visitaDetail.CompanyCode; } }

        /// <summary>
        /// Takes the NFC gate state afresh from the business layer, which decides whether the next
        /// operation must be confirmed by tag.
        /// </summary>
        private void ResetNFC()
        {
            ConfermatoNFC = MasterDetail.App.BL.ConfirmNFC();
        }

        /// <summary>
        /// Rebuilds the whole page. The detail is fetched when reload is true or none is held yet.
        /// An existing detail is refetched by company, plant code, visit date and visit type.
        /// Otherwise the list item is used, and its Visita_Data must have a value. The header, tile
        /// menu and control bar are then rebuilt from the detail and swapped into the scroll area.
        /// </summary>
        public void OnLoad(bool reload)
        {
            
            if (reload || visitaDetail == null)
            {
                if (visitaDetail != null)
                    visitaDetail = MasterDetail.App.BL.Client.client_Interventi.Get_VisitaManutenzioneDetail(companyCode, visitaDetail.Impianto.Codice, visitaDetail.DataVisita, visitaDetail.TipoVisita);

                else if (Visita != null)
                    visitaDetail = MasterDetail.App.BL.Client.client_Interventi.Get_VisitaManutenzioneDetail(Visita.CompanyCode, Visita.Impianto_Codice, Visita.Visita_Data.Value, Visita.CodiceTipo, Visita.IdRiga);
               
            }
            // Runs before the null check below, so the NFC state is refreshed even when no detail
            // can be loaded.
            ResetNFC();
            #region DetailHeader

            StackLayout BodyHeaderDetail = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };


            // Still no detail, for example after a failed fetch, so another fetch from the list
            // item is tried. If that also yields null the method returns early, leaving the
            // loading placeholder from OnInit on screen.
            if (visitaDetail == null)
            {
                if (Visita != null)
                    visitaDetail = MasterDetail.App.BL.Client.client_Interventi.Get_VisitaManutenzioneDetail(Visita.CompanyCode, Visita.Impianto_Codice, Visita.Visita_Data.Value, Visita.CodiceTipo, Visita.IdRiga);
                if (visitaDetail == null)
                    return;
            }
            // The address row is passed whether the address module is enabled. Tapping it opens
            // the plant-change popup.
            LabelValue_Detail lblImpianto =  new LabelValue_Detail("", visitaDetail.Impianto.Indirizzo, "Impianto_Indirizzo", this, MasterDetail.App.BL.GetModule_Enable(EnModulo.Alib_visite_manutenzione_indirizzo));

            BodyHeaderDetail.Children.Add(lblImpianto);
            lblImpianto.Tapped += DescrizioneImpianto_Tapped;
            // The disability warning row appears only when the plant's PresenzaDisabile flag is
            // true.
            if (visitaDetail.Impianto.PresenzaDisabile == true)
            {
                BodyHeaderDetail.Children.Add(new ImageLabelDetail("", MasterDetail.App.BL.GetLabelText(this.ToString(), "LblPresenzaDisabile", "*** PRESENZA DISABILE ***"), 26, 14, FontAttributes.Bold, LayoutOptions.StartAndExpand));
            }

            BodyHeaderDetail.Children.Add(new LabelValue_Detail("Stato visita:", visitaDetail.StatoVisitaManutenzione_description, "lblVisitaStato", this));
            // The resource-specific state row is shown only when the resource has a state other
            // than Nessuna.
            if (visitaDetail.StatoVisitaRisorsa != EnStatoVisitaManutenzioneRisorsa.Nessuna)
            {
                BodyHeaderDetail.Children.Add(new LabelValue_Detail("Stato visita per 'RISORSA':", visitaDetail.StatoVisitaManutenzioneRisorsa_description, "lblVisitaRisorsaStato", this));
            }
            // The label key uses the numeric value of EnTipoVisita, with the enum name as
            // fallback. A type whose value is 2 looks up "EnTipoVisita_2".
            BodyHeaderDetail.Children.Add(new LabelValue_Detail("Tipo visita:", MasterDetail.App.BL.Get_LabelText(this,"EnTipoVisita_"+ (int)visitaDetail.EnTipoVisita, visitaDetail.EnTipoVisita.ToString()), "lblTipoVisita", this));
            // Suspension notes are shown only when present, drawn with the RigaEvidenziata style.
            if (!string.IsNullOrEmpty(visitaDetail.NoteSospensione))
            {
                BodyHeaderDetail.Children.Add(new LabelValue_Detail("Note sospensione:", visitaDetail.NoteSospensione, "lblNoteSospensione", this, AppStyle.RigaEvidenziata));
            }
            BodyHeaderDetail.Children.Add(new LabelValue_Detail("Giorni Tra Visite:", visitaDetail.GiorniTraVisite, "lblGiorniTraVisite", this));
            BodyHeaderDetail.Children.Add(new LabelValue_Detail("Matricola:", visitaDetail.Impianto.Matricola, "lblMatricola", this));
            BodyHeaderDetail.Children.Add(new LabelValue_Detail("Cod Fabbr:", visitaDetail.Impianto.CodFabbr, "lblCodFabbr", this));
            BodyHeaderDetail.Children.Add(new LabelValue_Detail("Data Prox Visita Sem:", visitaDetail.DataProxVisitaSemestraleDescrizione, "lblDataProxVisitaSem", this));
            BodyHeaderDetail.Children.Add(new LabelValue_Detail("Data Ultima Visita Man:", visitaDetail.DataUltimaVisitaManutenzione, "lblDataUltimaVisitaMan", this));

			//Stato Impianto
            string iconaStatoImpianto = "";
            string SWStatoImpianto = "";

            // The plant status row chooses both text and icon: Fermo with the negative icon when
            // ImpiantoFermo is true, otherwise Attivo with the positive one.
            if (visitaDetail.Impianto.ImpiantoFermo == true)
            {
				SWStatoImpianto = MasterDetail.App.BL.Get_LabelText(this, "StatoFermoImpianto_Fermo", "Fermo");
                iconaStatoImpianto = "Ico_esito_Negativo.png";
            }

            else
            {
				SWStatoImpianto = MasterDetail.App.BL.Get_LabelText(this, "StatoFermoImpianto_Attivo", "Attivo");
                iconaStatoImpianto = "Ico_esito_Positivo.png";
            }
                  
            BodyHeaderDetail.Children.Add(new LabelValue_Detail("Stato impianto: ", SWStatoImpianto, "VisitaManutStatoImpianto", this, iconaStatoImpianto));
            // The maintenance-round notes and the caller's notes each get a row only when not
            // empty.
            if (!string.IsNullOrEmpty(visitaDetail.NoteImpiantoGiroManutenzione))
            {
                BodyHeaderDetail.Children.Add(new LabelValue_Detail("Note impianto giro manutenzione:", visitaDetail.NoteImpiantoGiroManutenzione, "lblNoteImpiantoGiroManutenzione", this));
            }
            if (!string.IsNullOrEmpty(visitaDetail.NoteChiamatista))
            {
                BodyHeaderDetail.Children.Add(new LabelValue_Detail("Note chiamatista:", visitaDetail.NoteChiamatista, "lblNoteChiamatista", this));
            }
            // Clears the previous children before the content is replaced with the new layout.
            try
            {
                if (scrollContent.Content is StackLayout)
                    ((StackLayout)scrollContent.Content).Children.Clear();
            }
            catch (Exception ex)
            {
                if (scrollContent.Content is StackLayout)
                    ((StackLayout)scrollContent.Content).Children.Clear();
            }
            // A fresh tile menu is built on each load with Tapped routed to Menu_Tapped, then
            // LoadControlMenu rebuilds the operation bar for the current state.
            List<Chiamata_Menu.ChiamataMenuItem> voci = GetMenuItems();
            menu = new Chiamata_Menu(voci);
            menu.Tapped += Menu_Tapped;

            //ControlMenu
            LoadControlMenu();

            // Replaces the loading placeholder, or the previous content, with the new header and
            // tile menu.
            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = AppStyle.PageBG_color,
                Children =
                {
                    BodyHeaderDetail,
                    menu
                },
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5, 0, 5, 0)
            };
            #endregion DetailHeader

        }

        /// <summary>
        /// Opens the plant-change popup for this visit. No OnClose handler is attached, so this
        /// page is not reloaded when that popup closes.
        /// </summary>
        private void DescrizioneImpianto_Tapped()
        {
            Page_Cambio_Impianto page_cambio = new Page_Cambio_Impianto(null, visitaDetail);
            pageModalBase = RootPage.NavigateToPopup(page_cambio);
        }

        /// <summary>
        /// Copies the chosen item's text into ddlTipo, which must be set before this runs.
        /// </summary>
        private void DdlTipo_selectedItem(PageSearch_ListItem item, object source)
        {
            ddlTipo.Text = item.Text;
        }

        /// <summary>
        /// Opens the sub-page for the tapped tile. Most sub-pages are kept in pageModalBase with
        /// PageModalBase_OnClose attached, so closing them refetches and redraws this page. The -=
        /// before += means the handler is attached at most once to that popup object.
        /// </summary>
        private void Menu_Tapped(object sender, Chiamata_MenuEventArgs e)
        {
            var operazione = (EnMenuVisitaManutenzione)e.Chiamata.Operazione;
            switch (operazione)
            {
                // Participants can be managed only once the visit has left the Registrata and
                // Associata states; otherwise an alert asks to accept it first.
                case EnMenuVisitaManutenzione.Partecipanti:
                    // controllo fondamentale sullo stato
                    // se è in corso o iniziata devo aprire la pagina dei partecipanti
                    if (visitaDetail.StatoVisita != EnStatoVisitaManutenzione.Registrata && visitaDetail.StatoVisita != EnStatoVisitaManutenzione.Associata)
                    {
                        Page_Partecipanti page_partecipanti = new Page_Partecipanti(null, visitaDetail, null);
                        pageModalBase = RootPage.NavigateToPopup(page_partecipanti);
                        //eventi specifici
                        pageModalBase.OnClose -= PageModalBase_OnClose;
                        pageModalBase.OnClose += PageModalBase_OnClose;//riapre la pagina

                    }
                    else
                        MasterDetail.App.displayAlert(MasterDetail.App.BL.Get_LabelText(this, "Chiamata_Partecipanti_title", "Attenzione"), MasterDetail.App.BL.Get_LabelText(this, "Chiamata_Partecipanti_message", "Per gestire i partecipanti è necessario prima accettare la chiamata"), MasterDetail.App.BL.Get_LabelText(this, "OK", "OK"));
                    break;
                case EnMenuVisitaManutenzione.CertificatiConformita:
                   
                    Page_ElencoCertificatiConformita pageCertConf = new Page_ElencoCertificatiConformita(visitaDetail.Impianto.Codice);
                    this.pageModalBase=RootPage.NavigateToPopup(pageCertConf);
                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;//riapre la pagina
                    break;

                case EnMenuVisitaManutenzione.StoricoPreventiviOrdini:
                    Page_Storico_PreventiviOrdini pageMenuStoricoPreventiviORdini = new Page_Storico_PreventiviOrdini(visitaDetail.Impianto.Codice, EnPreventiviOrdini.StoricoPreventiviOrdini);
                    this.pageModalBase = RootPage.NavigateToPopup(pageMenuStoricoPreventiviORdini);
                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;//riapre la pagina
                    break;
                case EnMenuVisitaManutenzione.StoricoInterventi:

                    Page_Storico_Interventi pageStoricoInterventi = new Page_Storico_Interventi(visitaDetail.Impianto.Codice, visitaDetail.Impianto.IndirizzoCompleto);
                    this.pageModalBase = RootPage.NavigateToPopup(pageStoricoInterventi);
                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;//riapre la pagina
                     
                    break;
                case EnMenuVisitaManutenzione.Suggerimenti:
                   
                    Page_Suggerimento page_Suggerimento = new Page_Suggerimento(visitaDetail);
                    pageModalBase = RootPage.NavigateToPopup(page_Suggerimento);
                    
                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;//riapre la pagina

                    break;
                case EnMenuVisitaManutenzione.LavoriEseguiti:

                    Page_Intervento_Lavori page_Intervento_Lavori = new Page_Intervento_Lavori(EnTipo_InterventiLavori.LavoriEseguiti_VisiteManutenzione, visitaDetail);
                    pageModalBase = RootPage.NavigateToPopup(page_Intervento_Lavori);

                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;//riapre la pagina

                    break;
                case EnMenuVisitaManutenzione.UltimaVisitaIspettia:

                    Page_Ultima_Visita_Ispettiva page_Ultima_Visita_Ispettiva = new Page_Ultima_Visita_Ispettiva(visitaDetail);
                    pageModalBase = RootPage.NavigateToPopup(page_Ultima_Visita_Ispettiva);

                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;//riapre la pagina

                    break;
                case EnMenuVisitaManutenzione.LavoriSuggeriti:
                    Page_Intervento_Lavori page_Intervento_LavoriSuggeriti = new Page_Intervento_Lavori(EnTipo_InterventiLavori.LavoriSuggeriti_VisiteManutenzione, visitaDetail);
                    pageModalBase = RootPage.NavigateToPopup(page_Intervento_LavoriSuggeriti);

                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;//riapre la pagina

                    break;
                // The plant detail and the time-tracking popups are opened without a close
                // handler, so closing them does not reload this page.
                case EnMenuVisitaManutenzione.ImpiantoDettaglio:
                    RootPage.NavigateToPopup(new Page_Impianto_Dettaglio(visitaDetail.Impianto.Codice, visitaDetail.Impianto.IndirizzoCompleto, companyCode,false));
                    break;
                case EnMenuVisitaManutenzione.Tempi:
                    RootPage.NavigateToPopup(new Page_Tempi_Elenco_Attività(null, visitaDetail), false);
                    break;
                // The signature can be edited only while the resource is working, or, with no
                // resource state, while the visit is running or suspended in execution.
                // TakeSignature returns the result to InsertSignature.
                case EnMenuVisitaManutenzione.Firma:
                    Firma firma = new Firma { FirmaImage = visitaDetail.Firma, Firmatario = visitaDetail.Firmatario, ModifyEnable = (visitaDetail.StatoVisitaRisorsa == EnStatoVisitaManutenzioneRisorsa.InEsecuzione || (visitaDetail.StatoVisitaRisorsa == EnStatoVisitaManutenzioneRisorsa.Nessuna && visitaDetail.StatoVisita == EnStatoVisitaManutenzione.EsecuzioneSospesa)) };
                    firma = MasterDetail.App.BL.SystemUtility.TakeSignature(InsertSignature, firma);
                    break;
                case EnMenuVisitaManutenzione.Allegati:
                    Page_Allegati _Allegati = new Page_Allegati(null, visitaDetail);
                    pageModalBase = RootPage.NavigateToPopup(_Allegati);

                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;//riapre la pagina

                    break;
                case EnMenuVisitaManutenzione.MaterialiUtilizzati:

                    Page_Intervento_Materiali_Elenco pageMaterialiElencoVM = new Page_Intervento_Materiali_Elenco(null, null, visitaDetail);
                    this.pageModalBase = RootPage.NavigateToPopup(pageMaterialiElencoVM);
                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;//riapre la pagina
                    break;
                case EnMenuVisitaManutenzione.PostIt:
                    // Quando clicco sul postit la porta alla pagina di elenco
                    Page_PostIt_Elenco pagePostitVM = new Page_PostIt_Elenco(EnTipo_PostIt.Impianti, visitaDetail);
                    pageModalBase = RootPage.NavigateToPopup(pagePostitVM);

                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;//riapre la pagina

                    break;
                case EnMenuVisitaManutenzione.Supervisore_Assegna:
                    Page_Supervisione_Tecnici pageSupervisioneTecnici = new Page_Supervisione_Tecnici(null, visitaDetail, null);
                    pageModalBase = RootPage.NavigateToPopup(pageSupervisioneTecnici);
                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;//riapre la pagina
                    break;
                case EnMenuVisitaManutenzione.ImpiantiVicini:

                    Page_Impianti_Vicini pageImpiantiVicini = new Page_Impianti_Vicini(MasterDetail.App.BL.Client.client_Interventi.ConvertToImpianto(visitaDetail.Impianto),EnOperazioniImpiantiVicini.DaPosizioneImpianto);
                    this.pageModalBase = RootPage.NavigateToPopup(pageImpiantiVicini);
                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;//riapre la pagina

                    break;  
                // The plant-stop popup is kept in a local instead of pageModalBase, but it still
                // reloads this page when it closes, so the Fermo/Attivo status gets updated.
                case EnMenuVisitaManutenzione.FermoImpianto: // Gestione fermo impianto
                    var pageFermoImpianto = RootPage.NavigateToPopup(new Page_Ferma_Impianto(visitaDetail), false);
                    pageFermoImpianto.OnClose -= PageModalBase_OnClose;
                    pageFermoImpianto.OnClose += PageModalBase_OnClose;//riapre la pagina
                    break;
                // Any operation with no case here gets the not-allowed alert.
                default:
                     MasterDetail.App.displayAlert(MasterDetail.App.BL.Get_LabelText(this, "NonAbilitato_title", "Operazione non consentita")
                        , MasterDetail.App.BL.Get_LabelText(this, "NonAbilitato_message", "Operazione non consentita")
                        , MasterDetail.App.BL.Get_LabelText(this, "NonAbilitato_close", "chiudi"));
                    break;
            }
        }

        /// <summary>
        /// Receives the signature from TakeSignature, so data must be a Firma or the cast throws.
        /// The loading indicator starts, the signer and image are saved for this plant, date and
        /// visit type, and then the page refetches so the signature tile shows its new status.
        /// </summary>
        private void InsertSignature(object data)
        {
            Firma firma = (Firma)data;
            RootPage.StartLoading(RootPage.CloseLoadingPage);
            MasterDetail.App.BL.Client.client_Interventi.Visita_Firma_Aggiungi(companyCode,visitaDetail.Impianto.Codice, visitaDetail.DataVisita, visitaDetail.TipoVisita, firma.Firmatario, firma.FirmaImage);
            OnLoad(true);
        }

        /// <summary>
        /// Ignores the popup's result and always refetches, so changes made in any sub-page show up
        /// in the header and tile counters.
        /// </summary>
        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            OnLoad(true);
        }
    }
}
