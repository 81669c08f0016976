/*
 * Shows one inspection visit for a single plant and lets the user move it through its states and
 * open its sub-screens. OnInit puts a loading placeholder on the page, and OnLoad then fetches the
 * visit detail from the server and rebuilds the page. The rebuilt page has header rows, a framed
 * block for outcome, body and engineer, a coloured tile menu, and a control bar whose buttons
 * depend on the visit state. visitaDetail is the shared state. The state-change calls replace it
 * with the server's reply, and most popups trigger a full reload when they close. A separate NFC
 * confirmation flow stores a callback and records which of three outcomes the NFC page reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ZenteniaMobile.Model;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_VisitaIspettiva_Dettaglio : ContentPage, IPageModal, IPage
    {
        /// <summary>
        /// Tile menu built by the latest OnLoad; each load replaces it with a new instance.
        /// </summary>
        public Chiamata_Menu menu { get; set; }
        /// <summary>
        /// Current visit record. It is null until the first successful load, and the state-change,
        /// signature and popup-close paths replace it.
        /// </summary>
        public VisitaIspettivaDetail visitaDetail { get; set; }
        /// <summary>
        /// List entry this page was opened from; it supplies the key fields (company, plant code,
        /// visit date, type) that OnLoad uses to fetch visitaDetail.
        /// </summary>
        public Lista_VisitaIspettive_Item Visita { get; set; }
        /// <summary>
        /// Modal wrapper hosting this page, and later the wrapper of whichever popup was opened
        /// last, so it is reassigned each time a popup opens.
        /// </summary>
        public ModalPage pageModalBase { get; set; }

        /// <summary>
        /// Wrapper of the NFC confirmation popup, held apart from pageModalBase so opening it does
        /// not overwrite that reference.
        /// </summary>
        public ModalPage pageConfirmNFC { get; set; }
        /// <summary>
        /// Result of the last NFC confirmation; ResetNFC overwrites it after each outcome and on
        /// every load.
        /// </summary>
        public EnConfermaNFC ConfermatoNFC = EnConfermaNFC.nothing;

        /// <summary>
        /// Action stored by OpenConfermaNFC and run when the NFC page reports a confirmation or a
        /// skip.
        /// </summary>
        private System.Action callbackConfermatoNFC;

        public Page_VisitaIspettiva_Dettaglio(Lista_VisitaIspettive_Item visita)
        {
          // The passed item is only stored here; no data is fetched until OnLoad.
          InitializeComponent();
          try
          {
            Visita = visita;
          }
          catch (Exception)
          {
          }
        }

        public void OnInit()
        {
            // pageModalBase must already be assigned when OnInit runs, because its subtitle is set
            // from the plant description two lines below.
            Style = AppStyle.PageStyle;

            Title                           = App.BL.Get_LabelText(this, "Title", "Visita ispettiva");
            pageModalBase.subTitlePage      = Visita.Impianto_Descrizione;

            scrollContent.BackgroundColor   = AppStyle.PageBG_color;
            // Until OnLoad runs, the scroll area holds only the loading indicator wrapped in a
            // stack layout.
            scrollContent.Content           = new StackLayout() { BackgroundColor = Color.Transparent, Orientation = StackOrientation.Vertical, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(5, 0, 5, 0), Children = { RootPage.InitLoading() } };
        }

        /// <summary>
        /// The buttons depend on the visit state. NonDefinito (not started yet) gives Inizia,
        /// InEsecuzione gives Sospendi and Termina, Sospesa gives Riprendi, and Chiusa or any other
        /// state gives an empty bar.
        /// </summary>
        public void LoadControlMenu()
        {
            // The full set of four buttons is built each time, and the switch below picks from it
            // by operation.
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> controlItems = GetControlMenuItems();
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> visitaControlMenuItemList = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();
            switch (visitaDetail.StatoVisita)
            {
                case EnStatoVisitaIspettiva.NonDefinito:
                    // FirstOrDefault picks the single matching button; GetControlMenuItems has
                    // exactly one item per operation listed in the switch.
                    visitaControlMenuItemList.Add(controlItems.Where(M => (EnOperazioniVisita)M.Operazione == EnOperazioniVisita.Inizia).FirstOrDefault());
                    break;
                case EnStatoVisitaIspettiva.InEsecuzione   :
                    visitaControlMenuItemList.Add(controlItems.Where(M => (EnOperazioniVisita)M.Operazione == EnOperazioniVisita.Sospendi).FirstOrDefault());
                    visitaControlMenuItemList.Add(controlItems.Where(M => (EnOperazioniVisita)M.Operazione == EnOperazioniVisita.Termina).FirstOrDefault());
                    break;
                case EnStatoVisitaIspettiva.Sospesa  :
                    visitaControlMenuItemList.Add(controlItems.Where(M => (EnOperazioniVisita)M.Operazione == EnOperazioniVisita.Riprendi).FirstOrDefault());
                    break;
                case EnStatoVisitaIspettiva.Chiusa:
                    break;
            }

            // A new control menu is created on every call, so the old one is dropped by clearing
            // ControlBar below.
            Chiamata_ControlMenu _ControlMenu = new Chiamata_ControlMenu(visitaControlMenuItemList);
            _ControlMenu.Tapped -= _ControlMenu_Tapped_;
            _ControlMenu.Tapped += _ControlMenu_Tapped_;

            // Clearing before adding keeps exactly one control menu in the bar across repeated
            // loads.
            ControlBar.Children.Clear();
            ControlBar.Children.Add(_ControlMenu);
        }

        private void _ControlMenu_Tapped_(object sender, Chiamata_ControlMenuEventArgs e)
        {
            // The item stores its operation untyped, so it is cast back to the visit operation
            // enum before the switch.
            RenbeRex.GaltaZa.Model.EnOperazioniVisita operation = (RenbeRex.GaltaZa.Model.EnOperazioniVisita)e.Item.Operazione;
            switch(operation)
            {
                case EnOperazioniVisita.Inizia:
                // Starting the visit returns the updated record. OnLoad(false) then redraws from
                // it without a second fetch, unless the reply was null, in which case OnLoad
                // fetches again.
                visitaDetail = App.BL.Client.client_Interventi.Set_VisitaIspettiva_Inizia(visitaDetail.CompanyCode ,visitaDetail.Impianto.Codice, visitaDetail.DataVisita,visitaDetail.TipoVisita);
                OnLoad(false);
                break;
                case EnOperazioniVisita.Sospendi:
                // Suspension needs more input, so it opens a popup instead of calling the server
                // here; the page refreshes when that popup closes.
                Page_Visita_Sospensione page = new Page_Visita_Sospensione(this.visitaDetail);
            pageModalBase = RootPage.NavigateToPopup(page);
            // Removing the handler before adding it keeps it attached only once if the same
            // wrapper object comes back.
            pageModalBase.OnClose -= PageModalBase_OnClose;
            pageModalBase.OnClose += PageModalBase_OnClose;
                break;
                case EnOperazioniVisita.Riprendi:
                // Same pattern as Inizia: replace the record with the server reply and redraw
                // without refetching.
                visitaDetail = App.BL.Client.client_Interventi.Set_VisitaIspettiva_Riprendi(visitaDetail.CompanyCode ,visitaDetail.Impianto.Codice, visitaDetail.DataVisita,visitaDetail.TipoVisita);
                OnLoad(false);
                break;
                case EnOperazioniVisita.Termina:
                // Ending the visit follows the same replace-then-redraw pattern; the redrawn bar
                // then shows only the buttons for the new state.
                visitaDetail = App.BL.Client.client_Interventi.Set_VisitaIspettiva_Termina(visitaDetail.CompanyCode ,visitaDetail.Impianto.Codice, visitaDetail.DataVisita,visitaDetail.TipoVisita);
                OnLoad(false);
                break;
                // No button in GetControlMenuItems carries this operation, so a tap for it does
                // nothing here.
                case EnOperazioniVisita.TerminaPartecipazione:
                break;
            }
        }

        private void OpenConfermaNFC(Action callback)
        {
               // The callback is kept in a field because it runs later, from the NFC page's
               // confirm or skip event rather than from this method.
               callbackConfermatoNFC = callback;
               BL.Pages.Elevamobile.Page_NFC_Conferma page = new BL.Pages.Elevamobile.Page_NFC_Conferma(visitaDetail.Impianto.Codice, visitaDetail.Impianto.IndirizzoCompleto, this.companyCode);
               // The NFC page is also registered on App, so code outside this page can reach the
               // active confirmation page.
               App.Page_Confirm_NFC = page;

               pageConfirmNFC = RootPage.NavigateToPopup(page);
               // The popup closing by itself triggers no action; outcomes arrive only through the
               // three events subscribed next.
               pageConfirmNFC.OnClose += PageConfirmNFC_OnClose;
               page.ConfermatoNFC += NFC_Page_ConfermatoNFC;
               page.NonConfermatoNFC += NonConfermatoNFC;
               page.SaltaConfermaNFC += NFC_Page_SaltaConfermaNFC;
        }

        /// <summary>
        /// Empty handler: closing the NFC popup neither reloads the page nor changes ConfermatoNFC.
        /// </summary>
        private void PageConfirmNFC_OnClose(object param, bool saved, Action callback)
        {
        }

        private void NFC_Page_SaltaConfermaNFC(object param, bool saved, Action callback)
        {
            // A skipped confirmation still runs the stored callback, so the guarded action
            // proceeds just as on a confirmation.
            ConfermatoNFC = EnConfermaNFC.SaltoConferma;
            // The callback runs before ResetNFC, so while it executes ConfermatoNFC still holds
            // the outcome just recorded.
            callbackConfermatoNFC.Invoke();
            ResetNFC();
        }
        private void NFC_Page_ConfermatoNFC(object param, bool saved, Action callback)
        {

            // On a match, the state is set first so the callback can read Confermato, and then the
            // state is reset.
            ConfermatoNFC = EnConfermaNFC.Confermato;
            callbackConfermatoNFC.Invoke();
            ResetNFC();
        }

        private void NonConfermatoNFC(object param, bool saved, Action callback)
        {
            // A mismatch records NonConfermato, shows an alert saying the plant differs from the
            // requested one, and never runs the stored callback.
            ConfermatoNFC = EnConfermaNFC.NonConfermato ;
            App.displayAlert(App.BL.Get_LabelText(this, "NonConfermatoNFC_title", "NFC"), App.BL.Get_LabelText(this, "NonConfermatoNFC_message", "Impianto diverso da quello richiesto"), App.BL.Get_LabelText(this, "NonConfermatoNFC_close", "chiudi"));
            ResetNFC();
        }

        /// <summary>
        /// Returns the visit unchanged in every case and reports through isValid whether the caller
        /// may proceed.
        /// </summary>
        public VisitaManutenzioneDetail ValidateOperation(VisitaManutenzioneDetail visita, out bool isValid)
        {
            // When a validation list is present, the visit counts as invalid and only the first
            // entry is shown, using its type as the alert title and its text as the message.
            if (visita != null && visita.validation!=null)
            {
                isValid = false;
                App.displayAlert(visita.validation[0].ValidateType.ToString(), visita.validation[0].Text, App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                return visita;
            }
            else if (visita == null)
            {
                // A null visit is invalid but raises no alert, leaving any message to the caller.
                isValid = false;
                return visita;
            }
            else
            {
                isValid = true;
                return visita;
            }
        }
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            // Each button's text is looked up by the operation's enum name, with the Italian word
            // as the default text; LoadControlMenu filters this list by visit state.
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>()
            {
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_menu_inizia.png",
                    Operazione=EnOperazioniVisita.Inizia,
                    Text = App.BL.Get_LabelText(this, EnOperazioniVisita.Inizia.ToString(), "Inizia"),
                },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_menu_sospendi.png",
                    Operazione=EnOperazioniVisita.Sospendi,
                    Text = App.BL.Get_LabelText(this, EnOperazioniVisita.Sospendi.ToString(), "Sospendi"),
                },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_menu_riprendi.png",
                    Operazione=EnOperazioniVisita.Riprendi,
                    Text = App.BL.Get_LabelText(this, EnOperazioniVisita.Riprendi.ToString(), "Riprendi"),
                },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor=Color.Transparent,
                    IconImage="ico_menu_termina.png",
                    Operazione=EnOperazioniVisita.Termina,
                    Text = App.BL.Get_LabelText(this, EnOperazioniVisita.Termina.ToString(), "Termina"),
                },

            };
        }
        public List<Chiamata_Menu.ChiamataMenuItem> GetMenuItems()
        {
            // Called only when visitaDetail is non-null, since several tiles read counts and
            // values from it. The module passed to each constructor is the module code for that
            // tile.
            return new List<Chiamata_Menu.ChiamataMenuItem>()
            {
                new Chiamata_Menu.ChiamataMenuItem(EnModulo.RE_VisitaIspettivaImpiantoDettaglio)
                {
                    // The tiles on light backgrounds set FontColor to black, while the others keep
                    // the control's default font colour.
                    BackgroundColor=Color.FromHex("#e8ea2a"),
                    IconImage="ico_chiamata_impianto.png",
                    Operazione=EnMenuVisitaIspettiva.ImpiantoDettaglio,
                    FontColor=Color.Black,
                    Text = App.BL.Get_LabelText(this, EnMenuVisitaIspettiva.ImpiantoDettaglio.ToString(), "Dettaglio impianto"),
                },
                new Chiamata_Menu.ChiamataMenuItem(EnModulo.RE_VisitaIspettivaLavoriPrescritti)
                {
                    BackgroundColor=Color.FromHex("#e03760"),
                    IconImage="ico_chiamata_lavori_eseguiti.png",
                    SubText=visitaDetail.LavoriPrescritti.Count().ToString(),
                    Operazione=EnMenuVisitaIspettiva.LavoriPrescritti,
                    Text = App.BL.Get_LabelText(this, EnMenuVisitaIspettiva.LavoriPrescritti.ToString(), "Lavori prescritti"),
                },
                new Chiamata_Menu.ChiamataMenuItem(EnModulo.RE_VisitaIspettivaPrescrizioni)
                {
                    BackgroundColor=Color.FromHex("#7ebb2f"),
                    IconImage="ico_chiamata_suggerimenti.png",
                    Operazione=EnMenuVisitaIspettiva.Prescrizioni,
                    SubText=visitaDetail.Prescrizioni != ""? "OK":"",
                    Text = App.BL.Get_LabelText(this, EnMenuVisitaIspettiva.Prescrizioni.ToString(), "Prescrizioni")
                },
                new Chiamata_Menu.ChiamataMenuItem(EnModulo.RE_VisitaIspettivaPostIt)
                {
                    BackgroundColor=Color.FromHex("#fff60d"),
                    IconImage="ico_chiamata_postit.png",
                    FontColor=Color.Black,
                    Operazione=EnMenuVisitaIspettiva.PostIt,
                    Text = App.BL.Get_LabelText(this, EnMenuVisitaIspettiva.PostIt.ToString(), "Post-IT"),
                    SubText=visitaDetail.PostIt.Count.ToString()
                },
                new Chiamata_Menu.ChiamataMenuItem(EnModulo.RE_VisitaIspettivaVerbali)
                {
                    BackgroundColor=Color.FromHex("#14917f"),
                    IconImage="ico_chiamata_allegati.png",
                    SubText= visitaDetail.VerbaliCount.ToString(),
                    Operazione=EnMenuVisitaIspettiva.Verbali,
                    Text = App.BL.Get_LabelText(this, EnMenuVisitaIspettiva.Verbali.ToString(), "Verbali")
                },
                new Chiamata_Menu.ChiamataMenuItem(EnModulo.RE_VisitaIspettiveTempi)
                {
                    BackgroundColor=Color.FromHex("#6b503d"),
                    IconImage="ico_tempi.png",
                    Text = App.BL.Get_LabelText(this, EnMenuVisitaIspettiva.Tempi.ToString(), "Tempi"),
                    Operazione=EnMenuVisitaIspettiva.Tempi,
                },
                new Chiamata_Menu.ChiamataMenuItem(EnModulo.RE_VisitaIspettivaFirma)
                {
                    BackgroundColor=Color.FromHex("#ff5252"),
                    IconImage="ico_firma.png",
                    Operazione=EnMenuVisitaIspettiva.Firma,
                    Text = App.BL.Get_LabelText(this, EnMenuChiamata.Firma.ToString(), "Firma"),
                    SubText=App.BL.FirmaEsistente(visitaDetail.Firma) ? App.BL.Get_LabelText(this,$"SUB_{EnMenuVisitaIspettiva.Firma}", "OK") : "",
                }
            };
        }

        /// <summary>
        /// The parameterless OnLoad always forces a fresh fetch from the server.
        /// </summary>
        public void OnLoad() { this.OnLoad(true); }
        private void ResetNFC()
        {
            // Resets the NFC state to whatever App.BL.ConfirmNFC returns, not to a fixed value.
            ConfermatoNFC=App.BL.ConfirmNFC();
        }

        /// <summary>
        /// Reads through visitaDetail, so it can be used only after a load has set the record.
        /// </summary>
        public string companyCode { get { return visitaDetail.CompanyCode; } }
        public void OnLoad(bool reload)
        {
            // Fetches when forced or when no record is held yet, so OnLoad(false) after a state
            // change reuses the server reply and fetches only if that reply was null.
            if (reload || this.visitaDetail == null)
                visitaDetail = App.BL.Client.client_Interventi.Get_VisitaIspettivaDetail(Visita.CompanyCode, Visita.Impianto_Codice, Visita.Visita_Data.Value, Visita.CodiceTipo);

            // Each load clears any leftover NFC result, so an earlier confirmation does not carry
            // over to later actions.
            ResetNFC();

            StackLayout _content = new StackLayout() { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };

            if (visitaDetail != null)
            {
                #region Header
                // Stays empty for any state outside the four handled below, giving a blank status
                // title.
                string visitaStato = "";
                switch (visitaDetail.StatoVisita)
                {
                    case EnStatoVisitaIspettiva.Chiusa:
                        visitaStato = App.BL.GetLabelText(this.ToString(), "Stato_VisitaIspettiva_Chiusa", "Chiusa");
                        break;
                    case EnStatoVisitaIspettiva.InEsecuzione:
                        visitaStato = App.BL.GetLabelText(this.ToString(), "Stato_VisitaIspettiva_InEsecuzione", "In Esecuzione");
                        break;
                    case EnStatoVisitaIspettiva.NonDefinito:
                        visitaStato = App.BL.GetLabelText(this.ToString(), "Stato_VisitaIspettiva_NonDefinito", "Non Definito");
                        break;
                    case EnStatoVisitaIspettiva.Sospesa:
                        visitaStato = App.BL.GetLabelText(this.ToString(), "Stato_VisitaIspettiva_Sospesa", "Sospesa");
                        break;
                }
                _content.Children.Add(new Control.LabelDetail_Title("", visitaStato, this, 16));

                // This row is tappable and opens the change-plant popup through Impianto_Tapped.
                LabelValue_Detail lblImpianto = new Control.LabelValue_Detail("Impianto", visitaDetail.Impianto.Descrizione, "VisitaIspettiva_Impianto", this, true);
                lblImpianto.Tapped += Impianto_Tapped;
                _content.Children.Add(lblImpianto);
                // The warning row about a disabled person on site is added only when the plant
                // flag is set.
                if (visitaDetail.Impianto.PresenzaDisabile)
                {
                    _content.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText(this.ToString(), "LblPresenzaDisabile", "*** PRESENZA DISABILE ***"), 26,14,FontAttributes.Bold, LayoutOptions.StartAndExpand));
                }
                _content.Children.Add(new LabelValue_Detail("Tipo contratto", visitaDetail.Impianto.TipoContratto, "VisitaIspettiva_TipoContratto", this));
                _content.Children.Add(new LabelValue_Detail("Matr.", visitaDetail.Impianto.Matricola, "VisitaIspettiva_Matricola", this));
                _content.Children.Add(new LabelValue_Detail("Cod.Fabbr", visitaDetail.Impianto.CodFabbr, "VisitaIspettiva_CodFabbr", this));
                // A missing next-maintenance date shows an empty value; otherwise the date is
                // shown in long format.
                _content.Children.Add(new Control.LabelValue_Detail("Prossima visita manutenzione programmata", visitaDetail.DataProxVisitaManutenzione == null ? "" : visitaDetail.DataProxVisitaManutenzione.Value.ToLongDateString(), "VisitaIspettiva_DataProxVisManutenzioneProgrammata", this));
                _content.Children.Add(new LabelValue_Detail("Giorni tra visite", visitaDetail.GiorniTraVisite, "VisitaIspettiva_GiorniTraVisite", this));
                _content.Children.Add(new LabelValue_Detail("Data massima prossima visita semestrale", visitaDetail.DataProxVisitaSemestraleDescrizione, "VisitaIspettiva_DataMaxProssimaVisitaSemestrale", this));
                _content.Children.Add(new LabelValue_Detail("Risorsa per manutenzione", visitaDetail.RisorsaPerManutenzione, "VisitaIspettiva_RisorsaPerManutenzione", this));
                _content.Children.Add(new LabelValue_Detail("Ultima visita manutenzione", visitaDetail.DataUltimaVisitaManutenzione, "VisitaIspettiva_UltimaVisitaManutenzione", this));

                // One row per post-it note, so three notes add three "Post-It" rows.
                foreach (PostIt_Detail pi in visitaDetail.PostIt)
                {
                    _content.Children.Add(new LabelValue_Detail("Post-It",pi.Text, "VisitaIspettiva_PostIT", this));
                }

                _content.Children.Add(new LabelValue_Detail("Amministratore", visitaDetail.Amministratore.Descrizione, "VisitaIspettiva_Admin", this));

                // The outcome, body and engineer rows go into this inner stack, which is wrapped
                // in a shadowed frame to set them apart from the header rows.
                StackLayout detail = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(2, 2, 2, 2) };
                Frame frame_detail = new Frame() { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Content = detail, HasShadow = true, OutlineColor = Color.Black, Padding = new Thickness(2, 2, 2, 2) };

                LabelValue_Detail _esito = null;
                // Each outcome gets its own label key and icon; the row is tappable and opens the
                // outcome popup.
                switch (visitaDetail.EsitoVisitaIspettiva)
                    {
                        case EnEsitoVisitaIspettiva.Positivo:
                            _esito= new LabelValue_Detail("Esito", App.BL.GetLabelText(this.ToString(), "VisitaIspettiva_esitoPositivo", "Positivo"), "VisitaIspettiva_esitoPositivo_Title", this, Color.Transparent, true, "Ico_esito_Positivo.png");
                            break;
                        case EnEsitoVisitaIspettiva.Negativo:
                            _esito= new LabelValue_Detail("Esito", App.BL.GetLabelText(this.ToString(), "VisitaIspettiva_esitoNegativo", "Negativo"), "VisitaIspettiva_esitoNegativo_Title", this, Color.Transparent, true, "Ico_esito_Negativo.png");
                            break;
                        case EnEsitoVisitaIspettiva.PositivoRiserva:
                            _esito= new LabelValue_Detail("Esito", App.BL.GetLabelText(this.ToString(), "VisitaIspettiva_esitoPositivoConRiserva", "Positivo con riserva"), "VisitaIspettiva_esitoPositivoConRiserva_Title", this, Color.Transparent, true, "Ico_esito_PositivoConRiserva.png");
                            break;
                        case EnEsitoVisitaIspettiva.NonIndicato:
                            _esito= new LabelValue_Detail("Esito", App.BL.GetLabelText(this.ToString(), "VisitaIspettiva_esitoNonIndicato", "Non Indicato"), "VisitaIspettiva_esitoNonIndicato", this, Color.Transparent, true, "ico_Esito_NonIndicato.png");
                            break;
                    }
                _esito.Tapped += Esito_Tapped;
                detail.Children.Add (_esito);

                // Shows the body's code and description joined by a space; tapping it opens the
                // body popup.
                LabelValue_Detail lblEnte = new LabelValue_Detail("Ente", visitaDetail.Ente_Codice + " " + visitaDetail.Ente_Descrizione, "VisitaIspettiva_Ente", this, true);
                lblEnte.Tapped += LblEnte_Tapped;
                detail.Children.Add(lblEnte);

                string ingegnere="";
                // Uses the engineer object's code and full name when present, and otherwise falls
                // back to the plain name field.
                if (visitaDetail.ingegnere!=null)
                {
                    ingegnere=visitaDetail.ingegnere.Codice + " "+visitaDetail.ingegnere.Nome_Cognome;
                }
                else
                {
                    ingegnere=visitaDetail.NomeIngegnere;
                }
                detail.Children.Add(new LabelValue_Detail("Ingegnere", ingegnere, "VisitaIspettiva_Ingegnere", this, false));

                _content.Children.Add(frame_detail);

                #endregion
            }

            try
            {
                // The old content is cleared before the new layout is assigned below.
                if (scrollContent.Content is StackLayout)
                    ((StackLayout)scrollContent.Content).Children.Clear();
            }
            catch (Exception)
            {
                if (scrollContent.Content is StackLayout)
                    ((StackLayout)scrollContent.Content).Children.Clear();
            }


            // With no record, the tile menu is built from an empty list, so the page shows no
            // tiles.
            List<GaltaZa.Control.Chiamata_Menu.ChiamataMenuItem> chiamataMenuItemList = visitaDetail != null ? GetMenuItems() : new List<GaltaZa.Control.Chiamata_Menu.ChiamataMenuItem>();

            menu = new GaltaZa.Control.Chiamata_Menu(chiamataMenuItemList);
            menu.Tapped += Menu_Tapped;

            // The control bar is filled only when a record exists; otherwise it is emptied so no
            // state buttons remain from an earlier load.
            if (visitaDetail != null)
                LoadControlMenu();
            else
                ControlBar.Children.Clear();


            // Replaces the whole scroll content at once, with the header block first and the tile
            // menu below it.
            scrollContent.Content = new StackLayout() { BackgroundColor=AppStyle.PageBG_color, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand, Padding = new Thickness(5, 0, 5, 0), Children = { _content, menu } };

        }

        private void Esito_Tapped()
        {
            // The outcome popup gets the current record; its close handler reloads from the
            // server.
            Page_VisitaIspettiva_Esito esito = new Page_VisitaIspettiva_Esito(visitaDetail);
            pageModalBase = RootPage.NavigateToPopup(esito);
            pageModalBase.OnClose += PageModalBase_OnClose;
        }
        private void LblEnte_Tapped()
        {
            // Opens the body popup with a reload on close, in the same way as the outcome row.
            Page_VisitaIspettiva_Ente page = new Page_VisitaIspettiva_Ente(visitaDetail);
            pageModalBase = RootPage.NavigateToPopup(page);
            pageModalBase.OnClose += PageModalBase_OnClose;
        }
        private void Impianto_Tapped()
        {
            // No close handler is attached, so closing the change-plant popup does not reload this
            // page.
            Page_Cambio_Impianto page = new Page_Cambio_Impianto(visitaDetail);
            pageModalBase = RootPage.NavigateToPopup(page);
        }

        private void Menu_Tapped(object sender, Chiamata_MenuEventArgs e)
        {
            // The tile stores its operation untyped; it is cast back to the visit menu enum to
            // choose the target.
            RenbeRex.GaltaZa.Model.EnMenuVisitaIspettiva operationType = (RenbeRex.GaltaZa.Model.EnMenuVisitaIspettiva)e.Chiamata.Operazione;
            switch (operationType)
            {
                case EnMenuVisitaIspettiva.LavoriPrescritti:
                    // Prescribed works open the shared works page in the inspection-visit mode,
                    // and the page reloads on close.
                    Page_Intervento_Lavori page = new Page_Intervento_Lavori(EnTipo_InterventiLavori.LavoriPrescritti_VisiteIspettive,visitaDetail);
                pageModalBase = RootPage.NavigateToPopup(page);
                pageModalBase.OnClose -= PageModalBase_OnClose;
                pageModalBase.OnClose += PageModalBase_OnClose;
                    break;
                case EnMenuVisitaIspettiva.Prescrizioni:
                    Page_VisitaIspettiva_Prescrizioni page_Prescrizioni = new Page_VisitaIspettiva_Prescrizioni(visitaDetail);
                pageModalBase = RootPage.NavigateToPopup(page_Prescrizioni);
                pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;
                    break;
                case EnMenuVisitaIspettiva.ImpiantoDettaglio:
                    // The plant detail and times popups are opened without close handlers, so
                    // returning from them does not refresh this page.
                    RootPage.NavigateToPopup(new Page_Impianto_Dettaglio(this.visitaDetail.Impianto.Codice, visitaDetail.Impianto.IndirizzoCompleto, this.companyCode, false));
                    break;
                    case EnMenuVisitaIspettiva.Tempi:
                    RootPage.NavigateToPopup(new Page_Tempi_Elenco_Attività(visitaDetail), false);
                    break;
                case EnMenuVisitaIspettiva.Firma:
                    // Seeds the signature screen with the stored image and signer and allows
                    // editing; the result is delivered later to InsertSignature.
                    Firma mpFirma = new Firma() { FirmaImage = visitaDetail.Firma, Firmatario = visitaDetail.Firmatario, ModifyEnable = true };
                    mpFirma = App.BL.SystemUtility.TakeSignature(InsertSignature, mpFirma);
                    break;
                case EnMenuVisitaIspettiva.Verbali:
                    Page_Allegati page_Allegati = new Page_Allegati(visitaDetail);
                pageModalBase = RootPage.NavigateToPopup(page_Allegati);
                pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;
                    break;
                case EnMenuVisitaIspettiva.PostIt:
                    Page_PostIt_Elenco page_PostIt = new Page_PostIt_Elenco( EnTipo_PostIt.Impianti, visitaDetail);
                pageModalBase = RootPage.NavigateToPopup(page_PostIt);
                pageModalBase.OnClose -= PageModalBase_OnClose;
                    pageModalBase.OnClose += PageModalBase_OnClose;
                    break;
                default:
                    // Any other tile, such as one whose operation is not handled above, shows a
                    // "not allowed" alert.
                    App.displayAlert(App.BL.Get_LabelText(this, "NonAbilitato_title", "Operazione non consentita"), App.BL.Get_LabelText(this, "NonAbilitato_message", "Operazione non consentita"), App.BL.Get_LabelText(this, "NonAbilitato_close", "chiudi"));
                    break;
            }
        }

        private void InsertSignature(object data)
        {
            // The callback data must be a Firma, because the signature screen returns the object
            // built in Menu_Tapped.
            Firma pSignature = (Firma)data;
            // The loading indicator is shown before the server call, and CloseLoadingPage is
            // passed as its close action.
            RootPage.StartLoading(RootPage.CloseLoadingPage);
            App.BL.Client.client_Interventi.Visita_Firma_Aggiungi(visitaDetail.CompanyCode, visitaDetail.Impianto.Codice, visitaDetail.DataVisita, visitaDetail.TipoVisita, pSignature.Firmatario, pSignature.FirmaImage);
            // After saving, the page reloads from the server so the signature tile badge reflects
            // the new signature.
            OnLoad(true);

        }
        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            // Reloads on every close, whether or not the popup reports that it saved.
            OnLoad(true);
        }

    }
}
