/*
 * Shows one service call in detail and drives its state changes from a mobile page. The
 * constructor stores the list item and asks the business layer whether the call should open in the
 * external app instead. OnLoad fetches the call from the server, redraws the detail rows and the
 * tile menu, then rebuilds the action bar from the call and resource states. Each action sends
 * chiamataDetail to client_Interventi, checks the reply with ValidateOperation, stores it back in
 * chiamataDetail and redraws. While ConfermatoNFC is DaConfermare, several actions first open an
 * NFC popup and are re-run from its events; tiles open popups whose closing triggers a full
 * reload.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.ElevApp.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    using RenbeRex.GaltaZa.Base;
    using RenbeRex.GaltaZa.BL.Model;
    using RenbeRex.GaltaZa.Control;
    using System.Collections.Generic;
    using System.Linq;
    using ChiamataDetail = RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail;
    using Lista_Chiamate_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_Chiamate_Item;

    public partial class Page_Chiamata_Dettaglio : ContentPage, IPageModal, IPage
    {
        Page_NFC_Conferma NFC_Page;
        /// <summary>
        /// Holds the pending operation while the NFC popup is open; OpenConfermaNFC stores it, and
        /// the confirm and skip handlers invoke it so that operation runs again once ConfermatoNFC
        /// is no longer DaConfermare.
        /// </summary>
        Action callbackConfermatoNFC;
        /// <summary>
        /// Callback handed over by the NFC popup's confirm or skip event. Riprendi, Inizia,
        /// Sospendi and Restituisci invoke it, when not null, after their own work. Nothing here
        /// clears it, so it stays set for later operations on this page.
        /// </summary>
        Action callbackEventoConcluso;

        public event ChangeData changeData;
        public callbackDelegate callbackFirma;
        /// <summary>
        /// Set once in the constructor; when true, every OnLoad closes the modal wrapper and
        /// returns without drawing anything.
        /// </summary>
        public bool ApriInterventoConElevamobile { get; set; }
        public Chiamata_Menu menu { get; set; }
        /// <summary>
        /// The call currently shown. Every successful operation replaces it with the server's
        /// reply, and OnLoad(true) replaces it with a fresh fetch. LoadControlMenu, GetMenuItems
        /// and all actions read it, so it must be non-null before any of them run.
        /// </summary>
        public ChiamataDetail chiamataDetail{ get; set; } 
        /// <summary>
        /// List item received by the constructor and never refreshed. It supplies company code,
        /// year and number for the reload, plus several rows that OnLoad shows directly from it.
        /// </summary>
        Lista_Chiamate_Item chiamata {get;set;}    
        /// <summary>
        /// Read by OnInit and OnLoad to set the subtitle, and closed by OnLoad when the call opens
        /// externally. Menu_Tapped overwrites it with each popup it opens.
        /// </summary>
        public ModalPage pageModalBase {get; set;}
        /// <summary>
        /// Popup opened by tapping the plant code; its closing triggers a full reload.
        /// </summary>
        public ModalPage pageModalBase_cambioImpianto { get; set; }
        /// <summary>
        /// Wrapper of the NFC confirmation popup, kept so its OnClose can be subscribed.
        /// </summary>
        public ModalPage pageConfirmNFC { get; set; }
      
        /// <summary>
        /// Starts as nothing and is reassigned from App.BL.ConfirmNFC on every OnLoad. Only the
        /// value DaConfermare makes actions go through the NFC popup; the popup's events set
        /// Confermato, SaltoConferma or NonConfermato before ResetNFC refreshes it again.
        /// </summary>
        public EnConfermaNFC ConfermatoNFC = EnConfermaNFC.nothing;

        /// <summary>
        /// With reload true the call is fetched and drawn at once; with false the caller must
        /// trigger OnLoad later. OnInit dereferences pageModalBase, so that property must be set
        /// before OnInit runs.
        /// </summary>
        public Page_Chiamata_Dettaglio(Lista_Chiamate_Item chiamata, bool reload)
        {
            InitializeComponent();
            // The list item is stored before the business-layer query, so if that query throws,
            // chiamata is still set. The flag then keeps its default false and the page draws
            // normally.
            try
            {
                this.chiamata = chiamata;
                ApriInterventoConElevamobile = App.BL.ApriInterventoConElevamobile(chiamata);
            }
            catch (Exception ex)
            {

            }
            // Runs after the flag is known, so OnLoad can close the wrapper instead of drawing
            // when the call opens externally.
            if (reload)
                OnLoad(true);
        }

        /// <summary>
        /// Prepares the empty page before the data arrives: style, title, a subtitle from the list
        /// item's address and a stack holding only the loading indicator. OnLoad later replaces
        /// that stack.
        /// </summary>
        public void OnInit()
        {
            this.Style = Control.AppStyle.PageStyle;
            this.Title = App.BL.Get_LabelText(this, "Title", "Chiamata");
            this.pageModalBase.subTitlePage = chiamata.Impianto_Indirizzo;
            scrollContent.BackgroundColor = Control.AppStyle.PageBG_color;
            // Placeholder content; OnLoad swaps scrollContent.Content for the real detail stack
            // once chiamataDetail is available.
            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5,0,5,0),
                Children =
                {
                    RootPage.InitLoading()
                }
            };
        }

        /// <summary>
        /// Subscribed to the changeData event of the Apertura and Chiusura popups; it forwards
        /// their reload flag to OnLoad.
        /// </summary>
        private void Page_Chiamata_Dettaglio_changeData(bool reload)
        {
            OnLoad(reload);
        }

        /// <summary>
        /// Builds the action bar in four steps: take the full catalogue, pick buttons by call
        /// state, adjust them by resource state, then show the bar only to a participant or the
        /// assigned resource. Button order follows the order of the Add calls.
        /// </summary>
        public void LoadControlMenu()
        {
            // Catalogue with every operation exactly once; the switches below only copy entries
            // out of it.
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> ChiamataControlMenuItems = GetControlMenuItems();
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> ChiamataControlMenuItem = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            #region StatoChiamata
            // Call-state table: Assegnata gives Accetta, Inizia, Restituisci; Accettata gives
            // Inizia, Restituisci; Avviata gives Sospendi, Termina; Sospesa gives Riprendi;
            // Restituita gives Accetta; Terminata and any other state give no button.
            switch (chiamataDetail.StatoChiamata)
            {
                case EnStatoChiamata.Assegnata:
                    // Each operation looked up in these switches exists once in
                    // GetControlMenuItems, so FirstOrDefault returns that entry.
                    ChiamataControlMenuItem.Add(ChiamataControlMenuItems.Where(M=>(EnOperazioniChiamata)M.Operazione==EnOperazioniChiamata.Accetta).FirstOrDefault());

                    ChiamataControlMenuItem.Add(ChiamataControlMenuItems.Where(M => (EnOperazioniChiamata)M.Operazione == EnOperazioniChiamata.Inizia).FirstOrDefault());

                    ChiamataControlMenuItem.Add(ChiamataControlMenuItems.Where(M => (EnOperazioniChiamata)M.Operazione == EnOperazioniChiamata.Restituisci).FirstOrDefault());
                    break;

                case EnStatoChiamata.Accettata:
                    ChiamataControlMenuItem.Add(ChiamataControlMenuItems.Where(M => (EnOperazioniChiamata)M.Operazione == EnOperazioniChiamata.Inizia).FirstOrDefault());

                    ChiamataControlMenuItem.Add(ChiamataControlMenuItems.Where(M => (EnOperazioniChiamata)M.Operazione == EnOperazioniChiamata.Restituisci).FirstOrDefault());
                    break;

                case EnStatoChiamata.Avviata:
                    ChiamataControlMenuItem.Add(ChiamataControlMenuItems.Where(M => (EnOperazioniChiamata)M.Operazione == EnOperazioniChiamata.Sospendi).FirstOrDefault());

                    ChiamataControlMenuItem.Add(ChiamataControlMenuItems.Where(M => (EnOperazioniChiamata)M.Operazione == EnOperazioniChiamata.Termina).FirstOrDefault());
                    break;

                case EnStatoChiamata.Sospesa:
                    ChiamataControlMenuItem.Add(ChiamataControlMenuItems.Where(M => (EnOperazioniChiamata)M.Operazione == EnOperazioniChiamata.Riprendi).FirstOrDefault());
                    break;
                case EnStatoChiamata.Terminata:
                    break;
                case EnStatoChiamata.Restituita:
                    ChiamataControlMenuItem.Add(ChiamataControlMenuItems.Where(M => (EnOperazioniChiamata)M.Operazione == EnOperazioniChiamata.Accetta).FirstOrDefault());
                    break;
                default:
                    break;
            }
            #endregion

            #region StatoChiamataRisorsa
            // The resource state then overrides the call state. Annullata empties the bar, Avviata
            // appends TerminaPartecipazione, Sospesa leaves only Riprendi, Terminata leaves only
            // Inizia, and other values keep the list. Example: call Avviata with resource Avviata
            // gives Sospendi, Termina, TerminaPartecipazione; call Avviata with resource Sospesa
            // gives only Riprendi.
            switch (chiamataDetail.StatoChiamataRisorsa)
            {
                case EnStatoChiamataRisorsa.Annullata:
                    ChiamataControlMenuItem.Clear();
                    break;

                case EnStatoChiamataRisorsa.Avviata:
                    ChiamataControlMenuItem.Add(ChiamataControlMenuItems.Where(M => (EnOperazioniChiamata)M.Operazione == EnOperazioniChiamata.TerminaPartecipazione).FirstOrDefault());
                    break;

                case EnStatoChiamataRisorsa.Sospesa:
                    ChiamataControlMenuItem.Clear();
                    ChiamataControlMenuItem.Add(ChiamataControlMenuItems.Where(M => (EnOperazioniChiamata)M.Operazione == EnOperazioniChiamata.Riprendi).FirstOrDefault());
                    break;
                case EnStatoChiamataRisorsa.Terminata:
                    ChiamataControlMenuItem.Clear();
                    ChiamataControlMenuItem.Add(ChiamataControlMenuItems.Where(M => (EnOperazioniChiamata)M.Operazione == EnOperazioniChiamata.Inizia).FirstOrDefault());
                    break;
                default:
                    break;
            }
            #endregion

            // The control receives the final list, possibly empty when the states allow no
            // operation.
            Chiamata_ControlMenu ChiamataControlMenu = new Chiamata_ControlMenu(ChiamataControlMenuItem); ;

            // Maps each tapped button back to its action method. Assegna has no action, and an
            // unknown operation does nothing.
            ChiamataControlMenu.Tapped += (sender, e) =>
            {
                switch ((EnOperazioniChiamata)e.Item.Operazione)
                {
                    case EnOperazioniChiamata.Accetta:
                        Chiamata_Accetta();
                        break;
                    case EnOperazioniChiamata.Assegna:

                        break;
                    case EnOperazioniChiamata.Inizia:
                        Chiamata_Inizia();
                        break;
                    case EnOperazioniChiamata.Sospendi:
                        Chiamata_Sospendi();
                        break;
                    case EnOperazioniChiamata.Restituisci:
                        Chiamata_Restituisci();
                        break;
                    case EnOperazioniChiamata.Riprendi:
                        Chiamata_Riprendi();
                        break;
                    case EnOperazioniChiamata.StampaRapportino:
                        Chiamata_StampaRapportino();
                        break;
                    case EnOperazioniChiamata.Termina:
                        Chiamata_Termina();
                        break;
                    case EnOperazioniChiamata.TerminaPartecipazione:
                        Chiamata_TerminaPartecipazione();
                        break;
                    default:
                        break;
                }
            };

            // Cleared on every load so redraws do not stack old bars next to the new one.
            ControlBar.Children.Clear();
            // Because && binds tighter than ||, this reads (Partecipanti not null and containing
            // the user's Id) or (the user is the assigned resource). Example: with Partecipanti
            // null but IDRisorsaAssegnata equal to UserId, the bar is still shown.
            if (chiamataDetail.Partecipanti != null && chiamataDetail.Partecipanti.Where(M => M.Id == App.BL.UtenteLoggato.UserId).Count() > 0 || chiamataDetail.IDRisorsaAssegnata== App.BL.UtenteLoggato.UserId)
                ControlBar.Children.Add(ChiamataControlMenu);
        }

        /// <summary>
        /// Ends only the current user's participation. After the NFC gate, it sends the call with
        /// an empty text. A valid reply with Progressivo not zero shows a notice and redraws from
        /// that reply; any failure reloads the call from the server.
        /// </summary>
        private void Chiamata_TerminaPartecipazione()
        {
            if (ConfermatoNFC == EnConfermaNFC.DaConfermare)
            {
                // Passes itself as the callback, so after confirmation the same method runs again
                // and, with the state changed, continues past this check.
                OpenConfermaNFC(new Action(Chiamata_TerminaPartecipazione));
                return;
            }

            bool IsValid;
            var UpdateChiamata = App.BL.Client.client_Interventi.Chiamata_Termina_Partecipazione(chiamataDetail, "");
            UpdateChiamata = ValidateOperation(UpdateChiamata, out IsValid);
            if (IsValid == true)
            {
                chiamataDetail = UpdateChiamata;

                // A valid reply whose Progressivo is 0 is stored but produces neither a notice nor
                // a redraw.
                if (chiamataDetail.Progressivo != 0)
                {
                    App.displayAlert(App.BL.Get_LabelText(this, "Chiamata_TerminaPartecipazione_title", "Partecipazione chiamata terminata"), App.BL.Get_LabelText(this, "Chiamata_TerminaPartecipazione_message", ""), App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                    OnLoad(false);
                }
            }
            else
                OnLoad(true);
        }

        /// <summary>
        /// If Page_NFC_Conferma.NFCValido accepts the plant code and company already, the state
        /// becomes Confermato and the callback runs at once, in the same call. Otherwise the
        /// callback waits in callbackConfermatoNFC, and the popup opens to wait for a scan.
        /// </summary>
        private void OpenConfermaNFC(Action callback)
        {
            if (Page_NFC_Conferma.NFCValido(chiamataDetail.Impianto.Codice, chiamataDetail.CompanyCode))
            {
                ConfermatoNFC = EnConfermaNFC.Confermato;
                callback();
            }
            else
            {
                // Stored before the popup opens so that whichever of the confirm or skip events
                // fires can re-run the operation.
                callbackConfermatoNFC = callback;
                Page_NFC_Conferma NFC_Page = new Page_NFC_Conferma(chiamataDetail.Impianto.Codice, chiamataDetail.Impianto.IndirizzoCompleto, chiamataDetail.CompanyCode);
                // Also published on App so code outside this page can reach the open NFC popup.
                App.Page_Confirm_NFC = NFC_Page;

                pageConfirmNFC = RootPage.NavigateToPopup(NFC_Page);
                // Its handler has no body, so closing the popup by itself changes nothing; only
                // the three NFC events below update the state or re-run an operation.
                pageConfirmNFC.OnClose += PageConfirmNFC_OnClose;

                // Three outcomes: a matching tag, a different tag, or an explicit skip. Each sets
                // ConfermatoNFC and ends with ResetNFC.
                NFC_Page.ConfermatoNFC += NFC_Page_ConfermatoNFC;
                NFC_Page.NonConfermatoNFC += NonConfermatoNFC;
                NFC_Page.SaltaConfermaNFC += NFC_Page_SaltaConfermaNFC;
            }
        }

        private void PageConfirmNFC_OnClose(object param, bool saved, Action callback)
        {
        }

        /// <summary>
        /// A skipped confirmation still lets the pending operation run. The state is set to
        /// SaltoConferma first, so the re-run passes the DaConfermare check instead of reopening
        /// the popup.
        /// </summary>
        private void NFC_Page_SaltaConfermaNFC(object param, bool saved, Action callback)
        {
            ConfermatoNFC = EnConfermaNFC.SaltoConferma;
            callbackEventoConcluso = callback;
            // Must run before ResetNFC, because the reset can put the state back to DaConfermare
            // and the retried operation would then open the popup again.
            callbackConfermatoNFC.Invoke();
            ResetNFC();
        }

        /// <summary>
        /// Same flow as the skip handler, but it records Confermato: the state is set, the popup's
        /// callback is kept, the pending operation runs again, and then the state is refreshed.
        /// </summary>
        private void NFC_Page_ConfermatoNFC(object param, bool saved, Action callback)
        {
            ConfermatoNFC = EnConfermaNFC.Confermato;
            callbackEventoConcluso = callback;
            callbackConfermatoNFC.Invoke();
            ResetNFC();
        }

        /// <summary>
        /// A wrong plant only shows a message; the pending operation is not run, and its callback
        /// stays in callbackConfermatoNFC until the next OpenConfermaNFC replaces it.
        /// </summary>
        private void NonConfermatoNFC(object param, bool saved, Action callback)
        {
            ConfermatoNFC = EnConfermaNFC.NonConfermato;
            App.displayMessage(this, App.BL.Get_LabelText(this, "NonConfermatoNFC_title", "NFC"), App.BL.Get_LabelText(this, "NonConfermatoNFC_message", "Impianto diverso da quello richiesto"), App.BL.Get_LabelText(this, "NonConfermatoNFC_close", "chiudi"));
            ResetNFC();
        }

        /// <summary>
        /// Checks the closing rules in order, stopping with an alert at the first failure. It needs
        /// at least one executed work, unless the module EnableMaterialiTuttiInterventi is enabled.
        /// It needs a signature when the setting requires one, and a signer name in every case.
        /// Then comes the NFC gate, and finally TerminaChiamata_Control with an empty description.
        /// </summary>
        private void Chiamata_Termina()
        {
            // LavoriEseguiti is dereferenced, so it must be non-null. Example: zero works with the
            // module disabled stops here; zero works with the module enabled passes.
            if (chiamataDetail.LavoriEseguiti.Count == 0 && !App.BL.GetModule_Enable(EnModulo.EnableMaterialiTuttiInterventi))
            {
                App.displayAlert(App.BL.Get_LabelText(this, "Chiamata_Termina_LavoriObbligatori_title", "Inserire almeno un lavoro"), App.BL.Get_LabelText(this, "Chiamata_Termina_LavoriObbligatori_message", ""), App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                return;
            }

            // The signature check applies only when AcquisizioneFirmaObbligatoria is exactly True;
            // FirmaEsistente decides whether the stored image counts.
            if (App.BL.ParametriMobile.AcquisizioneFirmaObbligatoria == EnMobileSetting.True && !App.BL.FirmaEsistente(chiamataDetail.Firma))
            {
                App.displayAlert(App.BL.Get_LabelText(this, "Chiamata_Termina_FirmaObbligatoria_title", "Firma obbligatoria"), App.BL.Get_LabelText(this, "Chiamata_Termina_FirmaObbligatoria_message", ""), App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                return;
            }

            // The signer name is required whatever the signature setting, so a call with an image
            // but an empty Firmatario is refused.
            if (string.IsNullOrEmpty(chiamataDetail.Firmatario))
            {
                App.displayAlert(App.BL.Get_LabelText(this, "Chiamata_Termina_FirmatarioObbligatorio_title", "Attenzione."), App.BL.Get_LabelText(this, "Chiamata_Termina_FirmatarioObbligatorio_message", "Firmatario obbligatorio"), App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                return;
            }

            // Because the NFC check comes after the data checks, a call missing works or a
            // signature is refused before any popup opens.
            if (ConfermatoNFC == EnConfermaNFC.DaConfermare)
            {
                OpenConfermaNFC(new Action(Chiamata_Termina));
                return;
            }

            TerminaChiamata_Control("");
        }
            /// <summary>
            /// Chooses the warehouse for the unload. If the MagazziniChiamateInterventi module is
            /// enabled, the user's device parameter must name a warehouse found in
            /// Get_Magazzino(true, true): an empty value prompts the user to set it, and an unknown
            /// value shows a message; both stop the termination. Without the module, the call is
            /// terminated with an empty warehouse.
            /// </summary>
            public void TerminaChiamata_Control(string descrizione)
        {
            if (App.BL.GetModule_Enable(EnModulo.MagazziniChiamateInterventi))
            {
                string Magazzino_PerScaricoInterventoSelezionato = App.BL.Get_DeviceParameter(EnDeviceParameter.MagazzinoPerScarico, EnDeviceParameterFuncion.Utente);
                if (!string.IsNullOrEmpty(Magazzino_PerScaricoInterventoSelezionato))
                {
                    // The comparison is textual: the stored string must equal Code.ToString().
                    // Example: stored "3" matches a warehouse whose Code is 3, but " 3" does not.
                    var MagazzinoPerScarico = App.BL.Client.client_Products.Get_Magazzino(true, true).Where(M => M.Code.ToString() == Magazzino_PerScaricoInterventoSelezionato).FirstOrDefault();
                    if (MagazzinoPerScarico == null)
                    {
                        App.displayMessage(this, "Attenzione", "Magazzino non utilizzabile", "Cancel");
                        return;
                    }

                    TerminaChiamata(descrizione, Magazzino_PerScaricoInterventoSelezionato);
                }
                else
                {
                    // The call is not terminated here; after setting the warehouse the user must
                    // tap Termina again.
                    AlertMagazzinoDiScarico(); }
            }
            else
            { TerminaChiamata(descrizione,""); }
        }

        /// <summary>
        /// Sends the termination with the description and warehouse code. Success needs a valid
        /// reply with Anno not zero; then the reply is stored, the page is redrawn without
        /// fetching, and a notice is shown. Every other outcome reloads from the server.
        /// </summary>
        private void TerminaChiamata(string descrizione, string Magazzino_PerScaricoInterventoSelezionato)
        {
            var UpdateChiamata=App.BL.Client.client_Interventi.Chiamata_Termina(chiamataDetail, descrizione, Magazzino_PerScaricoInterventoSelezionato);
            bool IsValid;
            UpdateChiamata = ValidateOperation(UpdateChiamata, out IsValid);
            // A reply with Anno 0 counts as failure even when it passed validation, so the page
            // reloads the server state instead of showing that reply.
            if (IsValid == true && UpdateChiamata.Anno != 0)
            {
                chiamataDetail = UpdateChiamata;
                OnLoad(false);
                App.displayAlert(App.BL.Get_LabelText(this, "Chiamata_Termina_title", "Chiamata terminata"),App.BL.Get_LabelText(this, "Chiamata_Termina_message", ""), App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
            }
            else
                OnLoad(true);
           
        }

        /// <summary>
        /// Asks whether to open the user settings to fill in the unload warehouse. It is async
        /// void, so the caller returns before the answer, and confirming opens Page_Utente as a
        /// popup.
        /// </summary>
        private async void AlertMagazzinoDiScarico()
        {
            string Messaggio_Chiamata_Attenzione = App.BL.Get_LabelText(this, "Messaggio_Chiamata_Attenzione", "Attenzione");
            string Messaggio_ChiamataErroreMagazzinoScarico = App.BL.Get_LabelText(this, "Messaggio_ChiamataErroreMagazzinoScarico", "Inserire il codice magazzino di scarico da impostazione utente. ");
            // This label uses the GetLabelText overload with the page's string form as key, unlike
            // the Get_LabelText calls beside it.
            string Messaggio_Chiamata_ImpostazioneUtente = App.BL.GetLabelText("" + this, "Messaggio_Chiamata_ImpostazioneUtente", "Impostazioni utente");
            bool CriticalAlert = await App.displayConfirm(Messaggio_Chiamata_Attenzione, Messaggio_ChiamataErroreMagazzinoScarico, Messaggio_Chiamata_ImpostazioneUtente, "Cancel");
            if (CriticalAlert)
            {
                Page_Utente U = new Page_Utente();
                U.pageModalBase = RootPage.NavigateToPopup(U);
            }
        }

        /// <summary>
        /// The reply replaces chiamataDetail without ValidateOperation. If it is null,
        /// OnLoad(false) draws nothing and the old content stays on screen.
        /// </summary>
        private void Chiamata_StampaRapportino()
        {
            chiamataDetail = App.BL.Client.client_Interventi.Chiamata_StampaRapportino(chiamataDetail);
            OnLoad(false);
        }

        /// <summary>
        /// Resumes a suspended call after the NFC gate. A valid reply is stored and drawn.
        /// callbackEventoConcluso is invoked whenever it is set, even after a failed server call.
        /// </summary>
        private void Chiamata_Riprendi()
        {
            if (ConfermatoNFC == EnConfermaNFC.DaConfermare)
            {
                OpenConfermaNFC(new Action(Chiamata_Riprendi));
                return;
            }

            bool IsValid;
            var UpdateIntervento = App.BL.Client.client_Interventi.Chiamata_Riprendi(chiamataDetail);
            UpdateIntervento = ValidateOperation(UpdateIntervento, out IsValid);
            if (IsValid == true)
            {
                chiamataDetail = UpdateIntervento;
                OnLoad(false);
            }
            if (callbackEventoConcluso != null)
                callbackEventoConcluso();
        }

        /// <summary>
        /// Starts the call after the NFC gate. When no opening data is required, the server is
        /// called at once. Otherwise Page_Chiamata_Apertura opens, and the call starts only if that
        /// popup is closed with saved true.
        /// </summary>
        public void Chiamata_Inizia()
        {
            bool isValid;
            if (ConfermatoNFC == EnConfermaNFC.DaConfermare)
            {
                OpenConfermaNFC(new Action(Chiamata_Inizia));
                return;
            }

            // Opening data counts as not required only when the description setting is anything
            // but True and both the condition and motive settings are exactly False. Any other
            // value of those two sends the user through the opening popup.
            if (App.BL.ParametriMobile.ChiamataInserimentoDescrizioneApertura != EnMobileSetting.True
                && App.BL.ParametriMobile.ChiamataInserimentoCondizioneAllArrivo == EnMobileSetting.False
                && App.BL.ParametriMobile.ChiamataInserimentoMotivazione == EnMobileSetting.False)
            {
                var UpdateIntervento = App.BL.Client.client_Interventi.Chiamata_Inizia(chiamataDetail);
                UpdateIntervento = ValidateOperation(UpdateIntervento, out isValid);
                if (isValid == true)
                {
                    chiamataDetail = UpdateIntervento;
                    OnLoad(false);
                    App.displayAlert(App.BL.Get_LabelText(this, "Chiamata_Apertura_title", "Chiamata iniziata"), App.BL.Get_LabelText(this, "Chiamata_Apertura_message", ""), App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                }
            }
            else
            {
                // NavigateToPopup returns right away and the OnClose lambda runs later, so the
                // code after this block runs before the user has filled in the popup.
                RootPage.NavigateToPopup(new Page_Chiamata_Apertura(chiamataDetail, EnOperazioniDescrizioneApertura.IniziaChiamata), false)
                    .OnClose += (param, saved, callback) =>
                    {
                        if (saved)
                        {
                            var UpdateIntervento = App.BL.Client.client_Interventi.Chiamata_Inizia(chiamataDetail);
                            // Reuses the outer isValid variable; the lambda captures it and sets
                            // it when the popup closes.
                            UpdateIntervento = ValidateOperation(UpdateIntervento, out isValid);
                            if (isValid == true)
                            {
                                chiamataDetail = UpdateIntervento;
                                OnLoad(false);
                                App.displayAlert(App.BL.Get_LabelText(this, "Chiamata_Apertura_title", "Chiamata iniziata"), App.BL.Get_LabelText(this, "Chiamata_Apertura_message", ""), App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                            }
                        }
                    };
            }
            // Runs on both paths; on the popup path this happens before the call has actually
            // started.
            if (callbackEventoConcluso != null)
                callbackEventoConcluso();
            // Redraws from the current chiamataDetail; on the direct path this repeats the redraw
            // already done after a valid reply.
            OnLoad(false);
        }

        /// <summary>
        /// Classifies a server reply. A non-null reply with a validation list gives false and an
        /// alert built from the first entry's type and text. A null reply gives false silently.
        /// Anything else gives true. The reply is returned unchanged in every case, so callers may
        /// assign the result without losing data.
        /// </summary>
        public ChiamataDetail ValidateOperation(ChiamataDetail chiamat, out bool isValid)
        {
            if (chiamat != null && chiamat.validation != null)
            {
                isValid = false;
                // Indexes entry 0, so a non-null validation list is expected to hold at least one
                // entry.
                App.displayAlert(chiamat.validation[0].ValidateType.ToString(), chiamat.validation[0].Text, App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                return chiamat;
            }
            if (chiamat == null)
            {
                isValid = false;
                return chiamat;
            }
            isValid = true;
            return chiamat;
        }

        /// <summary>
        /// Suspends the call after the NFC gate. Page_Chiamata_Chiusura collects the reason, and
        /// only a saved close sends it to the server. The OnLoad at the end runs immediately,
        /// before the popup closes.
        /// </summary>
        public void Chiamata_Sospendi()
        {
            if (ConfermatoNFC == EnConfermaNFC.DaConfermare)
            {
                OpenConfermaNFC(new Action(Chiamata_Sospendi));
                return;
            }

            RootPage.NavigateToPopup(new Page_Chiamata_Chiusura(chiamataDetail, EnOperazioniDescrizioneChiusura.SospendiChiamata), false)
                .OnClose += (paramReturn, saved, callback) =>
                {
                    if (saved)
                    {
                        bool IsValid;
                        // The popup's return value becomes the suspension text; null becomes an
                        // empty string.
                        var UpdateIntervento = App.BL.Client.client_Interventi.Chiamata_Sospendi(chiamataDetail, paramReturn != null ? paramReturn.ToString() : "");
                        UpdateIntervento = ValidateOperation(UpdateIntervento, out IsValid);
                        if (IsValid == true)
                        {
                            chiamataDetail = UpdateIntervento;
                            App.displayAlert(App.BL.Get_LabelText(this, "Chiamata_Sospendi_title", "Chiamata sospesa"), App.BL.Get_LabelText(this, "Chiamata_Sospendi_message", ""), App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                            OnLoad(false);
                        }
                    }
                    // Unlike in Restituisci, this runs on every close of the popup, whether saved
                    // or cancelled.
                    if (callbackEventoConcluso != null)
                        callbackEventoConcluso();
                };
            OnLoad(false);
        }

        /// <summary>
        /// Accepting has no NFC gate and no validation; the reply replaces chiamataDetail directly
        /// and is drawn.
        /// </summary>
        public void Chiamata_Accetta()
        {
            chiamataDetail = App.BL.Client.client_Interventi.Chiamata_Accetta(chiamataDetail);
            OnLoad(false);
        }

        /// <summary>
        /// Returns the call without an NFC gate. The reason comes from Page_Chiamata_Chiusura, and
        /// on a saved close the reply is stored without ValidateOperation. callbackEventoConcluso
        /// fires only after a saved close.
        /// </summary>
        public void Chiamata_Restituisci()
        {
            RootPage.NavigateToPopup(new Page_Chiamata_Chiusura(chiamataDetail, EnOperazioniDescrizioneChiusura.RestituisciChiamata), false)
                .OnClose += (paramReturn, saved, callback) =>
                {
                    if (saved)
                    {
                        // A null reply leaves chiamataDetail null, so the following OnLoad(false)
                        // draws nothing.
                        chiamataDetail = App.BL.Client.client_Interventi.Chiamata_Restituisci(chiamataDetail, paramReturn != null ? paramReturn.ToString() : "");
                        OnLoad(false);
                        App.displayAlert(App.BL.Get_LabelText(this, "Chiamata_Restituisci_title", "Chiamata restituita"), App.BL.Get_LabelText(this, "Chiamata_Restituiscia_message", ""), App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                        if (callbackEventoConcluso != null)
                            callbackEventoConcluso();
                    }
                };
        }

        /// <summary>
        /// Catalogue of the nine bar buttons, one per operation. LoadControlMenu looks them up by
        /// Operazione. Each label is looked up under the operation's enum name.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>()
            {
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_menu_accetta.png",
                    Operazione=EnOperazioniChiamata.Accetta,
                    Text=App.BL.Get_LabelText(this, EnOperazioniChiamata.Accetta.ToString(), "Accetta")
                },

                new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_menu_restituisci.png",
                    Operazione=EnOperazioniChiamata.Restituisci,
                    Text=App.BL.Get_LabelText(this, EnOperazioniChiamata.Restituisci.ToString(), "Restituisci")
                },

                new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_menu_sospendi.png",
                    Operazione=EnOperazioniChiamata.Sospendi,
                    Text=App.BL.Get_LabelText(this, EnOperazioniChiamata.Sospendi.ToString(), "Sospendi")
                },

                new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_menu_inizia.png",
                    Operazione=EnOperazioniChiamata.Inizia,
                    Text=App.BL.Get_LabelText(this, EnOperazioniChiamata.Inizia.ToString(), "Inizia")
                },

                new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_menu_riprendi.png",
                    Operazione=EnOperazioniChiamata.Riprendi,
                    Text=App.BL.Get_LabelText(this, EnOperazioniChiamata.Riprendi.ToString(), "Riprendi")
                },

                new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_menu_termina.png",
                    Operazione=EnOperazioniChiamata.Termina,
                    Text=App.BL.Get_LabelText(this, EnOperazioniChiamata.Termina.ToString(), "Termina")
                },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_menu_termina_partecipazione.png",
                    Operazione=EnOperazioniChiamata.TerminaPartecipazione,
                    Text=App.BL.Get_LabelText(this, EnOperazioniChiamata.TerminaPartecipazione.ToString(), "Termina partecipazione")
                },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_menu_stamparapportino.png",
                    Operazione=EnOperazioniChiamata.StampaRapportino,
                    Text=App.BL.Get_LabelText(this, EnOperazioniChiamata.StampaRapportino.ToString(), "StampaRapportino")
                },

                new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_menu_accetta.png",
                    Operazione=EnOperazioniChiamata.Assegna,
                   Text=App.BL.Get_LabelText(this, EnOperazioniChiamata.Assegna.ToString(), "Assegna a")
                }
            };
        }

        /// <summary>
        /// Builds the tile menu from the current chiamataDetail. Each tile carries a module value,
        /// an operation and often a count in SubText. The LavoriEseguiti, LavoriSuggeriti, PostIt,
        /// Partecipanti and Impianto members are dereferenced, so they must be non-null. Every
        /// build makes two server calls for the materials count.
        /// </summary>
        public List<Chiamata_Menu.ChiamataMenuItem> GetMenuItems()
        {
            List<Chiamata_Menu.ChiamataMenuItem> myReturn = new List<Chiamata_Menu.ChiamataMenuItem>();            

            // The supervisor tile appears when the settings allow assigning calls, or when both
            // supervisor modules are enabled.
            if (App.BL.ParametriMobile.ConsentiAssegnazioneChiamate || (App.BL.GetModule_Enable(EnModulo.OpzioneInterventoSupervisoreMenu) && App.BL.GetModule_Enable(EnModulo.InterventoSupervisore)))
            {
                myReturn.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.InterventoSupervisore)
                {
                    FontColor=Color.Black,
                    BackgroundColor = Color.FromHex("#ff7611"),
                    IconImage = "ico_supervisore_elencotecnici.png",
                    Operazione = EnMenuChiamata.Supervisore_Assegna,
                    Text = App.BL.Get_LabelText(this, EnMenuChiamata.Supervisore_Assegna.ToString(), "Assegna a tecnico")
                });
            }

            myReturn.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.ChiamateApertura)
            {
                BackgroundColor = Color.FromHex("#14a5c2"),
                IconImage = "ico_chiamata_apertura.png",
                Operazione = EnMenuChiamata.Apertura,
                Text = App.BL.Get_LabelText(this, EnMenuChiamata.Apertura.ToString(), "Descrizione Apertura")
            });

            // SubText shows the count of the lists as loaded, so it changes only after a reload or
            // an operation reply.
            myReturn.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.ChiamateLavoriEseguiti)
            {
                BackgroundColor = Color.FromHex("#e03760"),
                IconImage = "ico_chiamata_lavori_eseguiti.png",
                SubText = chiamataDetail.LavoriEseguiti.Count().ToString(),
                Operazione = EnMenuChiamata.LavoriEseguiti,
                Text = App.BL.Get_LabelText(this, EnMenuChiamata.LavoriEseguiti.ToString(), "Lavori eseguiti")
            });

            myReturn.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.ChiamateLavoriSuggeriti)
            {
                BackgroundColor = Color.FromHex("#eea32c"),
                IconImage = "ico_chiamata_lavori_suggeriti.png",
                SubText = chiamataDetail.LavoriSuggeriti.Count().ToString(),
                Operazione = EnMenuChiamata.LavoriSuggeriti,
                Text = App.BL.Get_LabelText(this, EnMenuChiamata.LavoriSuggeriti.ToString(), "Lavori suggeriti")
            });


            myReturn.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.ChiamateAllegati)
            {
                BackgroundColor = Color.FromHex("#14917f"),
                IconImage = "ico_chiamata_allegati.png",
                SubText = chiamataDetail.AllegatiCount.ToString(),
                Operazione = EnMenuChiamata.Allegati,
                Text = App.BL.Get_LabelText(this, EnMenuChiamata.Allegati.ToString(), "Allegati")
            });

            myReturn.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.ChiamateTempi)
            {
                BackgroundColor = Color.FromHex("#6b503d"),
                IconImage = "ico_tempi.png",
                Text = App.BL.Get_LabelText(this, EnMenuChiamata.Tempi.ToString(), "Tempi"),
                Operazione = EnMenuChiamata.Tempi
            });

            myReturn.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.ChiamateImpiantiVicini)
            {
                BackgroundColor = Color.FromHex("#9431a8"),
                IconImage = "ico_chiamata_impianti_vicini.png",
                Operazione = EnMenuChiamata.ImpiantiVicini,
                Text = App.BL.Get_LabelText(this, EnMenuChiamata.ImpiantiVicini.ToString(), "Impianti più vicini")
            });

            // Sums the page's notes and the administrator notes, treating a null admin list as 0.
            // Example: 2 notes plus 1 admin note shows "3"; 2 notes and a null admin list shows
            // "2". PostIt itself is counted without a null check.
            myReturn.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.ChiamataPostIt)
            {
                BackgroundColor = Color.FromHex("#fff60d"),
                IconImage = "ico_chiamata_postit.png",
                FontColor=Color.Black,
                Text = App.BL.Get_LabelText(this, EnMenuChiamata.PostIt.ToString(), "Post-IT"),
                Operazione = EnMenuChiamata.PostIt,
                SubText = (chiamataDetail.PostIt.Count + (chiamataDetail.PostIt_Amministratore == null ? 0 : chiamataDetail.PostIt_Amministratore.Count)).ToString()
            });

            myReturn.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.ChiamateImpianto)
            {
                BackgroundColor = Color.FromHex("#e8ea2a"),
                IconImage = "ico_chiamata_impianto.png",
                Operazione = EnMenuChiamata.ImpiantoDettaglio,
                FontColor=Color.Black,
                Text = App.BL.Get_LabelText(this, EnMenuChiamata.ImpiantoDettaglio.ToString(), "Dettagli impianto")
            });

            // Shows the OK label only when FirmaEsistente accepts the stored signature; otherwise
            // the subtext is empty.
            myReturn.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Firma)
            {
                BackgroundColor = Color.FromHex("#ff5252"),
                IconImage = "ico_firma.png",
                Text = App.BL.Get_LabelText(this, EnMenuChiamata.Firma.ToString(), "Firma"),
                Operazione = EnMenuChiamata.Firma,
                SubText = App.BL.FirmaEsistente(chiamataDetail.Firma) ? App.BL.Get_LabelText(this, "SUB_" + EnMenuChiamata.Firma.ToString(), "OK") : ""
            });

            myReturn.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.Partecipanti)
            {
                BackgroundColor = Color.FromHex("#0710d5"),
                IconImage = "ico_chiamata_partecipanti.png",
                Text = App.BL.Get_LabelText(this, EnMenuChiamata.Partecipanti.ToString(), "Partecipanti"),
                Operazione = EnMenuChiamata.Partecipanti,
                SubText = chiamataDetail.Partecipanti.Count().ToString()
            });

            // Two separate server counts are added for the materials tile. Example: 4 from the
            // first call and 3 from the second shows "7". The first call takes the company from
            // the list item, the second from chiamataDetail.
            int TotaleRighe = App.BL.Client.client_Products.Get_Intervento_TotaleArticoliLetti(chiamata.CompanyCode, chiamataDetail.Progressivo,
                        chiamataDetail.Anno, null, null, chiamataDetail.Impianto.Codice, "");
            int TotaleRigheSalvate = App.BL.Client.client_Interventi.Get_TotaleArticoliSalvati(chiamataDetail.CompanyCode, chiamataDetail.Anno, chiamataDetail.Progressivo, "", "", null, "");
            int MenuSubTotaleArticoli = TotaleRighe + TotaleRigheSalvate;

            myReturn.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.MagazziniChiamateInterventi)
            {
                BackgroundColor = Color.FromHex("#eea32c"),
                IconImage = "ico_MaterialiUtilizzati.png",
                SubText = MenuSubTotaleArticoli.ToString(),
                Operazione = EnMenuChiamata.MaterialiUtilizzati,
                Text = App.BL.Get_LabelText(this, EnMenuChiamata.MaterialiUtilizzati.ToString(), "Materiali Utilizzati")
            });

            // The status word follows Impianto.ImpiantoFermo: true shows the stopped label, false
            // shows the active label.
            myReturn.Add(new Chiamata_Menu.ChiamataMenuItem(EnModulo.FermoImpianto)
            {
                BackgroundColor = Color.FromHex("#19b28f"),
                IconImage = "Ico_FermoImpianto.png",
                SubText = chiamataDetail.Impianto.ImpiantoFermo == true ? App.BL.GetLabelText(this.ToString(), "SubTextImpiantoFermo_Fermo", "Fermo") : App.BL.GetLabelText(this.ToString(), "SubTextImpiantoFermo_Attivo", "Attivo"),
                Operazione = EnMenuChiamata.FermoImpianto,
                Text = App.BL.Get_LabelText(this, EnMenuChiamata.FermoImpianto.ToString(), "Fermo Impianto")
            });

            return myReturn;
        }

        /// <summary>
        /// The parameterless form used through the page interfaces always fetches from the server.
        /// </summary>
        public void OnLoad()
        {
            OnLoad(true);
        }

        /// <summary>
        /// Re-reads the NFC state from the business layer, replacing any outcome recorded by the
        /// popup handlers.
        /// </summary>
        void ResetNFC()
        {
            ConfermatoNFC = App.BL.ConfirmNFC();
        }

        /// <summary>
        /// Redraws the page and, with reload true, first fetches the call again. When the call
        /// opens externally, it only closes the wrapper. After the fetch it refreshes the NFC
        /// state. If chiamataDetail is non-null, it rebuilds the rows, the tiles and the action
        /// bar; if null, the previous content stays.
        /// </summary>
        public void OnLoad(bool reload)
        {
            if(ApriInterventoConElevamobile)
            {
                if (pageModalBase != null)
                    pageModalBase.Close();
                
                return;
            }
            //load chiamata dettaglio
            if (reload)
            {
                try
                {
                    // The call is identified by the logged-in user's code and the list item's
                    // company, year and number.
                    chiamataDetail = App.BL.Client.client_Interventi.Get_ChiamataDetail(App.BL.UtenteLoggato.CodeUser, chiamata.CompanyCode, chiamata.Chiamata_Anno, chiamata.Chiamata_Numero);
                }
                catch
                {
                    bool IsValid;
                    // On an exception chiamataDetail keeps its previous value. ValidateOperation
                    // only raises an alert if that old value carries validation messages, and its
                    // result is discarded.
                    ValidateOperation(chiamataDetail, out IsValid);
                }
            }
            // Runs on every load, even when nothing is drawn, so each redraw also resets the NFC
            // outcome.
            ResetNFC();
            if (chiamataDetail != null)
            {
                if (pageModalBase != null)
                {
                    this.pageModalBase.subTitlePage = chiamataDetail.Impianto.IndirizzoCompleto;
                }
                StackLayout contentStackLayout = new StackLayout()
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                if (pageModalBase != null)
                {
                    this.pageModalBase.subTitlePage = chiamataDetail.Impianto.IndirizzoCompleto;                    
                }

                /*CODICE IMPIANTO cliccabile*/

                var LabelValueCodiceImpianto = new LabelValue_Detail("Codice impianto:", chiamataDetail.Impianto.CodiceDescrittivo, "lblImpianto_Codice", this,
                    App.BL.GetModule_Enable(EnModulo.AppriApriMappaPosizioneImpianto));

                // The last constructor argument passes whether the map module is enabled. The
                // Tapped handler below opens the plant change popup, not a map.
                contentStackLayout.Children.Add(LabelValueCodiceImpianto);
                LabelValueCodiceImpianto.Tapped += CodiceImpianto_Tapped;

                // This row appears only for plants flagged with PresenzaDisabile.
                if (chiamataDetail.Impianto.PresenzaDisabile)
                {
                    contentStackLayout.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText(this.ToString(), "LblPresenzaDisabile", "*** PRESENZA DISABILE ***"), 26, 14, FontAttributes.Bold));
                }

                contentStackLayout.Children.Add(new LabelValue_Detail("Stato generale chiamata:", chiamataDetail.StatoChiamata_description, "lblChiamata_Stato", this));
                
                // The resource state row is hidden while that state is nothing, which is also when
                // the Firma tile falls back to the call state.
                if (chiamataDetail.StatoChiamataRisorsa != EnStatoChiamataRisorsa.nothing)
                    contentStackLayout.Children.Add(new LabelValue_Detail("Stato chiamata per 'RISORSA':", chiamataDetail.StatoChiamataRisorsa_description, "lblChiamata_Stato_Risorsa", this));

                contentStackLayout.Children.Add(new LabelValue_Detail("Motivazione:", chiamataDetail.DescrizioneAperturaCompleta, "lblChiamata_Motivazione", this));

                contentStackLayout.Children.Add(new LabelValue_Detail("Richiedente:", chiamataDetail.Richiedente_Nome, "lblChiamata_Richiedente_Nome", this));

                // The phone number is both the displayed value and the link payload passed to
                // onClick.
                LabelValue_Detail_link LabelValueRichiedente = new LabelValue_Detail_link("Telefono richiedente:", chiamataDetail.Richiedente_Telefono, "lblChiamata_Richiedente_Telefono", this, chiamataDetail.Richiedente_Telefono);
                LabelValueRichiedente.onClick += LblChiamata_Richiedente_Telefono_onClick;
                contentStackLayout.Children.Add(LabelValueRichiedente);
                if (!string.IsNullOrEmpty(chiamataDetail.Richiedente_Note))
                    contentStackLayout.Children.Add(new LabelValue_Detail("Note richiedente:", chiamataDetail.Richiedente_Note, "lblChiamata_Richiedente_Note", this));
                contentStackLayout.Children.Add(new LabelValue_Detail("Data apertura:", chiamataDetail.DataApertura_Description, "lblChiamata_DataApertura", this));
                if (!string.IsNullOrEmpty(chiamataDetail.DescrizioneChiusura))
                    contentStackLayout.Children.Add(new LabelValue_Detail("Descrizione chiusura:", chiamataDetail.DescrizioneChiusura, "lblChiamata_DescrizioneChiusura", this));
                // Rows taken from chiamata come from the list item and are not refreshed by
                // reloads, unlike the rows read from chiamataDetail.
                contentStackLayout.Children.Add(new LabelValue_Detail("Cliente:", chiamata.Cliente_NomeCompleto, "lblCliente_NomeCompleto", this));
                contentStackLayout.Children.Add(new LabelValue_Detail("Tipo contratto:", chiamataDetail.Impianto.TipoContratto, "lblImpianto_TipoContratto", this));
                contentStackLayout.Children.Add(new LabelValue_Detail("Matr.:", chiamataDetail.Impianto.Matricola, "lblImpianto_Matricola", this));
                contentStackLayout.Children.Add(new LabelValue_Detail("Cod. fabbr.:", chiamataDetail.Impianto.CodFabbr, "lblImpianto_CodFabbr", this));
                contentStackLayout.Children.Add(new LabelValue_Detail("Giorni tra visite:", chiamata.Chiamata_GiorniTraVisite, "lblChiamata_GiorniTraVisite", this));

                if (!string.IsNullOrEmpty(chiamataDetail.NotePerChiamatista))
                    contentStackLayout.Children.Add(new LabelValue_Detail("Note per chiamatista:", chiamataDetail.NotePerChiamatista, "lblChiamata_NoteChiamatista", this));
                 // Without a Risorsa, the row shows the fallback label under a different key, so
                 // each case has its own text.
                 if (chiamataDetail.Risorsa != null)
                    contentStackLayout.Children.Add(new LabelValue_Detail("Risorsa assegnata:", chiamataDetail.Risorsa.Descrizione, "lblChiamata_RisorsaAssegnata", this));
                else
                    contentStackLayout.Children.Add(new LabelValue_Detail("Risorsa assegnata:", App.BL.Get_LabelText(this, "lblChiamata_RisorsaAssegnata_NO_DATA", "Nessuna"), "lblChiamata_RisorsaAssegnata_NO", this));
                contentStackLayout.Children.Add(new LabelValue_Detail("Prossima visita di manutenzione programmata:", chiamataDetail.DataProxVisitaManutenzione_Description, "lblChiamata_DataProxVisitaManutenzione_Description", this));
                contentStackLayout.Children.Add(new LabelValue_Detail("Risorsa per manutenzione:", chiamata.Chiamata_RisorsaPerManutenzione, "lblChiamata_RisorsaPerManutenzione", this));
                contentStackLayout.Children.Add(new LabelValue_Detail("Data massima prossima visita semestrale:", chiamata.Chiamata_DataProxVisitaSemestrale, "lblChiamata_DataProxVisitaSemestrale", this));
                contentStackLayout.Children.Add(new LabelValue_Detail("Ultima visita manutenzione:", chiamata.Chiamata_DataUltimaVisitaManutenzione, "lblChiamata_DataUltimaVisitaManutenzione", this));
                string ImpiantoFermo = "";
                string ImpiantoFermoico = "";
                // Text and icon are chosen together: the stopped label with the negative icon, or
                // the active label with the positive icon.
                if (chiamataDetail.Impianto.ImpiantoFermo == true)
                    {
                    ImpiantoFermo = App.BL.GetLabelText(this.ToString(), "LblFermoImpianto", "Fermo");
                    ImpiantoFermoico = "Ico_esito_Negativo.png";
                }
                else
                {
                    ImpiantoFermo = App.BL.GetLabelText(this.ToString(), "LblImpiantoAttivo", "Attivo");
                    ImpiantoFermoico = "Ico_esito_Positivo.png";
                }
                contentStackLayout.Children.Add(new LabelValue_Detail("Stato impianto:", ImpiantoFermo, "lblStatoImpianto", this, ImpiantoFermoico));

                // One row per note, the page's own notes first and then the administrator's; each
                // list is skipped when null.
                if (chiamataDetail.PostIt != null)
                {
                    foreach (PostIt_Detail A in chiamataDetail.PostIt)
                    {
                        LabelValue_Detail PostIt = new LabelValue_Detail("PostIt:", A.FullText, "lblChiamata_PostIt", this);
                        contentStackLayout.Children.Add(PostIt);
                    }
                }
                if (chiamataDetail.PostIt_Amministratore!=null)
                {
                    foreach (PostIt_Detail A in chiamataDetail.PostIt_Amministratore)
                    {
                        LabelValue_Detail PostIt = new LabelValue_Detail("PostIt amministratore:", A.FullText, "lblChiamata_PostIt_amministratore", this);
                        contentStackLayout.Children.Add(PostIt);
                    }
                }

                // Old rows are removed from the previous stack; the scroll content is then
                // replaced below in either case.
                if (scrollContent.Content is StackLayout)
                {
                    try
                    {
                        ((StackLayout)scrollContent.Content).Children.Clear();
                    }
                    catch
                    {
                        scrollContent.Content = new StackLayout()
                        {
                            BackgroundColor = Color.Transparent,
                            Orientation = StackOrientation.Vertical,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Padding = new Thickness(5, 0, 5, 0),
                        };
                    }
                }
                // The menu is rebuilt on every load, and Menu_Tapped is attached to the new
                // instance each time.
                var menuItems = GetMenuItems();
                menu = new Chiamata_Menu(menuItems);
                menu.Tapped += Menu_Tapped;
                // Detail rows come first and the tiles below them, in a single stack that replaces
                // the placeholder from OnInit.
                scrollContent.Content = new StackLayout()
                {
                    BackgroundColor = Control.AppStyle.PageBG_color,
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(5, 0, 5, 0),
                    Children =
                    {
                        contentStackLayout,
                        menu
                    }
                };

                // Runs last because it reads the state just drawn and replaces the bar's children.
                LoadControlMenu();

            }
        }

        /// <summary>
        /// Opens the plant change popup for the current call; its closing reloads everything so the
        /// new plant's data is shown.
        /// </summary>
        private void CodiceImpianto_Tapped()
        {
            Page_Cambio_Impianto page = new Page_Cambio_Impianto(chiamataDetail, null);
            pageModalBase_cambioImpianto = MasterDetail.RootPage.NavigateToPopup(page);
            // Removing before adding keeps the handler from being attached twice to the same
            // wrapper.
            pageModalBase_cambioImpianto.OnClose -= PageModalBase_cambioImpianto_OnClose;
            pageModalBase_cambioImpianto.OnClose += PageModalBase_cambioImpianto_OnClose;
        }

        private void PageModalBase_cambioImpianto_OnClose(object param, bool saved, Action callback)
        {
            OnLoad(true);
        }

        /// <summary>
        /// Passes the link's source text, the requester's phone number, to the system dialer.
        /// </summary>
        private void LblChiamata_Richiedente_Telefono_onClick(object source)
        {
            App.BL.SystemUtility.OpenPhoneDialer(source.ToString());
        }

        /// <summary>
        /// Opens the call in the external web app only when the module value is the string "1". The
        /// query string carries the company, the credentials and the call's year and number, and
        /// the result opens in the system browser.
        /// </summary>
        public void ApriConElevamobile()
        {
            if (App.BL.GetModule_Value(EnModulo.EnStatoNavigazionePerApriZenteniaApp) == "1")
            {
                string URL = "http://203.0.113.23/Interventi/";
                string CompanyCodeByintervento = "";
                if (App.BL.UtenteLoggato.ListCompany != null)
                    CompanyCodeByintervento = App.BL.UtenteLoggato.ListCompany.Where(M => M.Codice == chiamata.CompanyCode).FirstOrDefault().Nome.Trim();
                else
                    CompanyCodeByintervento = App.BL.UtenteLoggato.CompanyCode;
                // The company is upper-cased, spaces in the username become %20, and the password
                // goes through Uri.EscapeDataString. Example: username "ab cd" becomes "ab%20cd".
                URL +=  $"autoLogin.aspx?DITTA={CompanyCodeByintervento.ToUpper()}" + "&USERNAME=" + App.BL.UtenteLoggato.Username.Trim().Replace(" ", "%20")
                                     + "&PASSWORD=" + Uri.EscapeDataString(App.BL.UtenteLoggato.Password.Trim()) + "&CA=" + chiamata.Chiamata_Anno + "&CN=" + chiamata.Chiamata_Numero;
                App.BL.SystemUtility.OpenExternalBrowser(URL);
            }
        }

        /// <summary>
        /// Dispatches a tile tap. Most tiles open a popup, store its wrapper in pageModalBase and
        /// subscribe PageModalBase_OnClose so closing reloads the call. ImpiantoDettaglio and Tempi
        /// open without that subscription, and an unhandled operation shows a not-allowed alert.
        /// </summary>
        private void Menu_Tapped(object sender, Chiamata_MenuEventArgs e)
        {
            EnMenuChiamata enMenuChiamataOperaz = (EnMenuChiamata)e.Chiamata.Operazione;
            switch (enMenuChiamataOperaz)
            {
                case EnMenuChiamata.Partecipanti:
                    // Participants can be managed only past acceptance; Apertura, Assegnata,
                    // Restituita and nothing are refused with an alert.
                    if (chiamataDetail.StatoChiamata != EnStatoChiamata.Apertura && chiamataDetail.StatoChiamata != EnStatoChiamata.Assegnata && chiamataDetail.StatoChiamata != EnStatoChiamata.Restituita && chiamataDetail.StatoChiamata != EnStatoChiamata.nothing)
                    {
                        var Page_Partecipanti = new Page_Partecipanti(chiamataDetail, null, null);
                        pageModalBase = RootPage.NavigateToPopup(Page_Partecipanti);
                        pageModalBase.OnClose -= PageModalBase_OnClose;
                        pageModalBase.OnClose += PageModalBase_OnClose;
                    }
                    else
                        App.displayAlert(App.BL.Get_LabelText(this, "Chiamata_Partecipanti_title", "Attenzione"), App.BL.Get_LabelText(this, "Chiamata_Partecipanti_message", "Per gestire i partecipanti è necessario prima accettare la chiamata"), App.BL.Get_LabelText(this, "OK", "OK"));
                    break;
                case EnMenuChiamata.LavoriEseguiti:
                    var Page_Lavori_eseguiti = new Page_Intervento_Lavori(BL.Model.EnTipo_InterventiLavori.LavoriEseguiti_Chiamate, chiamataDetail);
                    pageModalBase = RootPage.NavigateToPopup(Page_Lavori_eseguiti);
                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;
                    break;
                case EnMenuChiamata.LavoriSuggeriti:

                    var Page_Lavori_Suggeriti = new Page_Intervento_Lavori(BL.Model.EnTipo_InterventiLavori.LavoriSuggeriti_Chiamate, chiamataDetail);
                    pageModalBase = RootPage.NavigateToPopup(Page_Lavori_Suggeriti);
                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;
                        break;
                case EnMenuChiamata.Apertura:
                    Page_Chiamata_Apertura chiamata_Apertura_Pagina = new Page_Chiamata_Apertura(chiamataDetail, EnOperazioniDescrizioneApertura.SalvaAperturaChiamata);
                    pageModalBase = RootPage.NavigateToPopup(chiamata_Apertura_Pagina);
                    // Apertura and Chiusura also subscribe changeData, so those popups can ask for
                    // a redraw with or without a fetch before they close.
                    pageModalBase.changeData -= Page_Chiamata_Dettaglio_changeData;
                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.changeData += Page_Chiamata_Dettaglio_changeData;
                    pageModalBase.OnClose += PageModalBase_OnClose;
                    break;
                case EnMenuChiamata.Chiusura:
                    Page_Chiamata_Chiusura chiamata_Chiusura_Pagina = new Page_Chiamata_Chiusura(chiamataDetail, EnOperazioniDescrizioneChiusura.SalvaTerminaChiamata);
                    pageModalBase = RootPage.NavigateToPopup(chiamata_Chiusura_Pagina);
                    pageModalBase.changeData -= Page_Chiamata_Dettaglio_changeData;
                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.changeData += Page_Chiamata_Dettaglio_changeData;
                    pageModalBase.OnClose += PageModalBase_OnClose;
                    break;
                case EnMenuChiamata.ImpiantoDettaglio:
                    // Opens the plant detail with no reload on close, so changes made there appear
                    // only after another reload.
                    RootPage.NavigateToPopup(new Page_Impianto_Dettaglio(chiamataDetail.Impianto.Codice, chiamataDetail.Impianto.Indirizzo, chiamataDetail.CompanyCode, false));
                    break;
                case EnMenuChiamata.Tempi:
                    RootPage.NavigateToPopup(new Page_Tempi_Elenco_Attività(chiamataDetail, null), false);
                    break;
                case EnMenuChiamata.Firma:
                    // Signature data goes to the system signature capture, which calls
                    // InsertSignature with the result.
                    BL.Model.Firma FirmaDetail = new BL.Model.Firma()
                    {
                        FirmaImage = chiamataDetail.Firma,
                        Firmatario = chiamataDetail.Firmatario,
                        ModifyEnable = chiamataDetail.StatoChiamataRisorsa == EnStatoChiamataRisorsa.Avviata || ((chiamataDetail.StatoChiamataRisorsa == EnStatoChiamataRisorsa.nothing && chiamataDetail.StatoChiamata == EnStatoChiamata.Avviata))
                    };
                    FirmaDetail= App.BL.SystemUtility.TakeSignature(InsertSignature, FirmaDetail);
                    break;

                case EnMenuChiamata.Allegati:
                    Page_Allegati Page_Allegati_Chiamata = new Page_Allegati(chiamataDetail, null);
                    pageModalBase = RootPage.NavigateToPopup(Page_Allegati_Chiamata);
                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;
                            break;

                case EnMenuChiamata.PostIt:
                    Page_PostIt_Elenco Page_PostIt_Elenco_Pagina = new Page_PostIt_Elenco(EnTipo_PostIt.Impianti, chiamataDetail);
                            pageModalBase = RootPage.NavigateToPopup(Page_PostIt_Elenco_Pagina);
                            pageModalBase.OnClose -= PageModalBase_OnClose;
                            pageModalBase.OnClose += PageModalBase_OnClose; 
                    break;
                case EnMenuChiamata.MaterialiUtilizzati:
                    Page_Intervento_Materiali_Elenco Page_Intervento_Materiali_Elenco_Pagina = new Page_Intervento_Materiali_Elenco(chiamataDetail, null, null);
                    pageModalBase = RootPage.NavigateToPopup(Page_Intervento_Materiali_Elenco_Pagina);
                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;
                    break;
                case EnMenuChiamata.Supervisore_Assegna:
                    // Reassignment is refused once the call is Sospesa, Avviata or Terminata; any
                    // other state opens the technician list.
                    if (chiamataDetail.StatoChiamata != EnStatoChiamata.Sospesa && chiamataDetail.StatoChiamata != EnStatoChiamata.Avviata && chiamataDetail.StatoChiamata != EnStatoChiamata.Terminata)
                    { 
                    Page_Supervisione_Tecnici Page_Supervisione_Tecnici_Elenco_Pagina = new Page_Supervisione_Tecnici(chiamataDetail, null, null);
                    pageModalBase = RootPage.NavigateToPopup(Page_Supervisione_Tecnici_Elenco_Pagina);
                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;
                    }
                    else
                    {
                        App.displayAlert(App.BL.Get_LabelText(this, "Chiamata_Supervisore_Assegna_title", "Attenzione"), App.BL.Get_LabelText(this, "Chiamata_Supervisore_Assegna_message", "Non è possibile assegnare la chiamata già iniziata"), App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                    }
                    break;
                case EnMenuChiamata.ImpiantiVicini:
                    Page_Impianti_Vicini Page_Impianti_Vicini_Pagina = new Page_Impianti_Vicini(chiamataDetail.Impianto, EnOperazioniImpiantiVicini.DaPosizioneImpianto);
                    pageModalBase = RootPage.NavigateToPopup(Page_Impianti_Vicini_Pagina);
                    pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;
                    break;
                case EnMenuChiamata.FermoImpianto:
                    // The plant receives the call's company code before the popup opens, so
                    // Page_Ferma_Impianto gets it through the plant.
                    chiamataDetail.Impianto.CompanyCode = chiamataDetail.CompanyCode;
                    Page_Ferma_Impianto Pagina_Ferma_Impianto = new Page_Ferma_Impianto(chiamataDetail);
                    // This wrapper is kept in a local and not in pageModalBase, but its closing
                    // still reloads the call.
                    ModalPage Pagina_FermoImpiantoPopUp = RootPage.NavigateToPopup(Pagina_Ferma_Impianto, false);
                    Pagina_FermoImpiantoPopUp.OnClose -= PageModalBase_OnClose;
                    Pagina_FermoImpiantoPopUp.OnClose += PageModalBase_OnClose;
                    break;
                default:
                    App.displayAlert(App.BL.Get_LabelText(this, "NonAbilitato_title", "Operazione non consentita"), App.BL.Get_LabelText(this, "NonAbilitato_message", "Operazione non consentita"), App.BL.Get_LabelText(this, "NonAbilitato_close", "chiudi"));
                    break;
            }
        }

        /// <summary>
        /// Shared by the child popups opened from the tiles; any close, saved or not, fetches the
        /// call again so counts and states are current.
        /// </summary>
        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            OnLoad(true);
        }
        /// <summary>
        /// Posts the signer name and image for the call's company, year and progressive, shows
        /// loading and reloads; it differs from InsertSignature only in the StartLoading call.
        /// </summary>
        private void SaveSignature(object data)
        {
            var model = (BL.Model.Firma)data;
            RootPage.StartLoading();
            App.BL.Client.client_Interventi.Chiamata_Firma_Aggiungi(chiamataDetail.CompanyCode, chiamataDetail.Anno, chiamataDetail.Progressivo, model.Firmatario, model.FirmaImage);
            this.OnLoad(true);
        }

        /// <summary>
        /// Callback from TakeSignature. The data is cast to BL.Model.Firma, the loading page starts
        /// with CloseLoadingPage, and the signature is posted. The reload then lets the Firma tile
        /// and the Termina check see the new signature.
        /// </summary>
        private void InsertSignature(object data)
        {
            var model = (BL.Model.Firma)data;
            RootPage.StartLoading(RootPage.CloseLoadingPage);
            App.BL.Client.client_Interventi.Chiamata_Firma_Aggiungi(chiamataDetail.CompanyCode, chiamataDetail.Anno, chiamataDetail.Progressivo, model.Firmatario, model.FirmaImage);
            this.OnLoad(true);
        }

       
    }
}
