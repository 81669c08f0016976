/*
 * Shows, adds and removes the participant resources of one work record, which is a call, a
 * maintenance visit or a repair, depending on which constructor argument is non-null. That record
 * decides which key values go to the client_Interventi Partecipanti_* server calls, and
 * companyCode reads the company from the same record. OnInit sets the title and subtitle and shows
 * a loading placeholder. OnLoad then fetches the list, builds the grid and calls LoadControlMenu,
 * whose Add and Remove items run AggiungiPartecipante or RimuoviPartecipante. Tapping a row stores
 * the resource that removal acts on. Adding goes through a popup whose close handler sends the
 * chosen resource to the server and redraws with the list it returns.
 */
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using EnStatoVisitaManutenzione = RenbeRex.ZenteniaMobile.Model.EnStatoVisitaManutenzione;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_Partecipanti : ContentPage, RenbeRex.GaltaZa.Base.IPageModal, RenbeRex.GaltaZa.Base.IPage
    {
        /// <summary>
        /// Assigned in AggiungiPartecipante from NavigateToPopup, which is also where its OnClose
        /// handler is attached.
        /// </summary>
        private ModalPage PopupRisorse;
        public RenbeRex.GaltaZa.Pages.Elevamobile.callbackDelegate callbackPhoto;
        /// <summary>
        /// Rebuilt by every OnLoad whose List is non-null and placed inside scrollContent;
        /// ItemTapped is wired to each new instance.
        /// </summary>
        private CustomGrid ListPartecipanti { get; set; }

        /// <summary>
        /// At least one of these three records should be set. If several are, the order of checks
        /// differs: OnInit, DdlRisorse_binding and LoadControlMenu test the call first, while
        /// companyCode, OnLoad and PopupRisorse_OnClose test the visit first.
        /// </summary>
        public RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail chiamataDetail { get; set; }
        public VisitaManutenzioneDetail visitaManutenzione { get; set; }
        public RiparazioneDetail Riparazione { get; set; }
        /// <summary>
        /// OnInit writes subTitlePage on this whenever one of the records is set, so it must be
        /// assigned before OnInit runs.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
       

        /// <summary>
        /// The participants currently shown. OnInit empties it, OnLoad(true) replaces it with
        /// Partecipanti_Lista, and PopupRisorse_OnClose replaces it with the list
        /// Partecipanti_Aggiungi returns.
        /// </summary>
        public List<RenbeRex.ZenteniaMobile.Model.Risorsa> List { get; set; }

        /// <summary>
        /// Only stores the three records; no server call happens until OnInit and OnLoad.
        /// </summary>
        public Page_Partecipanti(RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail chiamata, VisitaManutenzioneDetail visitaManutenzione, RiparazioneDetail riparazioneDetail)
        {
            InitializeComponent();

            try
            {
                this.chiamataDetail = chiamata;
                this.visitaManutenzione = visitaManutenzione;
                this.Riparazione = riparazioneDetail;
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Styles the page and takes the title from the label table, with "Partecipanti" as the
        /// fallback. The subtitle is the full address of the record's installation. The placeholder
        /// content stays until OnLoad replaces scrollContent.Content.
        /// </summary>
        public void OnInit()
        {
            this.Style = AppStyle.PageStyle;
            this.Title = MasterDetail.App.BL.Get_LabelText(this, "Title", "Partecipanti");

            if (chiamataDetail != null)
                this.pageModalBase.subTitlePage = chiamataDetail.Impianto.IndirizzoCompleto;
            else if (visitaManutenzione != null)
                this.pageModalBase.subTitlePage = visitaManutenzione.Impianto.IndirizzoCompleto;
            else if (Riparazione != null)
                this.pageModalBase.subTitlePage = Riparazione.Impianto.IndirizzoCompleto;


            scrollContent.BackgroundColor = AppStyle.PageBG_color;

            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Orientation = Xamarin.Forms.StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                    MasterDetail.RootPage.InitLoading()
                }
            };

            // Starts List as empty rather than null, so an OnLoad(false) before any fetch draws an
            // empty grid instead of leaving the loading content.
            this.List = new List<RenbeRex.ZenteniaMobile.Model.Risorsa>();
        }


        /// <summary>
        /// Searches candidate resources for the current record and wraps each one as a
        /// PageSearch_ListItem, with Source set to the resource, Value to its Id and Text to its
        /// Descrizione. One of the three records must be set, because otherwise lista stays null
        /// when the loop reads it.
        /// </summary>
        private List<RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem> DdlRisorse_binding(string text = "")
        {
            List<RenbeRex.ZenteniaMobile.Model.Risorsa> lista = null;

            // The call is keyed by Anno and Progressivo, the visit by installation code, visit
            // date and visit type, and the repair by installation code and IdCommessa; the unused
            // key slots are passed as null.
            if (chiamataDetail != null)
                lista = MasterDetail.App.BL.Client.client_Interventi.Partecipanti_Ricerca(companyCode, chiamataDetail.Anno, chiamataDetail.Progressivo, null, null, null, "");
            else if (visitaManutenzione != null)
                lista = MasterDetail.App.BL.Client.client_Interventi.Partecipanti_Ricerca(companyCode, null, null, visitaManutenzione.Impianto.Codice, visitaManutenzione.DataVisita, visitaManutenzione.TipoVisita, "");
            else if (Riparazione != null)
                lista = MasterDetail.App.BL.Client.client_Interventi.Partecipanti_Ricerca(companyCode, null, null, Riparazione.Impianto.Codice, null, null, Riparazione.IdCommessa);

            var results = new List<PageSearch_ListItem>();

            foreach (RenbeRex.ZenteniaMobile.Model.Risorsa risorsa in lista)
            {
                results.Add(new PageSearch_ListItem()
                {
                    Source = risorsa,
                    Value = risorsa.Id,
                    Text = risorsa.Descrizione
                });
            }

            return results;
        }

        /// <summary>
        /// Set by tapping a row and cleared at the start of every OnLoad, so a removal can only
        /// target a row of the grid currently shown.
        /// </summary>
        private RenbeRex.ZenteniaMobile.Model.Risorsa risorsaSelezionata { get; set; }

        void ListPartecipanti_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The cast holds because the grid's ItemsSource is List, whose items are Risorsa.
            risorsaSelezionata = (RenbeRex.ZenteniaMobile.Model.Risorsa)e.Item;
        }

        /// <summary>
        /// Builds the Add/Remove menu and puts it in ControlBar only when the logged-in user takes
        /// part in the record or is its assigned resource.
        /// </summary>
        public void LoadControlMenu()
        {
            Chiamata_ControlMenu chiamataControlMenu = new Chiamata_ControlMenu(GetControlMenuItems());
            chiamataControlMenu.Tapped += (sender, e) =>
            {
                var menuItem = (EnOperazioniPartecipanti)e.Item.Operazione;

                switch (menuItem)
                {
                    case EnOperazioniPartecipanti.Rimuovi:
                        RimuoviPartecipante();
                        break;
                    case EnOperazioniPartecipanti.Aggiungi:
                        AggiungiPartecipante();
                        break;
                    default:
                        break;
                }

            };


            // Cleared first because OnLoad calls this again on every redraw; without it the menus
            // would pile up.
            ControlBar.Children.Clear();


            if (chiamataDetail != null)
            {
                // && binds tighter than ||, so this reads as (Partecipanti is non-null and
                // contains the user) or (the assigned resource is the user). For example, user 7
                // who is missing from Partecipanti but has IDRisorsaAssegnata 7 still gets the
                // menu.
                if (chiamataDetail.Partecipanti != null && chiamataDetail.Partecipanti.Where(M => M.Id == MasterDetail.App.BL.UtenteLoggato.UserId).Count() > 0 || chiamataDetail.IDRisorsaAssegnata == MasterDetail.App.BL.UtenteLoggato.UserId)
                    ControlBar.Children.Add(chiamataControlMenu);
            }
            else if (visitaManutenzione != null)
            {
                if (visitaManutenzione.Partecipanti != null && visitaManutenzione.Partecipanti.Where(M => M.Id == MasterDetail.App.BL.UtenteLoggato.UserId).Count() > 0 || visitaManutenzione.RisorsaAssegnata == MasterDetail.App.BL.UtenteLoggato.UserId)
                    ControlBar.Children.Add(chiamataControlMenu);
            }
            else if (Riparazione != null)
            {
                if (Riparazione.Partecipanti != null && Riparazione.Partecipanti.Where(M => M.Id == MasterDetail.App.BL.UtenteLoggato.UserId).Count() > 0 || Riparazione.RisorsaAssegnata == MasterDetail.App.BL.UtenteLoggato.UserId)
                    ControlBar.Children.Add(chiamataControlMenu);
            }
        }


        /// <summary>
        /// Returns an Add and Remove pair for the record while it can still change: a call that is
        /// neither Chiusa nor Sospesa, a visit that is not Impegnata, or a repair that is not
        /// Chiusa. Otherwise it returns an empty list, and the menu is still shown, with no
        /// entries.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            var result = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            if (chiamataDetail != null)
            {
                if (chiamataDetail.StatoChiamata != EnStatoChiamata.Chiusa && chiamataDetail.StatoChiamata != EnStatoChiamata.Sospesa)
                {
                    result.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                    {
                        BackgroundColor = Color.Transparent,
                        IconImage = "ico_menu_partecipanti_aggiungi.png",
                        Operazione = EnOperazioniPartecipanti.Aggiungi,
                        Text = MasterDetail.App.BL.Get_LabelText(this, EnOperazioniPartecipanti.Aggiungi.ToString(), "Aggiungi")
                    });

                    result.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                    {
                        BackgroundColor = Color.Transparent,
                        IconImage = "ico_menu_partecipanti_rimuovi.png",
                        Operazione = EnOperazioniPartecipanti.Rimuovi,
                        Text = MasterDetail.App.BL.Get_LabelText(this, EnOperazioniPartecipanti.Rimuovi.ToString(), "Rimuovi")
                    });
                }
            }

            if (visitaManutenzione != null)
            {
                if (visitaManutenzione.StatoVisita != EnStatoVisitaManutenzione.Impegnata)
                {
                    result.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                    {
                        BackgroundColor = Color.Transparent,
                        IconImage = "ico_menu_partecipanti_aggiungi.png",
                        Operazione = EnOperazioniPartecipanti.Aggiungi,
                        Text = MasterDetail.App.BL.Get_LabelText(this, EnOperazioniPartecipanti.Aggiungi.ToString(), "Aggiungi")
                    });

                    result.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                    {
                        BackgroundColor = Color.Transparent,
                        IconImage = "ico_menu_partecipanti_rimuovi.png",
                        Operazione = EnOperazioniPartecipanti.Rimuovi,
                        Text = MasterDetail.App.BL.Get_LabelText(this, EnOperazioniPartecipanti.Rimuovi.ToString(), "Rimuovi")
                    });
                }
            }

            if (Riparazione != null)
            {
                if (Riparazione.StatoRiparazione != EnStatoRiparazione.Chiusa)
                {
                    result.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                    {
                        BackgroundColor = Color.Transparent,
                        IconImage = "ico_menu_partecipanti_aggiungi.png",
                        Operazione = EnOperazioniPartecipanti.Aggiungi,
                        Text = MasterDetail.App.BL.Get_LabelText(this, EnOperazioniPartecipanti.Aggiungi.ToString(), "Aggiungi")
                    });

                    result.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                    {
                        BackgroundColor = Color.Transparent,
                        IconImage = "ico_menu_partecipanti_rimuovi.png",
                        Operazione = EnOperazioniPartecipanti.Rimuovi,
                        Text = MasterDetail.App.BL.Get_LabelText(this, EnOperazioniPartecipanti.Rimuovi.ToString(), "Rimuovi")
                    });
                }
            }

            return result;
        }



        public void OnLoad()
        {
            // The parameterless entry point always refetches from the server.
            OnLoad(true);
        }
        /// <summary>
        /// Does nothing when no row is selected. Otherwise it asks for confirmation, putting the
        /// resource's Descrizione into the {RISORSA.DESCRIZIONE} placeholder, and sends
        /// Partecipanti_Rimuovi for each record that is set.
        /// </summary>
        public async void RimuoviPartecipante()
        {
            if (risorsaSelezionata != null)
            {
                if (await MasterDetail.App.displayConfirm(
                                                               MasterDetail.App.BL.Get_LabelText(this,
                                                                                            "RimuoviPartecipante_title",
                                                                                            "Rimuovi partecipante"),
                                                               MasterDetail.App.BL.Get_LabelText(this,
                                                                                            "RimuoviPartecipante_message",
                                                                                            "Sei sicuro di rimuovere {RISORSA.DESCRIZIONE} come partecipante?").Replace("{RISORSA.DESCRIZIONE}", risorsaSelezionata.Descrizione),
                                                               MasterDetail.App.BL.Get_LabelText(this,
                                                                                            "RimuoviPartecipante_si",
                                                                                            "SI"),
                                                               MasterDetail.App.BL.Get_LabelText(this,
                                                                                            "RimuoviPartecipante_no",
                                                                                            "NO")
                                                              )
                    )
                {
                    // The server result; a non-null validation collection carries the messages to
                    // show.
                    Global.Model.ModelBase rm = null;

                    if (chiamataDetail != null)
                        rm = MasterDetail.App.BL.Client.client_Interventi.Partecipanti_Rimuovi(companyCode, chiamataDetail.Anno, chiamataDetail.Progressivo, null, null, null, risorsaSelezionata.Id, "");

                    if (visitaManutenzione != null)
                        rm = MasterDetail.App.BL.Client.client_Interventi.Partecipanti_Rimuovi(companyCode, null, null, visitaManutenzione.Impianto.Codice, visitaManutenzione.DataVisita, visitaManutenzione.TipoVisita, risorsaSelezionata.Id, "");

                    if (Riparazione != null)
                        rm = MasterDetail.App.BL.Client.client_Interventi.Partecipanti_Rimuovi(companyCode, null, null, Riparazione.Impianto.Codice, null, "", risorsaSelezionata.Id, Riparazione.IdCommessa);


                    // Shows only the first validation entry, using its ValidateType as the title,
                    // so a non-null validation is expected to hold at least one item. The alert is
                    // not awaited.
                    if (rm != null && rm.validation != null)
                    {
                        MasterDetail.App.displayAlert((rm.validation[0].ValidateType.ToString()),
                                                      rm.validation[0].Text,
                                                      MasterDetail.App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));
                    }

                    // Refetches whether the removal succeeded or not, which also clears the
                    // selection.
                    OnLoad();
                }
            }
        }


        /// <summary>
        /// Opens the resource picker as a popup for the same three records. The participant is
        /// added later, in PopupRisorse_OnClose, once the popup closes.
        /// </summary>
        public async void AggiungiPartecipante()
        {
            PopupRisorse = MasterDetail.RootPage.NavigateToPopup(new Page_Risorse_Elenco(chiamataDetail, visitaManutenzione, Riparazione));
            PopupRisorse.OnClose += new PageEvent(PopupRisorse_OnClose);
        }

        /// <summary>
        /// param is the picked Risorsa, or null when nothing was chosen; saved and callback are not
        /// read. The list Partecipanti_Aggiungi returns becomes List, and OnLoad(false) redraws it
        /// without a second fetch. With a null param, the existing List is simply redrawn.
        /// </summary>
        private void PopupRisorse_OnClose(object param, bool saved, Action callback)
        {
            if (param != null)
            {
                if (visitaManutenzione != null)
                    List = MasterDetail.App.BL.Client.client_Interventi.Partecipanti_Aggiungi(companyCode, null, null, visitaManutenzione.Impianto.Codice, visitaManutenzione.DataVisita, visitaManutenzione.TipoVisita, ((RenbeRex.ZenteniaMobile.Model.Risorsa)param).Id, "");
                else if (chiamataDetail != null)
                    List = MasterDetail.App.BL.Client.client_Interventi.Partecipanti_Aggiungi(companyCode, chiamataDetail.Anno, chiamataDetail.Progressivo, chiamataDetail.Impianto.Codice, null, null, ((RenbeRex.ZenteniaMobile.Model.Risorsa)param).Id, "");
                else if (Riparazione != null)
                    List = MasterDetail.App.BL.Client.client_Interventi.Partecipanti_Aggiungi(companyCode, null, null, Riparazione.Impianto.Codice, null, null, ((RenbeRex.ZenteniaMobile.Model.Risorsa)param).Id, Riparazione.IdCommessa);
            }

            OnLoad(false);
        }

        /// <summary>
        /// Checks the visit first, then the call, then the repair, and returns an empty string when
        /// none is set.
        /// </summary>
        public string companyCode
        {
            get
            {
                if (visitaManutenzione != null)
                    return visitaManutenzione.CompanyCode;
                else if (chiamataDetail != null)
                    return chiamataDetail.CompanyCode;
                else if (Riparazione != null)
                    return Riparazione.CompanyCode;
                else
                    return "";
            }
        }

        /// <summary>
        /// reload false redraws the current List, which PopupRisorse_OnClose uses after it has
        /// already replaced List.
        /// </summary>
        public void OnLoad(bool reload)
        {
            risorsaSelezionata = null;

            if (reload)
            {
                if (visitaManutenzione != null)
                    List = MasterDetail.App.BL.Client.client_Interventi.Partecipanti_Lista(companyCode, null, null, visitaManutenzione.Impianto.Codice, visitaManutenzione.DataVisita, visitaManutenzione.TipoVisita, "");
                else if (chiamataDetail != null)
                    List = MasterDetail.App.BL.Client.client_Interventi.Partecipanti_Lista(companyCode, chiamataDetail.Anno, chiamataDetail.Progressivo, null, null, null, "");
                else if (Riparazione != null)
                    List = MasterDetail.App.BL.Client.client_Interventi.Partecipanti_Lista(companyCode, null, null, Riparazione.Impianto.Codice, null, null, Riparazione.IdCommessa);
            }

            // When the server returns null, the previous content and menu are left untouched.
            if (List != null)
            {
                // Each row is rendered by Control_Partecipanti; the grid is created anew on each
                // call.
                ListPartecipanti = new CustomGrid()
                {
                    HasUnevenRows = true,
                    ItemTemplate = new DataTemplate(typeof(Control_Partecipanti)),
                    ItemsSource = this.List,
                };

                ListPartecipanti.SeparatorColor = Color.FromHex("#ddd");

                // Detaching first ensures the handler is attached only once.
                ListPartecipanti.ItemTapped -= ListPartecipanti_ItemTapped;
                ListPartecipanti.ItemTapped += ListPartecipanti_ItemTapped;

                // The empty stack sits above the grid in the new content; the menu is refreshed
                // only when a record is set.
                if (chiamataDetail != null || visitaManutenzione != null || Riparazione != null)
                {
                    var tempPickerTipologia = new StackLayout()
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand
                    };

                    scrollContent.Content = new StackLayout()
                    {
                        BackgroundColor = AppStyle.PageBG_color,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        Padding = new Thickness(5, 0, 5, 0),
                        Children =
                        {
                            tempPickerTipologia,
                            ListPartecipanti
                        }
                    };


                    LoadControlMenu();
                }
            }
        }

        /// <summary>
        /// Shows the loading indicator and refetches the list. param must be a DocumentoAllegato or
        /// null, because the cast runs first.
        /// </summary>
        void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            var retValue = (RenbeRex.ZenteniaMobile.Model.DocumentoAllegato)param;

            MasterDetail.RootPage.StartLoading();
            this.OnLoad(true);
        }
    }
}
