/*
 * Shows the details of one maintenance-round visit item, lets the user pick a visit type, and then
 * either starts the planned visit or creates a new one, with an optional NFC check of the
 * installation in between. The constructor only stores the item; OnInit shows a loading
 * placeholder, and OnLoad builds the real content, the visit-type picker, the tile menu and the
 * bottom control bar. Tapping the control bar runs Visita_Inizia or Visita_Salva, depending on
 * DaImpianto. When the NFC state says a check is needed, either operation opens the NFC popup and
 * waits for its events, which run the same operation again. Several popups opened from the tile
 * menu call OnLoad again when they close, so the whole page is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.BL.Pages;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.BL.Pages.Elevapp;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Impianto = RenbeRex.GaltaZa.BL.DataModel.Impianto;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_VisitaManutenzione_Giro_Dettaglio : ContentPage, IPageModal, IPage
    {
        private RenbeRex.GaltaZa.BL.Pages.Elevamobile.Page_NFC_Conferma NFC_Page;
        /// <summary>
        /// Operation to run again once the NFC popup reports a confirmed or skipped check; it is
        /// set by OpenConfermaNFC and called by the confirm and skip handlers.
        /// </summary>
        private Action callbackConfermatoNFC;
        public Chiamata_Menu menu { get; set; }
        public callbackDelegate callbackFirma;
        private TextBoxSearch ddlTipo;
        /// <summary>
        /// The round item this page shows, given to the constructor; OnLoad, the menus and both
        /// operations read its installation code, description and company.
        /// </summary>
        private Lista_VisitaManutenzione_Giro_Item VisitaGiro { get; set; }
        /// <summary>
        /// Host popup of this page, set from outside; OnInit writes its subtitle and Visita_Inizia
        /// closes it, so it must be assigned before either runs.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        public ModalPage pageConfirmNFC { get; set; }
        /// <summary>
        /// Chooses the single control-bar action: false offers "start" on the planned visit, true
        /// offers creating a new visit for the installation.
        /// </summary>
        public bool DaImpianto { get; set; }
        /// <summary>
        /// NFC state for the pending operation; DaConfermare makes both operations open the NFC
        /// popup first, and ResetNFC refreshes the value from the business layer.
        /// </summary>
        public EnConfermaNFC ConfermatoNFC = EnConfermaNFC.nothing;


        public Page_VisitaManutenzione_Giro_Dettaglio(Lista_VisitaManutenzione_Giro_Item visita, bool daImpianto)
        {
            DaImpianto = daImpianto;
            InitializeComponent();
            try
            {
                VisitaGiro = visita;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows only a loading indicator until OnLoad replaces the scroll content; it falls back
        /// to an empty subtitle when no visit item is set.
        /// </summary>
        public void OnInit()
        {
            Style = AppStyle.PageStyle;
            Title = App.BL.Get_LabelText(this, "Title", "Visita");
            pageModalBase.subTitlePage = VisitaGiro != null ? VisitaGiro.Impianto_Descrizione : "";
            scrollContent.BackgroundColor = AppStyle.PageBG_color;
            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = {
                RootPage.InitLoading ()
                }
            };
        }

        /// <summary>
        /// Rebuilds the bottom bar from GetControlMenuItems; the bar is cleared first so that
        /// repeated loads leave a single control menu in it.
        /// </summary>
        public void LoadControlMenu()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> Menu = GetControlMenuItems();

            var visibleButtons = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();
            visibleButtons.AddRange(Menu.ToList());

            Chiamata_ControlMenu _ControlMenu = new Chiamata_ControlMenu(visibleButtons);
            _ControlMenu.Tapped -= _ControlMenu_Tapped_;
            _ControlMenu.Tapped += _ControlMenu_Tapped_;

            ControlBar.Children.Clear();
            ControlBar.Children.Add(_ControlMenu);
        }

        /// <summary>
        /// The item's Operazione is cast back to the visit-operation enum; any other value is
        /// ignored.
        /// </summary>
        void _ControlMenu_Tapped_(object sender, Chiamata_ControlMenuEventArgs e)
        {
            switch ((EnOperazioniVisita)e.Item.Operazione)
            {
                case EnOperazioniVisita.Inizia:
                    Visita_Inizia();
                    break;

                case EnOperazioniVisita.Nuova:
                    Visita_Salva();
                    break;
            }
        }

        /// <summary>
        /// Keeps the callback so the confirm and skip handlers can run the operation again,
        /// publishes the page through App.Page_Confirm_NFC, and wires the popup's three outcome
        /// events to this page.
        /// </summary>
        void OpenConfermaNFC(Action callback)
        {
            callbackConfermatoNFC = callback;
            Page_NFC_Conferma page = new Page_NFC_Conferma(this.VisitaGiro.Impianto_Codice, this.VisitaGiro.Impianto_Descrizione, this.companyCode);
            App.Page_Confirm_NFC = page;

            pageConfirmNFC = RootPage.NavigateToPopup(page);
            pageConfirmNFC.OnClose += PageConfirmNFC_OnClose;
            page.ConfermatoNFC += NFC_Page_ConfermatoNFC;
            page.NonConfermatoNFC += NonConfermatoNFC;
            page.SaltaConfermaNFC += NFC_Page_SaltaConfermaNFC;
        }

        private void PageConfirmNFC_OnClose(object param, bool saved, Action callback)
        {
        }

        /// <summary>
        /// A skipped check counts as passed: the state is set before the callback, so the operation
        /// run again no longer sees DaConfermare and goes on, and only after that is the state
        /// refreshed.
        /// </summary>
        private void NFC_Page_SaltaConfermaNFC(object param, bool saved, Action callback)
        {
            this.ConfermatoNFC = EnConfermaNFC.SaltoConferma;
            this.callbackConfermatoNFC();
            ResetNFC();
        }

        /// <summary>
        /// Same order as the skip handler: mark the check as confirmed, run the pending operation
        /// (which now passes the NFC test), and then refresh the state for the next operation.
        /// </summary>
        private void NFC_Page_ConfermatoNFC(object param, bool saved, Action callback)
        {
            this.ConfermatoNFC = EnConfermaNFC.Confermato;
            this.callbackConfermatoNFC();
            ResetNFC();
        }

        /// <summary>
        /// A failed check does not call the stored callback, so the pending operation is dropped
        /// after the warning and the state is refreshed.
        /// </summary>
        private void NonConfermatoNFC(object param, bool saved, Action callback)
        {
            this.ConfermatoNFC = EnConfermaNFC.NonConfermato;
            App.displayAlert(
                        App.BL.Get_LabelText(this, "NonConfermatoNFC_title", "NFC"),
                        App.BL.Get_LabelText(this, "NonConfermatoNFC_message", "Impianto diverso da quello richiesto"),
                        App.BL.Get_LabelText(this, "NonConfermatoNFC_close", "chiudi"));
            ResetNFC();
        }

        /// <summary>
        /// Creates a new visit on the server for this installation, using the code and text of the
        /// chosen type; it is reached from the control bar when DaImpianto is true.
        /// </summary>
        public void Visita_Salva()
        {
            if (ddlTipo.SelectedValue != null)
            {
                // With a check pending, the method opens the NFC popup and passes itself as the
                // callback; a confirm or skip runs it again with the state already changed.
                if (ConfermatoNFC == EnConfermaNFC.DaConfermare)
                {
                    OpenConfermaNFC(() => Visita_Salva());
                    return;
                }

                // Salvataggio nuova visita su db 
                Results item = App.BL.Client.client_Interventi.VisitaManutenzione_NuovaVisita_Salva(this.companyCode, this.VisitaGiro.Impianto_Codice, ddlTipo.SelectedValue.Value, ddlTipo.SelectedValue.Text);


                VisitaManutenzioneDetail visita = null;

                // Only an OK result with a non-null detail shows the confirmation and navigates; a
                // Warning result shows the server's message, and any other result code leaves the
                // page unchanged without a message.
                if (item.ResultCode == EnResultsType.OK)
                {
                    visita = (VisitaManutenzioneDetail)item.DataResult;

                    if (visita != null)
                    {
                        // The label key is built from the numeric enum value, with the enum name
                        // as the fallback; for example a type whose value is 2 looks up
                        // "TipoVisitaManutenzione_2".
                        string TipoVisita = App.BL.Get_LabelText(this, "TipoVisitaManutenzione_" + ((int)visita.EnTipoVisita).ToString(), visita.EnTipoVisita.ToString());

                        App.displayAlert(
                            App.BL.Get_LabelText(this, "Salva_title", "Creazione visita"),
                            App.BL.Get_LabelText(this, "Salva_message", "Creata visita di manutenzione [TIPO_VISITA], impianto:[VISITA.IMPIANTO.CODICEDESCRITTIVO] di [VISITA.IMPIANTO.INDIRIZZOCOMPLETO]")
                                .Replace("[TIPO_VISITA]", TipoVisita)
                                .Replace("[VISITA.IMPIANTO.CODICEDESCRITTIVO]", visita.Impianto.CodiceDescrittivo)
                                .Replace("[VISITA.IMPIANTO.INDIRIZZOCOMPLETO]", visita.Impianto.IndirizzoCompleto),
                            App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));

                        // chiudo tutti i popup e come pagine li apro
                        Page_VisitaManutenzione_Elenco NewPage = new Page_VisitaManutenzione_Elenco();
                        // Closes every open popup and opens the visit list with the new visit's
                        // detail on top; closing that detail goes to the list page's own close
                        // handler.
                        Page_VisitaManutenzione_Dettaglio DettaglioPage = new Page_VisitaManutenzione_Dettaglio(visita);
                        var Modal = RootPage.NavigateCloseAllPopup(NewPage, DettaglioPage);
                        Modal.Loading = false;
                        Modal.OnClose += NewPage.Popup_OnClose;
                        return;
                    }
                    return;
                }
                else if (item.ResultCode == EnResultsType.Warning)
                {
                    App.displayAlert(App.BL.Get_LabelText(this, "VisitaManut_Alert", "Attenzione."),
                        item.MessageResult,
                        "Cancel");
                    return;
                }
            }
            else
            {
                App.displayAlert(
                        App.BL.Get_LabelText(this, "Iniziavisita_title", "Inizia visita"),
                        App.BL.Get_LabelText(this, "Iniziavisita_message", "Selezionare il tipo visita"),
                        App.BL.Get_LabelText(this, "Iniziavisita_cancel", "Chiudi"));
            }
        }

        /// <summary>
        /// Starts the planned round visit on the server with the chosen type; it is reached from
        /// the control bar when DaImpianto is false.
        /// </summary>
        public void Visita_Inizia()
        {
            if (ddlTipo.SelectedValue != null)
            {
                // As in Visita_Salva, a pending NFC check opens the popup, and its confirm or skip
                // handler runs this method again.
                if (ConfermatoNFC == EnConfermaNFC.DaConfermare)
                {
                    OpenConfermaNFC(() => Visita_Inizia());
                    return;
                }
                bool isValid;
                var visita = App.BL.Client.client_Interventi.Visita_Inizia(VisitaGiro, ddlTipo.SelectedValue.Value);
                visita = ValidateOperation(visita, out isValid);

                // On success, the row id is cleared (it is always null here, because isValid is
                // true), the round item is removed from the local data context by ID, and the host
                // popup closes with the started visit and saved=true.
                if (isValid)
                {
                    VisitaGiro.IdRiga = isValid ? null : VisitaGiro.IdRiga;
                    App.BL.DataContext.VisiteManutenzione_Giro.DeleteItem(VisitaGiro.ID);
                    pageModalBase.Close(visita, true);
                }
                else
                {
                    // ValidateOperation has already shown the first validation message; this alert
                    // uses that same message text as its default body.
                    App.displayAlert(
                            App.BL.Get_LabelText(this, "Iniziavisita_Alert_title", "Errore inizia visita"),
                            App.BL.Get_LabelText(this, "Iniziavisita_Alert_message", visita.validation[0].Text),
                            App.BL.Get_LabelText(this, "Iniziavisita_Alert_cancel", "Chiudi"));
                }
            }
            else
            {
                App.displayAlert(
                        App.BL.Get_LabelText(this, "Iniziavisita_title", "Inizia visita"),
                        App.BL.Get_LabelText(this, "Iniziavisita_message", "Selezionare il tipo visita"),
                        App.BL.Get_LabelText(this, "Iniziavisita_cancel", "Chiudi"));
            }
        }

        /// <summary>
        /// Counts the result as invalid only when the visit is non-null and has a validation list,
        /// and then shows the first entry's type and text. A null visit counts as valid. The same
        /// object is always returned.
        /// </summary>
        public VisitaManutenzioneDetail ValidateOperation(VisitaManutenzioneDetail visita, out bool isValid)
        {
            if (visita != null && visita.validation != null)
            {
                isValid = false;
                App.displayAlert(
                    visita.validation[0].ValidateType.ToString(),
                    visita.validation[0].Text,
                    App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                return visita;
            }
            isValid = true;
            return visita;
        }

        /// <summary>
        /// Returns exactly one item: "start" when DaImpianto is false, "new" when it is true. Both
        /// use the same icon and default caption, so only the label key tells them apart.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            var elems = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            if (!DaImpianto)
            {
                elems.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_inizia.png",
                    Operazione = EnOperazioniVisita.Inizia,
                    Text = App.BL.Get_LabelText(this, EnOperazioniVisita.Inizia.ToString(), "Inizia")
                });
            }
            else
            {
                elems.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "ico_menu_inizia.png",
                    Operazione = EnOperazioniVisita.Nuova,
                    Text = App.BL.Get_LabelText(this, EnOperazioniVisita.Nuova.ToString(), "Inizia")
                });
            }

            return elems;
        }

        /// <summary>
        /// Builds the seven tiles, each tied to an EnModulo value. The Post-IT tile's SubText is
        /// the installation's post-it total, fetched from the client each time the menu is built,
        /// so it shows the new count after a rebuild.
        /// </summary>
        public List<Chiamata_Menu.ChiamataMenuItem> GetMenuItems()
        {
            return new List<Chiamata_Menu.ChiamataMenuItem>()
            {
            	new Chiamata_Menu.ChiamataMenuItem(EnModulo.Visite_Manutenzione_Impianto_Limitrofi){BackgroundColor=Color.FromHex("#9431a8"), IconImage="ico_chiamata_impianti_vicini.png", Operazione=EnMenuVisitaManutenzione.ImpiantiVicini, Text=App.BL.Get_LabelText(this,EnMenuVisitaManutenzione.ImpiantiVicini.ToString(),"Impianti più vicini"), },
            	new Chiamata_Menu.ChiamataMenuItem(EnModulo.Visite_Manutenzione_Impianto_Dettaglio){BackgroundColor=Color.FromHex("#e8ea2a"), IconImage="ico_chiamata_impianto.png", Operazione=EnMenuVisitaManutenzione.ImpiantoDettaglio, FontColor=Color.Black, Text=App.BL.Get_LabelText(this,EnMenuVisitaManutenzione.ImpiantoDettaglio.ToString(),"Dettagli impianto"), },
            	new Chiamata_Menu.ChiamataMenuItem(EnModulo.Storico_interventi_Impianto){BackgroundColor=Color.FromHex("#eb3601"), IconImage="ico_Storico_interventi.png", Operazione=EnMenuVisitaManutenzione.StoricoInterventi, FontColor=Color.Black, Text=App.BL.Get_LabelText(this,EnMenuVisitaManutenzione.StoricoInterventi.ToString(),"Storico interventi"), },
            	new Chiamata_Menu.ChiamataMenuItem(EnModulo.Storico_ordini_Impianto){BackgroundColor=Color.FromHex("#00af6e"), IconImage="ico_storico_PreventiviOrdini.png", Operazione=EnMenuVisitaManutenzione.StoricoPreventiviOrdini, FontColor=Color.Black, Text=App.BL.Get_LabelText(this,EnMenuVisitaManutenzione.StoricoPreventiviOrdini.ToString(),"Storico preventivi ordini"), },
				new Chiamata_Menu.ChiamataMenuItem(EnModulo.Visite_Manutenzione_PostIT){BackgroundColor=Color.FromHex("#fff60d"), IconImage="ico_chiamata_postit.png", FontColor=Color.Black, Operazione=EnMenuVisitaManutenzione.PostIt, Text=App.BL.Get_LabelText(this,EnMenuVisitaManutenzione.PostIt.ToString(),"Post-IT"), SubText=App.BL.Client.client_PostIt.Get_Total_PostIt(this.VisitaGiro.Impianto_Codice).ToString() },
				new Chiamata_Menu.ChiamataMenuItem(EnModulo.Certificazioni_Conformità_Impianto){BackgroundColor=Color.FromHex("#4b98ff"), IconImage="ico_Certificato_Conformita.png", Operazione=EnMenuVisitaManutenzione.CertificatiConformita, FontColor=Color.Black, Text=App.BL.Get_LabelText(this,EnMenuVisitaManutenzione.CertificatiConformita.ToString(),"Certificati conformità"), },
				new Chiamata_Menu.ChiamataMenuItem(EnModulo.Visite_Ispettive_Impianto){BackgroundColor=Color.FromHex("#a7a7a7"), IconImage="ico_visite_ispettive.png", Operazione=EnMenuVisitaManutenzione.UltimaVisitaIspettia, FontColor=Color.Black, Text=App.BL.Get_LabelText(this,EnMenuVisitaManutenzione.UltimaVisitaIspettia.ToString(),"Dati ultima visita ispettiva"), },
            };
        }

        /// <summary>
        /// Parameterless entry point used by the page framework; it always does a full load.
        /// </summary>
        public void OnLoad()
        {
            OnLoad(true);
        }


        /// <summary>
        /// The business layer decides the NFC state for the next operation; calling this on each
        /// load and after each NFC outcome means a new operation asks for a check whenever that
        /// state is DaConfermare.
        /// </summary>
        void ResetNFC()
        {
            this.ConfermatoNFC = App.BL.ConfirmNFC();
        }

        /// <summary>
        /// Empty string when no visit item is set; the server calls, the NFC popup and the type
        /// list all pass this value.
        /// </summary>
        public String companyCode { get { return this.VisitaGiro != null ? this.VisitaGiro.CompanyCode : ""; } }

        /// <summary>
        /// Rebuilds the whole page from VisitaGiro: the detail labels, the quote and order banners,
        /// a new visit-type picker, the tile menu and the control bar. Because the picker is
        /// recreated, a type chosen earlier is cleared whenever a popup's close handler calls this
        /// again.
        /// </summary>
        public void OnLoad(bool reload)
        {
            // The NFC state is refreshed first, so each rebuild starts from the business layer's
            // current value.
            ResetNFC();
            List<Chiamata_Menu.ChiamataMenuItem> Menu;
            var StkDetail = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };

            StkDetail.Children.Add(new LabelValue_Detail("", this.VisitaGiro.Impianto_Descrizione, "Impianto_Indirizzo", this));
            StkDetail.Children.Add(new LabelValue_Detail("Codice impianto:", this.VisitaGiro.Impianto_Codice, "lblImpianto_Codice", this));

            if (VisitaGiro.Impianto_PresenzaDisabile)
            {
                StkDetail.Children.Add(new ImageLabelDetail("", App.BL.GetLabelText(this.ToString(), "LblPresenzaDisabile", "*** PRESENZA DISABILE ***"), 26, 14, FontAttributes.Bold, LayoutOptions.StartAndExpand));
            }

            StkDetail.Children.Add(new LabelValue_Detail("Tipo visita previsto:", VisitaGiro.Visita_Tipo_ToString, "lblVisita_Tipo_ToString", this));
            StkDetail.Children.Add(new LabelValue_Detail("Cliente:", this.VisitaGiro.Cliente_NomeCompleto, "lblCliente_NomeCompleto", this));
            StkDetail.Children.Add(new LabelValue_Detail("Tipo contratto:", this.VisitaGiro.Impianto_TipoContratto, "lblImpianto_TipoContratto", this));
            StkDetail.Children.Add(new LabelValue_Detail("Matr.:", this.VisitaGiro.Impianto_Matricola, "lblImpianto_Matricola", this));
            StkDetail.Children.Add(new LabelValue_Detail("Cod. fabbr.:", this.VisitaGiro.Impianto_CodFabbr, "lblImpianto_CodFabbr", this));
            StkDetail.Children.Add(new LabelValue_Detail("Giorni tra visite:", this.VisitaGiro.GiorniTraVisite, "lblChiamata_GiorniTraVisite", this));
            StkDetail.Children.Add(new LabelValue_Detail("Data massima prossima visita semestrale:", VisitaGiro.DataProxVisitaSemestraleDescrizione, "lblVisita_DataProxVisitaSemestrale", this));
            StkDetail.Children.Add(new LabelValue_Detail("Ultima visita manutenzione:", VisitaGiro.DataUltimaVisitaManutenzione, "lblVisita_DataUltimaVisitaManutenzione", this));
            // Administrator and both note fields are added only when non-empty, so blank values
            // leave no empty rows.
            if (!string.IsNullOrEmpty(VisitaGiro.amministratore_Descrizione)) StkDetail.Children.Add(new LabelValue_Detail("Amministratore:", VisitaGiro.amministratore_Descrizione, "lblVisita_Amministatore", this));
            if (!string.IsNullOrEmpty(VisitaGiro.NotePerChiamatista)) StkDetail.Children.Add(new LabelValue_Detail("Note chiamatista:", VisitaGiro.NotePerChiamatista, "lblNoteChiamatista", this));
            if (!string.IsNullOrEmpty(VisitaGiro.NoteGiroAutomatico)) StkDetail.Children.Add(new LabelValue_Detail("Note impianto giro manutenzione:", VisitaGiro.NoteGiroAutomatico, "LblNoteImpGiroManutenzione", this));

            // Count() here is the LINQ character count of the post-it string, so the row appears
            // only for a non-empty text; trailing whitespace is trimmed before display.
            if (VisitaGiro.PostIt != null && VisitaGiro.PostIt.Count() > 0)
            {
                var PostIt = new LabelValue_Detail("PostIt:", this.VisitaGiro.PostIt.TrimEnd(), "lblVisita_PostIt", this, Color.Yellow);
                StkDetail.Children.Add(PostIt);
            }

            if (VisitaGiro.PreventiviCount > 0)
            {
                LabelValue_List lblPreventiviCount = null;

                // Singular and plural captions are chosen from the count; for example
                // PreventiviCount 3 uses the plural label and gives "Presenti 3 preventivi".
                if (VisitaGiro.PreventiviCount == 1) lblPreventiviCount = new LabelValue_List(null, "", App.BL.Get_LabelText(this, "lblVisitaGiroDetail_Preventivicount1", "Presente [PREVENTIVI_NUMERO] preventivo").Replace("[PREVENTIVI_NUMERO]", VisitaGiro.PreventiviCount.ToString()), true, Color.FromHex("#fcbb1c"));
                else lblPreventiviCount = new LabelValue_List(null, "", App.BL.Get_LabelText(this, "lblVisitaGiroDetail_Preventivicount", "Presenti [PREVENTIVI_NUMERO] preventivi").Replace("[PREVENTIVI_NUMERO]", VisitaGiro.PreventiviCount.ToString()), true, Color.FromHex("#fcbb1c"));
                lblPreventiviCount.HorizontalOptions = LayoutOptions.Start;
                lblPreventiviCount.VerticalOptions = LayoutOptions.Center;

                // The icon and caption sit in a tappable row that opens the quotes currently in
                // progress.
                TappedStackLayout TpdStkPreventivi = new TappedStackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Fill,
                    BackgroundColor = Color.FromHex("#fcbb1c"),
                    Children = {new Image() { Source = "Ico_preventiviOrdini_Info.png", HeightRequest = 35, WidthRequest = 35 },
                    lblPreventiviCount,}
                };
                TpdStkPreventivi.OnTapped += TpdStkPreventivi_OnTapped;

                StkDetail.Children.Add(TpdStkPreventivi);
            }

            if (VisitaGiro.OrdiniCount > 0)
            {
                LabelValue_List lblOrdiniCount = null;

                // Same singular/plural choice as for quotes; OrdiniCount 1 gives "Presente 1
                // ordine".
                if (VisitaGiro.OrdiniCount == 1) lblOrdiniCount = new LabelValue_List(null, "", App.BL.Get_LabelText(this, "lblVisitaGiroDetail_Ordinicount1", "Presente [ORDINI_NUMERO] ordine").Replace("[ORDINI_NUMERO]", VisitaGiro.OrdiniCount.ToString()), true, Color.FromHex("#fcbb1c"));
                else lblOrdiniCount = new LabelValue_List(null, "", App.BL.Get_LabelText(this, "lblVisitaGiroDetail_Ordinicount", "Presenti [ORDINI_NUMERO] ordini").Replace("[ORDINI_NUMERO]", VisitaGiro.OrdiniCount.ToString()), true, Color.FromHex("#fcbb1c"));
                lblOrdiniCount.HorizontalOptions = LayoutOptions.Start;
                lblOrdiniCount.VerticalOptions = LayoutOptions.Center;

                TappedStackLayout TpdStkOrdini = new TappedStackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Fill,
                    BackgroundColor = Color.FromHex("#fcbb1c"),
                    Children = {new Image() { Source = "Ico_preventiviOrdini_Info.png", HeightRequest = 35, WidthRequest = 35 },
                    lblOrdiniCount,}
                };
                TpdStkOrdini.OnTapped += TpdStkOrdini_OnTapped;

                StkDetail.Children.Add(TpdStkOrdini);
            }

            // The picker's list comes from ddlTipo_binding and its text from DdlTipo_selectedItem;
            // both operations read its SelectedValue and ask for a type while it is null.
            ddlTipo = new TextBoxSearch(true, App.BL.Get_LabelText(this, "ddlTipo", "Tipo visita da eseguire")
                , "", "SearchPage_tipoVisita", "Tipo visita da eseguire", false);
            ddlTipo.binding += ddlTipo_binding;
            ddlTipo.selectedItem += DdlTipo_selectedItem;
            StkDetail.Children.Add(ddlTipo);

            // Empties the previous content (the loading indicator from OnInit, or the earlier
            // detail) before the new layout replaces it.
            if (scrollContent.Content is StackLayout)
                ((StackLayout)scrollContent.Content).Children.Clear();
            Menu = GetMenuItems();
            menu = new Chiamata_Menu(Menu);
            menu.Tapped += Menu_Tapped;
            // The control bar is rebuilt together with the content so that it matches the current
            // DaImpianto.
            LoadControlMenu();

            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = {
                    StkDetail,
                    menu,
                }
            };
        }

        /// <summary>
        /// Opens the quotes in progress for this installation; the page is rebuilt when that popup
        /// closes, so the counts are fresh. Removing the handler before adding it keeps it to a
        /// single subscription.
        /// </summary>
        private void TpdStkPreventivi_OnTapped(object dataSource)
        {
            Page_Storico_PreventiviOrdini page = new Page_Storico_PreventiviOrdini(VisitaGiro.Impianto_Codice, EnPreventiviOrdini.PreventiviInCorso);
            ModalPage modal = RootPage.NavigateToPopup(page);
            modal.OnClose -= PageModalBase_OnClose;
            modal.OnClose += PageModalBase_OnClose;
        }

        /// <summary>
        /// Same as the quote banner, but lists orders in progress.
        /// </summary>
        private void TpdStkOrdini_OnTapped(object dataSource)
        {
            Page_Storico_PreventiviOrdini page = new Page_Storico_PreventiviOrdini(VisitaGiro.Impianto_Codice, EnPreventiviOrdini.OrdiniInCorso);
            ModalPage modal = RootPage.NavigateToPopup(page);
            modal.OnClose -= PageModalBase_OnClose;
            modal.OnClose += PageModalBase_OnClose;
        }

        /// <summary>
        /// Shows the chosen entry's description as the picker's text.
        /// </summary>
        private void DdlTipo_selectedItem(PageSearch_ListItem item, object source)
        {
            ddlTipo.Text = item.Text;
        }

        /// <summary>
        /// Ignores the typed text and returns the company's full list of visit types, mapping each
        /// type's Code to Value and its Desc to Text. The list is fetched from the client on every
        /// call.
        /// </summary>
        private List<PageSearch_ListItem> ddlTipo_binding(string text)
        {
            List<RenbeRex.ZenteniaMobile.Model.TipoVisitaManutenzione> Lista = App.BL.Client.client_Interventi.Get_List_TipoVisitaManutenzione(this.companyCode);
            List<PageSearch_ListItem> ret = new List<PageSearch_ListItem>();
            foreach (var item in Lista)
            {
                ret.Add(new BL.Model.PageSearch_ListItem()
                {
                    Value = item.Code,
                    Text = item.Desc
                });
            }
            return ret;
        }

        /// <summary>
        /// Casts the tile's operation to the maintenance-menu enum. Post-it, history of
        /// quotes/orders and nearby installations rebuild this page when closed; installation
        /// detail, intervention history, certificates and last inspection do not. Any other value
        /// shows a "not allowed" alert.
        /// </summary>
        void Menu_Tapped(object sender, Chiamata_MenuEventArgs e)
        {
            EnMenuVisitaManutenzione Page = (EnMenuVisitaManutenzione)e.Chiamata.Operazione;
            switch (Page)
            {
                case EnMenuVisitaManutenzione.PostIt:
                    Page_PostIt_Elenco pagePostIt = new Page_PostIt_Elenco(EnTipo_PostIt.Impianti, VisitaGiro);
                    ModalPage modalPostIt = RootPage.NavigateToPopup(pagePostIt);
                    modalPostIt.OnClose -= PageModalBase_OnClose;
                    modalPostIt.OnClose += PageModalBase_OnClose;
                    break;

                case EnMenuVisitaManutenzione.ImpiantoDettaglio:
                    RootPage.NavigateToPopup(new Page_Impianto_Dettaglio(this.VisitaGiro.Impianto_Codice, this.VisitaGiro.Impianto_Indirizzo, this.companyCode, false));
                    break;

                case EnMenuVisitaManutenzione.StoricoInterventi:
                    RootPage.NavigateToPopup(new RenbeRex.GaltaZa.BL.Pages.Elevamobile.Page_Storico_Interventi(this.VisitaGiro.Impianto_Codice, this.VisitaGiro.Impianto_Descrizione));
                    break;

                case EnMenuVisitaManutenzione.StoricoPreventiviOrdini:
                    Page_Storico_PreventiviOrdini Page_StoricoPreventiviOrdini = new Page_Storico_PreventiviOrdini(this.VisitaGiro.Impianto_Codice, EnPreventiviOrdini.StoricoPreventiviOrdini);
                    ModalPage modalStorico = RootPage.NavigateToPopup(Page_StoricoPreventiviOrdini);
                    modalStorico.OnClose -= PageModalBase_OnClose;
                    modalStorico.OnClose += PageModalBase_OnClose;
                    break;

                case EnMenuVisitaManutenzione.ImpiantiVicini:
                    // Nearby installations are searched from this installation's coordinates,
                    // passed in a new Impianto that carries only latitude and longitude.
                    Page_Impianti_Vicini page = new Page_Impianti_Vicini(new Impianto() { Latitude = this.VisitaGiro.Impianto_Latitude, Longitude = this.VisitaGiro.Impianto_Longitude }, EnOperazioniImpiantiVicini.DaPosizioneImpianto);
                    ModalPage modalVicini = RootPage.NavigateToPopup(page);
                    modalVicini.OnClose -= PageModalBase_OnClose;
                    modalVicini.OnClose += PageModalBase_OnClose;
                    break;

                case EnMenuVisitaManutenzione.CertificatiConformita:
                    RootPage.NavigateToPopup(new Page_ElencoCertificatiConformita(this.VisitaGiro.Impianto_Codice), true);

                    break;

                case EnMenuVisitaManutenzione.UltimaVisitaIspettia:
                    RootPage.NavigateToPopup(new Page_Ultima_Visita_Ispettiva(this.VisitaGiro), false);

                    break;
                default:
                    {
                        App.displayAlert(
                            App.BL.Get_LabelText(this, "NonAbilitato_title", "Operazione non consentita"),
                            App.BL.Get_LabelText(this, "NonAbilitato_message", "Operazione non consentita"),
                            App.BL.Get_LabelText(this, "NonAbilitato_close", "chiudi"));
                    }
                    break;
            }
        }

        /// <summary>
        /// Shared close handler for popups that can change data shown here; it rebuilds the page,
        /// which also refreshes the NFC state and resets the visit-type picker.
        /// </summary>
        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            OnLoad(true);
        }
    }
}
