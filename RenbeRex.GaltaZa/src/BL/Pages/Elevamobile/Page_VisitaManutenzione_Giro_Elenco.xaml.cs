/*
 * Shows a list of maintenance-round visits, ordered by one of four criteria picked in a search
 * filter, and opens popups to view a visit or create a new one. Init builds the list, the add
 * button and the root container, then starts Loading on a parallel thread. Loading polls every
 * three seconds while the visits are still being computed and shows a message whose callback is
 * Load. The first Load with an empty container builds the Searchfilter and its filters. Every Load
 * then reads the chosen ordering, stores it as a device parameter, updates the placeholder and
 * fetches the items through Get_VisiteManutenzione_Elenco. Filter events, popup closing and
 * OnRefresh all end in Load(true), which reads Search, so Search must already exist.
 */
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Dependency;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Lista_Impianto_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_VisitaManutenzione_Giro_Elenco : ContentPage, IPage
    {
        /// <summary>
        /// Root container of the page. Load treats a container with no children as the sign that
        /// the search bar and list have not been built yet.
        /// </summary>
        StackLayout detail;
        ListView viewList;
        ModalPage PopupChiamataDetail;
        Searchfilter Search;
        /// <summary>
        /// Ordering code from 0 to 3, taken from the "OrdinaPer" filter. RefreshData reads
        /// OrdinaPer.Value, so Load must have set it first.
        /// </summary>
        int? OrdinaPer;
        /// <summary>
        /// Label of the current ordering, inserted into the search placeholder. On the first build
        /// it is still null, so Replace removes the [ID1] token until Load sets the real label
        /// further down.
        /// </summary>
        string ResultPlaceholder;
        /// <summary>
        /// The four ordering options, with values "0" to "3". They feed the selector and let Load
        /// map OrdinaPer back to its label.
        /// </summary>
        List<PageSearch_ListItem> ListValue;
        Button btnAdd;

        public Page_VisitaManutenzione_Giro_Elenco() : base()
        {

            // Init runs before Appearing is hooked, and Init already starts the background Loading
            // thread.
            InitializeComponent();
            Init();
            this.Appearing += Page_VisitaManutenzione_Giro_Elenco_Appearing;
        }

        /// <summary>
        /// Appearing is handled by the event subscribed in the constructor rather than in this
        /// override.
        /// </summary>
        protected override void OnAppearing()
        {
        }
        /// <summary>
        /// Entry point for a non-reload load, which builds the search bar the first time it runs.
        /// </summary>
        public void OnLoad()
        {
            Load();
        }

        #region Init


        public void Init()
        {
            Title = App.BL.Get_LabelText(this, "Title", "Giro di manutenzione");
            Style = AppStyle.PageStyle;
            viewList = new ListView()
            {
                HasUnevenRows = true
            };

            // Each row of the list is rendered by Control_VisiteManutenzione_Giro_Elenco, which is
            // bound to one visit item.
            viewList.ItemTemplate = new DataTemplate(typeof(Control_VisiteManutenzione_Giro_Elenco));

            btnAdd = new Button();

            App.BL.Get_LabelText(this, btnAdd, "btnAdd", "Nuova Visita");

            btnAdd.Clicked += BtnAdd_Clicked;     

            // Removing the handler before adding it keeps a repeated Init from subscribing twice.
            viewList.ItemTapped -= ViewList_ItemTapped;
            viewList.ItemTapped += ViewList_ItemTapped;


            detail = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = AppStyle.PageBG_color
            };
            // Loading blocks on Thread.Sleep while it polls, so it runs off the calling thread.
            // Content is assigned right after it starts.
            App.BL.SystemUtility.ParallelActivityThread(Loading);
            Content = detail;

            viewList.IsPullToRefreshEnabled = true;
            // Pull-to-refresh goes through RefreshCommand, which reloads only the list and leaves
            // the filters as they are.
            viewList.RefreshCommand = RefreshCommand;
        }

        #endregion

        #region ControllaFiltri

        private void Search_SearchDigi(object text)
        {
            // Typed search text reloads the list only when SearchTextChanged is on. Load turns it
            // on when the Page_Elenco_Barcode_CheckDigit device parameter equals "1".
            if (Search.SearchTextChanged)
            {
                Load(true);
            }
        }

        /// <summary>
        /// Fills the search bar with two filters: the ordering selector and a plant picker used by
        /// ordering "3".
        /// </summary>
        private void Search_Filtri()
        {

            Search.DataSourceFiltri = new List<ControlMenu_Filtri>();

            ListValue = new List<PageSearch_ListItem>();

            ListValue.Add(new PageSearch_ListItem()
            {
                Text = App.BL.Get_LabelText(this, "FiltriElencoGiroManutenzione_Data", "data prossima visita"),
                Value = "0"
            });

            ListValue.Add(new PageSearch_ListItem()
            {
                Text = App.BL.Get_LabelText(this, "FiltriElencoGiroManutenzione_posizionenota", "da ultima posizione nota"),
                Value = "1"
            });

            ListValue.Add(new PageSearch_ListItem()
            {
                Text = App.BL.Get_LabelText(this, "FiltriElencoGiroManutenzione_posizionegps", "da ultima posizione GPS"),
                Value = "2"
            });

            ListValue.Add(new PageSearch_ListItem()
            {
                Text = App.BL.Get_LabelText(this, "FiltriElencoGiroManutenzione_impiantoselezionato", "da impianto selezionato"),
                Value = "3"
            });

            List<Lista_Impianto_Item> Local_EventChiamate;

            // Initial plant list with an empty text. Search_binding repeats the same call with the
            // text the user types.
            Local_EventChiamate = App.BL.Client.client_Impianti.Get_ElencoImpianti("0", "", 2);

            List<PageSearch_ListItem> DatiImpianti = new List<PageSearch_ListItem>();

            foreach (Lista_Impianto_Item dati in Local_EventChiamate)
            {
                DatiImpianti.Add(new PageSearch_ListItem()
                {
                    Source = dati,
                    Value = dati.Codice,
                    Text = dati.IndirizzoCompleto + " (" + dati.CodiceDescrittivo + ")"
                });
            }

            string SelectedValue = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.Page_VisitaManutenzione_Giro_Elenco_OrdinaPer,
                                                                                                                        EnDeviceParameterFuncion.AppParameter);
            // With no stored ordering, the page defaults to "0", the next-visit-date ordering.
            if (string.IsNullOrEmpty(SelectedValue))
            {
                SelectedValue = "0";
            }

            // The label of the selected ordering is looked up in ListValue by its value. For
            // example, a stored "1" shows "da ultima posizione nota".
            Search.DataSourceFiltri.Add(new ControlMenu_Filtri()
            {
                BackgroundColor = Color.White,
                Descrizione = "Ordina per ",
                Text = "",
                Pagina = this,
                TipoFiltro = EnOperazioneFiltri.TextBoxSearch,
                Id = "OrdinaPer",
                ListValue = ListValue,
                SelectValue = new PageSearch_ListItem()
                {
                    Value = SelectedValue,
                    Text = ListValue.Where(M => M.Value == SelectedValue).FirstOrDefault().Text
                }
            });


            // The plant filter starts with an empty value. Case "3" of
            // Get_VisiteManutenzione_Elenco later reads the value chosen here.
            Search.DataSourceFiltri.Add(new ControlMenu_Filtri()
            {

                BackgroundColor = Color.White,
                Descrizione = "Impianto",
                Text = "Impianto",
                Pagina = this,
                TipoFiltro = EnOperazioneFiltri.TextBoxSearchWithBinding,
                Id = "IdImpianto",
                ListValue = DatiImpianti,
                SelectValue = new PageSearch_ListItem()
                {
                    Value = "",
                    Text = ""
                }

            });

        }

        private void Search_iniziaRicercaEvent()
        {
            Load(true);
        }

        private void Search_ClosedPage1(List<ControlMenu_Filtri> source)
        {
            Load(true);
        }

        #endregion

        private void BtnInLoading_Clicked(object sender, EventArgs e)
        {
            Load();
        }

        /// <summary>
        /// Each get returns a new Command that sets IsRefreshing on, awaits RefreshData and then
        /// sets it off.
        /// </summary>
        public System.Windows.Input.ICommand RefreshCommand
        {
            get
            {
                return new Command(async () => {
                    viewList.IsRefreshing = true;

                    await RefreshData();

                    viewList.IsRefreshing = false;
                });
            }
        }

        private async Task RefreshData()
        {
            // The ordering travels in the typeSearch argument. The filter and Text arguments are
            // not read by the fetch method.
            viewList.ItemsSource = this.Get_VisiteManutenzione_Elenco(0, OrdinaPer.Value.ToString(), "");
               

            
        }

        private void ViewList_Refreshing(object sender, EventArgs e)
        {
           
        }

        private void ViewList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped item is cast to Lista_VisitaManutenzione_Giro_Item and opened in the
            // detail page. Closing that popup goes to Popup_OnClose.
            Page_VisitaManutenzione_Giro_Dettaglio popup = new Page_VisitaManutenzione_Giro_Dettaglio((Lista_VisitaManutenzione_Giro_Item)e.Item, false);

            PopupChiamataDetail = RootPage.NavigateToPopup(popup);

            PopupChiamataDetail.OnClose += Popup_OnClose;
        }

        private void BtnAdd_Clicked(object sender, EventArgs e)
        {
            Page_VisitaManutenzione_Creazione popup = new Page_VisitaManutenzione_Creazione();

            PopupChiamataDetail = RootPage.NavigateToPopup(popup);

            PopupChiamataDetail.OnClose += Popup_OnClose;
            
        }

        #region Carica dati

        public void Load()
        {
            Load(false);
        }

        public void Load(bool Reload)
        {
            // The controls are added only on a first load (not a reload, empty container), so
            // later calls just refresh the data.
            if (!Reload && detail.Children.Count == 0)
            {

                Search = new Searchfilter()
                {
                    Placeholder = App.BL.Get_LabelText(this, "ElencoGiro_ricerca", "Ordina per [ID1]").Replace("[ID1]", ResultPlaceholder),
                    VisibleFilters = true,
                    SearchTextChanged = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.Page_Elenco_Barcode_CheckDigit,
                                                                    EnDeviceParameterFuncion.AppParameter) == "1" ? true : false,
                    TextFiltri = "Ricerca Impianti"
                };

                Search.iniziaRicercaEvent += Search_iniziaRicercaEvent;
                Search.SearchDigi += Search_SearchDigi;
                Search.ClosedPage += Search_ClosedPage1;
                Search.binding += Search_binding;
                detail.Children.Add(Search);
                detail.Children.Add(viewList);

                // The "new visit" button is shown only when the visit-maintenance module is
                // enabled.
                if (App.BL.GetModule_Enable( ModuleApp.APPVisitaManutenzione))
                {
                    detail.Children.Add(btnAdd);
                }

                this.Search_Filtri();
            }

            //trasformare la stringa in Int

            bool IsNull = ((PageSearch_ListItem)Search.DataSourceFiltri.Where(M => M.Id == "OrdinaPer").FirstOrDefault().SelectValue).Value == null;
            

            // A null selected value falls back to ordering 0. Otherwise the string value is
            // converted with Convert.ToInt32.
            if (!IsNull)
            {
                OrdinaPer = Convert.ToInt32(((PageSearch_ListItem)Search.DataSourceFiltri.Where(M => M.Id == "OrdinaPer").FirstOrDefault().SelectValue).Value);
            }
            else
            {
                OrdinaPer = 0;
            }

            

            if (OrdinaPer != null)
            {
                // Both branches above assign OrdinaPer, so it is always saved here. Search_Filtri
                // restores this value the next time the page is built.
                App.BL.Set_DeviceParameter(EnDeviceParameter.Page_VisitaManutenzione_Giro_Elenco_OrdinaPer, OrdinaPer.ToString(), EnDeviceParameterFuncion.AppParameter);
            }

            // Maps the code back to its label. For example, OrdinaPer 2 matches "2", so the
            // placeholder becomes "Ordina per da ultima posizione GPS".
            ResultPlaceholder = ListValue.Where(M => M.Value.ToString() == OrdinaPer.Value.ToString()).FirstOrDefault().Text;

            Search.Placeholder = App.BL.Get_LabelText(this, "ElencoGiro_ricerca", "Ordina per [ID1]").Replace("[ID1]", ResultPlaceholder);

            // OrdinaPer.ToString() becomes the typeSearch that selects the query, for example "3"
            // for the selected-plant ordering.
            List<Lista_VisitaManutenzione_Giro_Item> Dati = this.Get_VisiteManutenzione_Elenco(OrdinaPer, OrdinaPer.ToString(), "");

            viewList.ItemsSource = Dati;

            // The loading overlay is closed only when the visit computation is no longer in
            // progress. Otherwise it stays until Loading finishes.
            if (!App.BL.Client.client_Interventi.VisiteManutenzioneInLoading())
            {
                App.BL.SystemUtility.Loading_close();
            }
        }

        /// <summary>
        /// Called by the plant filter with the typed text. It returns items shaped like the initial
        /// list: Codice as the value, address plus descriptive code as the text.
        /// </summary>
        private List<PageSearch_ListItem> Search_binding(string Text)
        {
            List<Lista_Impianto_Item> Local_EventChiamate;

            Local_EventChiamate = App.BL.Client.client_Impianti.Get_ElencoImpianti("0", Text, 2);

            List<PageSearch_ListItem> Dati = new List<PageSearch_ListItem>();

            foreach (Lista_Impianto_Item itm in Local_EventChiamate)
            {
                Dati.Add(new PageSearch_ListItem()
                {
                    Source = itm,
                    Value = itm.Codice,
                    Text = itm.IndirizzoCompleto + " (" + itm.CodiceDescrittivo + ")"
                });
            }

            return Dati;
        }

        #endregion



        /// <summary>
        /// Shared between the background Loading loop and the Appearing handler, which re-shows the
        /// wait message while it is true.
        /// </summary>
        bool inLoading;
        public void Loading()
        {
            inLoading = true;
            // Leggi becomes true once any poll reports the computation as running. It stops the
            // wait message from being shown again and triggers the final message.
            bool Leggi = false;

            while (inLoading)
            {
                if (Leggi == false)
                {
                    // Shown only on the first pass, even before the first poll. Load, its
                    // callback, closes it if the computation turns out to be idle.
                    App.BL.SystemUtility.Loading(App.BL.Get_LabelText(this, "DatiAggiornati", "Sto calcolando, attendere prego...."), false, Load);
                }

                inLoading = App.BL.Client.client_Interventi.VisiteManutenzioneInLoading();
                if (inLoading)
                {
                    Leggi = true;
                    // Example: polls returning true, true, false show the wait message once, sleep
                    // 6 seconds in total, then show the "updated" message.
                    System.Threading.Thread.Sleep(3000);
                }

            }
            inLoading = false;
            // If the very first poll reports no computation, no second message is shown.
            if (Leggi)
            {
                App.BL.SystemUtility.Loading(App.BL.Get_LabelText(this, "DatiAggiornati", "Giro di manutenzione aggiornato, ricaricare la pagina"), true, Load);
            }
        }


        private void Popup_OnClose(object param, bool saved, Action callback)
        {
            // After a save, all popups are replaced by the visit list page with the saved visit's
            // detail page on top. The param is cast to VisitaManutenzioneDetail, and that list
            // page handles the detail's close.
            if (saved)
            {

                Page_VisitaManutenzione_Elenco page = new Page_VisitaManutenzione_Elenco();
                Page newpage = new Page_VisitaManutenzione_Dettaglio((VisitaManutenzioneDetail)param);


                RootPage.NavigateCloseAllPopup(page, newpage).OnClose += page.Popup_OnClose;

                App.BL.SystemUtility.LoadingDialog("", true, null, null);

                OnRefresh();
            }
            else
            {
                // Cancelled popups also reload, so the list always reflects the current server
                // state.
                OnRefresh();
            }
        }

        public void OnRefresh()
        {
            Load(true);
        }


        private void Page_VisitaManutenzione_Giro_Elenco_Appearing(object sender, EventArgs e)
        {
            // Coming back to the page while the computation is still running shows the wait
            // message again.
            if (inLoading)
            {
                App.BL.SystemUtility.Loading(App.BL.Get_LabelText(this, "DatiAggiornati", "Sto calcolando, attendere prego...."), false, Load);
            }
        }


        /// <summary>
        /// Only typeSearch affects the result. The filter and Text parameters are not read.
        /// </summary>
        private List<Lista_VisitaManutenzione_Giro_Item> Get_VisiteManutenzione_Elenco(int? filter, string typeSearch, string Text)
        {
            List<Lista_VisitaManutenzione_Giro_Item> Visite = new List<Lista_VisitaManutenzione_Giro_Item>();

            RootPage.EndLoading();

            List<Lista_VisitaManutenzione_Giro_Item> query = null;

            
            // Cases "0" to "2" differ only in the typeSearch they forward. Case "3" also passes
            // the Codice chosen in the plant filter. Any other string leaves query null.
            switch (typeSearch)
            {

                //data prossima visita
                case "0":
                    query = App.BL.Client.client_Interventi.Get_VisiteManutenzione_Giro_Elenco(typeSearch, null, null);
                    break;

                //in base all'ultima posizione nota
                case "1":
                    query = App.BL.Client.client_Interventi.Get_VisiteManutenzione_Giro_Elenco(typeSearch, null, null);
                    break;

                //in base alla posizione GPS
                case "2":
                    query = App.BL.Client.client_Interventi.Get_VisiteManutenzione_Giro_Elenco(typeSearch, null, null);
                    break;

                //in base alla posizione dell'impianto selezionato
                case "3":
                    string code = ((PageSearch_ListItem)Search.DataSourceFiltri.Where(M => M.Id == "IdImpianto").FirstOrDefault().SelectValue).Value.ToString();
                    query = App.BL.Client.client_Interventi.Get_VisiteManutenzione_Giro_Elenco(typeSearch, null, code);
                    break;

            }


            List<Lista_VisitaManutenzione_Giro_Item> Local_EventChiamate = new List<Lista_VisitaManutenzione_Giro_Item>();


            // Position-based orderings are sorted by ascending distance, and the date ordering by
            // OrderField. OrderBy is stable, so ties keep the server's order.
            if(typeSearch != "0")
            {
                //Lista con la sequenza calcolata con percosro più breve
                Local_EventChiamate = query.OrderBy(M => M.distance).ToList();
            }
            else
            {
                //Lista con la sequenza calcolata con percosro ordinata per data e per denominazione
                Local_EventChiamate = query.OrderBy(M => M.OrderField).ToList();
            }



            return Local_EventChiamate;
        }
    }
}
