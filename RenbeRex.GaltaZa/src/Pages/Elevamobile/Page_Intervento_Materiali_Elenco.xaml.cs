/*
 * Shows the materials list for one work context (a call, a repair or a maintenance visit) and lets
 * the technician open, add, save and colour-key articles. The host sets pageModalBase and then
 * calls OnInit, which shows a loading indicator; OnLoad then fetches the expected and
 * already-saved articles for each non-null context and rebuilds the list and the bottom control
 * bar. Tapping a row or choosing "Aggiungi" opens the detail page as a popup. When that popup
 * closes, OnRefresh reloads everything, so the list reflects what was saved there. Articoli and
 * ArticoliSalvati are shared state: OnLoad fills them, and the list, the tap lookup, the menu and
 * the save action all read them.
 */
using RenbeRex.AppMag.Model;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ChiamataDetail = RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail;
using EnStatoVisitaManutenzione = RenbeRex.ZenteniaMobile.Model.EnStatoVisitaManutenzione;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_Intervento_Materiali_Elenco : ContentPage, IPageModal, IPage
    {
        #region Public Proprerty

        /// <summary>
        /// Must be assigned before OnInit, which writes subTitlePage on it whenever a context is
        /// set; each popup opened from this page then overwrites it with that popup's modal.
        /// </summary>
        public ModalPage pageModalBase { get; set; }

        public ChiamataDetail Chiamata { get; set; }

        /// <summary>
        /// Filled by OnLoad from the products client; LoadListaArticoli splits it on
        /// IsArticoloPrevisto, and "Salva" sends the whole list.
        /// </summary>
        public List<ArticoloLetto_ListItem> Articoli { get; set; }

        public RiparazioneDetail RiparazioneDetail { get; set; }

        public VisitaManutenzioneDetail VisitaManutenzione { get; set; }

        /// <summary>
        /// Articles already recorded by this user for the context; set only by OnLoad, so it stays
        /// null until the first load.
        /// </summary>
        public List<ArticoloInterventi> ArticoliSalvati { get; private set; }

        #endregion

        #region Costruttore

        /// <summary>
        /// Any of the three contexts may be null; every method tests each one separately, so
        /// normally exactly one is passed.
        /// </summary>
        public Page_Intervento_Materiali_Elenco(ChiamataDetail chiamata, RiparazioneDetail riparazione, VisitaManutenzioneDetail visitaManutenzione)
        {
            InitializeComponent();


            Chiamata = chiamata;
            RiparazioneDetail = riparazione;
            VisitaManutenzione = visitaManutenzione;
        }
        #endregion

        #region Eventi

        private void Lista_Tapped(object sender, ListDetail_MenuTappedEventArgs e)
        {
            // Both lookups use the tapped row Id, which is "Code_Description" for list articles
            // and "Famiglia_Codice" for saved ones. Either result may be null, and the detail page
            // gets both as they are.
            ArticoloInterventi articoloInterventi = null;
            // Materiali previsti dell'intervento selezionato
            ArticoloLetto_ListItem modelToAdd = Articoli.Where(M => M.Code + "_" + M.Description == e.Menu.Id).FirstOrDefault();

            // Per il caricamento del menu materiali gia letti
            if (ArticoliSalvati != null)
                articoloInterventi = ArticoliSalvati.Where(M => M.id == e.Menu.Id).FirstOrDefault();

            // The checks are independent ifs, so if several contexts were set the last one (visit)
            // would decide the page type.
            Page_Intervento_Materiali_Dettaglio page = null;

            if (Chiamata != null)
                page = new Page_Intervento_Materiali_Dettaglio(modelToAdd, articoloInterventi, Chiamata);
            if (RiparazioneDetail != null)
                page = new Page_Intervento_Materiali_Dettaglio(modelToAdd, articoloInterventi, RiparazioneDetail);
            if (VisitaManutenzione != null)
                page = new Page_Intervento_Materiali_Dettaglio(modelToAdd, articoloInterventi, VisitaManutenzione);

            // Removing before adding keeps a single Popup_OnClose subscription if the same modal
            // instance is returned again, so the close refresh runs once.
            pageModalBase = MasterDetail.RootPage.NavigateToPopup(page);
            pageModalBase.OnClose -= Popup_OnClose;
            pageModalBase.OnClose += Popup_OnClose;
        }
        #endregion

        #region Publuc Function

        /// <summary>
        /// Runs before OnLoad: sets title and subtitle and puts only the loading control in the
        /// scroll area, which OnLoad later replaces.
        /// </summary>
        public void OnInit()
        {
            Title = MasterDetail.App.BL.Get_LabelText(this, "Title", "Materiali utilizzati");

            // Unlike OnLoad this is an else-if chain, so the subtitle comes from the first
            // non-null context, checked in the order call, repair, visit.
            if (Chiamata != null)
                pageModalBase.subTitlePage = Chiamata.Impianto.IndirizzoCompleto;

            else if (RiparazioneDetail != null)
                pageModalBase.subTitlePage = RiparazioneDetail.Impianto.IndirizzoCompleto;

            else if (VisitaManutenzione != null)
                pageModalBase.subTitlePage = VisitaManutenzione.Impianto.IndirizzoCompleto;

            this.Style = AppStyle.PageStyle;
            scrollContent.BackgroundColor = AppStyle.PageBG_color;
            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                 {
                     MasterDetail.RootPage.InitLoading()
                 }
            };
        }

        /// <summary>
        /// Parameterless entry point for the page lifecycle; forwards to OnLoad(false).
        /// </summary>
        public void OnLoad()
        {
            OnLoad(false);
        }

        public void OnLoad(bool Reload)
        {

            StackLayout lista = null;

            // The call is identified by Progressivo and Anno plus the plant code; date and visit
            // type are passed as null and "".
            if (Chiamata != null)
            {
                // Compongo la lista degli articoli previsti
                Articoli = MasterDetail.App.BL.Client.client_Products.Get_Intervento_ElencoArticoli(Chiamata.Progressivo, Chiamata.Anno, null, "", Chiamata.Impianto.Codice, "");

                // carico gli articoli gia letti
                ArticoliSalvati = MasterDetail.App.BL.Client.client_Interventi.Get_ElencoArticoli_Lavori(Chiamata.CompanyCode, MasterDetail.App.BL.UtenteLoggato.CodeUser, Chiamata.Progressivo, Chiamata.Anno, null, "", Chiamata.Impianto.Codice, "");
            }

            // A repair has no number or year, so it is identified by plant code and IdCommessa
            // instead.
            if (RiparazioneDetail != null)
            {
                // Compongo la lista degli articoli previsti
                Articoli = MasterDetail.App.BL.Client.client_Products.Get_Intervento_ElencoArticoli(null, null, null, "", RiparazioneDetail.Impianto.Codice, RiparazioneDetail.IdCommessa);

                // carico gli articoli gia letti
                ArticoliSalvati = MasterDetail.App.BL.Client.client_Interventi.Get_ElencoArticoli_Lavori(RiparazioneDetail.CompanyCode, MasterDetail.App.BL.UtenteLoggato.CodeUser, null, null, null, "", RiparazioneDetail.Impianto.Codice, RiparazioneDetail.IdCommessa);
            }

            // A visit is identified by DataVisita_int and TipoVisita plus the plant code, with no
            // job id.
            if (VisitaManutenzione != null)
            {
                // Compongo la lista degli articoli previsti
                Articoli = MasterDetail.App.BL.Client.client_Products.Get_Intervento_ElencoArticoli(null, null, VisitaManutenzione.DataVisita_int, VisitaManutenzione.TipoVisita, VisitaManutenzione.Impianto.Codice, "");

                // carico gli articoli gia letti
                ArticoliSalvati = MasterDetail.App.BL.Client.client_Interventi.Get_ElencoArticoli_Lavori(VisitaManutenzione.CompanyCode, MasterDetail.App.BL.UtenteLoggato.CodeUser, null, null, VisitaManutenzione.DataVisita_int, VisitaManutenzione.TipoVisita, VisitaManutenzione.Impianto.Codice, "");
            }


            // An empty stack placed above the article list; nothing is added to it here.
            lista = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };

            // Replacing Content discards the loading indicator from OnInit or the previous list on
            // a reload.
            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                 {
                     lista,
                     LoadListaArticoli()
                 }
            };

            // Must run after the fetches above, because the menu items depend on Articoli and on
            // the context state.
            LoadControlMenu();
        }

        /// <summary>
        /// Every close of a popup opened here triggers a full reload; saved and callback are
        /// ignored.
        /// </summary>
        private void Popup_OnClose(object param, bool saved, Action callback)
        {
            OnRefresh();
        }

        /// <summary>
        /// Reloads everything from the service instead of patching the existing rows.
        /// </summary>
        public void OnRefresh()
        {
            OnLoad(true);
        }



        /// <summary>
        /// Carico la lista con i materiali utilizzati
        /// </summary>
        /// <returns></returns>
        public StackLayout LoadListaArticoli()
        {
            ListDetail_Menu lista = null;
            // Rows are built in three groups, in this order: non-previsto articles (orange),
            // previsto articles (blue), then saved articles (green), matching the colours in the
            // legend.
            List<ListDetail_MenuItem> items = new List<ListDetail_MenuItem>();

            // When Articoli is null an empty stack is returned with no tap handler, so saved
            // articles are not shown even if ArticoliSalvati has data.
            if (Articoli != null)
            {
                // Articoli originali previsti
                var Articolioriginali = Articoli.Where(M => M.IsArticoloPrevisto == false).ToList();

                // Articoli aggiunti per l'operazione di ricerca
                var ArticoliAggiunti = Articoli.Where(M => M.IsArticoloPrevisto == true).ToList();


                // The Id is Code + "_" + Description, e.g. Code "A1" and Description "Vite" give
                // "A1_Vite"; Lista_Tapped uses the same concatenation to find the row again. Two
                // articles with the same code and description would share an Id, and the tap
                // lookup would take the first.
                foreach (var item in Articolioriginali)
                {
                    // Articoli previsti cliccabili

                    items.Add(new ListDetail_MenuItem()
                    {
                        BackgroundColor = Color.White,
                        BackgroundColorStato = Color.FromHex("#ffba00"),
                        Id = item.Code + "_" + item.Description,
                        Text = item.Description,
                        SubText = MasterDetail.App.BL.Get_LabelText(this, "ArticoloQuantita", "Quantità: [ARTICOLOTEMP_QUANT]").Replace("[ARTICOLOTEMP_QUANT]", item.Quantita.ToString())
                    });

                }

                // With the default template, Quantita 3 shows as "Quantità: 3"; the placeholder is
                // replaced by plain ToString of the quantity.
                foreach (var item in ArticoliAggiunti)
                {
                    // quando faccio una operazione di ricerca aggiungo un articolo simile alll'operazione che devo svolgere
                    // in questo controllo lo visualizzo ma non lo inserisco nella lista
                    items.Add(new ListDetail_MenuItem()
                    {
                        BackgroundColor = Color.White,
                        BackgroundColorStato = Color.FromHex("#0074b3"),
                        Id = item.Code + "_" + item.Description,
                        Text = item.Description,
                        SubText = MasterDetail.App.BL.Get_LabelText(this, "ArticoloQuantita", "Quantità: [ARTICOLOTEMP_QUANT]").Replace("[ARTICOLOTEMP_QUANT]", item.Quantita.ToString())
                    });
                }

                // Aggiungo gli Articoli che sono stati salvati
                if (ArticoliSalvati != null)
                {
                    foreach (var item in ArticoliSalvati)
                    {
                        // Saved rows are keyed by trimmed family and code, e.g. " F " and "C9 "
                        // give "F_C9", which matches ArticoliSalvati by id in Lista_Tapped. Trim
                        // would throw on a null family or code.
                        items.Add(new ListDetail_MenuItem()
                        {
                            BackgroundColor = Color.White,
                            BackgroundColorStato = Color.FromHex("#45ff2f"),
                            Id = item.FamigliaArticolo.Trim() + "_" + item.CodiceArticolo.Trim(),
                            Text = item.Descrizione,
                            SubText = MasterDetail.App.BL.Get_LabelText(this, "ArticoloSalvato_Quantita", "Quantità: [ARTICOLOSALVATO_QUANT]").Replace("[ARTICOLOSALVATO_QUANT]", item.Quantita.ToString())
                        });
                    }
                }

                lista = new ListDetail_Menu(items);
                // The menu is new on every call, so this removal only guards against double
                // subscription on the same instance.
                lista.Tapped -= Lista_Tapped;
                lista.Tapped += Lista_Tapped;

                return new StackLayout()
                {
                    BackgroundColor = AppStyle.PageBG_color,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(5, 0, 5, 0),
                    Children =
                 {
                     lista
                 }
                };
            }

            return new StackLayout()
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0)
            };
        }


        /// <summary>
        /// Rebuilds the control bar from scratch on every load; clearing first stops menus from
        /// piling up across reloads.
        /// </summary>
        public void LoadControlMenu()
        {
            Chiamata_ControlMenu controlMenu = new Chiamata_ControlMenu(GetControlMenuItems());
            ControlBar.Children.Clear();

            controlMenu.Tapped += (object sender, Chiamata_ControlMenuEventArgs e) =>
            {
                // The item's Operazione is cast back to the enum set in GetControlMenuItems, so
                // every item must carry a value of that enum.
                EnOperazioniMaterialiUtilizzati enOperazione = (EnOperazioniMaterialiUtilizzati)e.Item.Operazione;
                switch (enOperazione)
                {
                    // Both article arguments are null, so the detail page opens as an empty insert
                    // form for the current context.
                    case EnOperazioniMaterialiUtilizzati.Aggiungi:

                        // Aggiunta di un nuovo articolo alla lista
                        if (Chiamata != null)
                        {
                            Page_Intervento_Materiali_Dettaglio InsertForm = new Page_Intervento_Materiali_Dettaglio(null, null, Chiamata);
                            pageModalBase = MasterDetail.RootPage.NavigateToPopup(InsertForm);
                            // Here the handler is added without the removal used in Lista_Tapped;
                            // the refresh still happens through Popup_OnClose.
                            pageModalBase.OnClose += Popup_OnClose;
                        }

                        if (RiparazioneDetail != null)
                        {
                            Page_Intervento_Materiali_Dettaglio InsertForm = new Page_Intervento_Materiali_Dettaglio(null, null, RiparazioneDetail);
                            pageModalBase = MasterDetail.RootPage.NavigateToPopup(InsertForm);
                            pageModalBase.OnClose += Popup_OnClose;
                        }

                        if (VisitaManutenzione != null)
                        {
                            Page_Intervento_Materiali_Dettaglio InsertForm = new Page_Intervento_Materiali_Dettaglio(null, null, VisitaManutenzione);
                            pageModalBase = MasterDetail.RootPage.NavigateToPopup(InsertForm);
                            pageModalBase.OnClose += Popup_OnClose;
                        }
                        break;

                    case EnOperazioniMaterialiUtilizzati.Salva:
                        // res stays null if no context is set, but the Salva item is offered only
                        // when a context exists, so in practice one call assigns it.
                        RenbeRex.ElevApp.Services.Model.Results res = null;
                        if (Chiamata != null)
                        {
                            res = MasterDetail.App.BL.Client.client_Interventi.Set_Interventi_MaterialiUtilizzati(Chiamata, "", null, Articoli);
                        }

                        if (RiparazioneDetail != null)
                        {
                            res = MasterDetail.App.BL.Client.client_Interventi.Set_Interventi_MaterialiUtilizzati(null, RiparazioneDetail.IdCommessa, null, Articoli);
                        }

                        if (VisitaManutenzione != null)
                        {
                            res = MasterDetail.App.BL.Client.client_Interventi.Set_Interventi_MaterialiUtilizzati(null, "", VisitaManutenzione, Articoli);
                        }

                        // On success the alert is shown and the page reloads, so saved articles
                        // move to the green group. On any other result code only a generic error
                        // alert appears and the list is left as it is.
                        if (res.ResultCode == ElevApp.Services.Model.EnResultsType.OK)
                        {
                            MasterDetail.App.displayAlert("", MasterDetail.App.BL.GetLabelText(this.ToString(), "MaterialiUtilizzati_Salva", "Articoli salvati"), "Ok");
                            // ricarico i dati
                            OnLoad(Reload: false);
                        }
                        else
                        {
                            MasterDetail.App.displayAlert("", "", "Error");
                        }
                        break;

                    case EnOperazioniMaterialiUtilizzati.Leggenda:

                        // These hex colours are the same ones used for the three row groups in
                        // LoadListaArticoli; change them together so the legend stays accurate.
                        Page_Leggenda leggenda = new Page_Leggenda(new List<Leggenda>() {
                            new Leggenda(){colorHex ="#45ff2f", Descrizione = "Articoli confermati", Title ="Articoli confermati", Image =""},
                            new Leggenda(){colorHex ="#0074b3", Descrizione = "Articoli previsti. Aggiunti in automatico quando si inserisce uno o piu interventi." ,Title ="Articoli previsti", Image =""},
                            new Leggenda(){colorHex ="#ffba00", Descrizione = "Articoli da confermare. Verrano confermati quando terminerà l'intervento.".ToString(), Title ="Articoli da confermare", Image =""}
                        }
                        );

                        // The legend popup is opened without an OnClose subscription, so closing
                        // it does not reload the list.
                        pageModalBase = MasterDetail.RootPage.NavigateToPopup(leggenda, false,true);

                        break;
                    case EnOperazioniMaterialiUtilizzati.Elimina:
                        break;
                    case EnOperazioniMaterialiUtilizzati.LetturaBarcode:
                        break;
                    default:
                        break;
                }
            };

            ControlBar.Children.Add(controlMenu);
        }

        /// <summary>
        /// Returns the bar buttons in display order: any Salva items first, then Aggiungi and
        /// Leggenda.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> items = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            //La chiamata è in corso allora hai la possibilita di inserire articoli nella lista
            if (Chiamata != null)
            {
                // Saving needs at least one article and a call in state InCorso; otherwise no save
                // button appears, and the Salva branch in LoadControlMenu cannot be reached.
                if (Articoli != null && Articoli.Count > 0 && Chiamata.StatoChiamata == EnStatoChiamata.InCorso)
                {
                    items.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                    {
                        BackgroundColor = Color.Transparent,
                        IconImage = "ico_menu_salva.png",
                        Text = MasterDetail.App.BL.Get_LabelText(this, "SalvaArticolo", "Salva"),
                        Operazione = EnOperazioniMaterialiUtilizzati.Salva
                    });
                }
            }

            if (RiparazioneDetail != null)
            {
                // The same rule for repairs, which use the state InEsecuzione.
                if (Articoli != null && Articoli.Count > 0 && RiparazioneDetail.StatoRiparazione == EnStatoRiparazione.InEsecuzione)
                {
                    items.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                    {
                        BackgroundColor = Color.Transparent,
                        IconImage = "ico_menu_salva.png",
                        Text = MasterDetail.App.BL.Get_LabelText(this, "SalvaArticolo", "Salva"),
                        Operazione = EnOperazioniMaterialiUtilizzati.Salva
                    });
                }
            }

            if (VisitaManutenzione != null)
            {
                // The same rule for visits, using the visit's own InCorso state.
                if (Articoli != null && Articoli.Count > 0 && VisitaManutenzione.StatoVisita == EnStatoVisitaManutenzione.InCorso)
                {
                    items.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                    {
                        BackgroundColor = Color.Transparent,
                        IconImage = "ico_menu_salva.png",
                        Text = MasterDetail.App.BL.Get_LabelText(this, "SalvaArticolo", "Salva"),
                        Operazione = EnOperazioniMaterialiUtilizzati.Salva
                    });
                }
            }

            // Aggiungi is always offered, whatever the state, even when the list is empty.
            items.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
            {
                BackgroundColor = Color.Transparent,
                IconImage = "ico_menu_aggiungi.png",
                Text = MasterDetail.App.BL.Get_LabelText(this, "AggiungiArticolo", "Aggiungi"),
                Operazione = EnOperazioniMaterialiUtilizzati.Aggiungi
            });

            items.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
            {
                BackgroundColor = Color.Transparent,
                IconImage = "Ico_Leggenda.png",
                Text = MasterDetail.App.BL.Get_LabelText(this, "LeggendaArticolo", "Leggenda"),
                Operazione = EnOperazioniMaterialiUtilizzati.Leggenda
            });

            // Always holds at least the two fixed items, so the control bar is never empty.
            return items;
        }

        #endregion
    }
}
