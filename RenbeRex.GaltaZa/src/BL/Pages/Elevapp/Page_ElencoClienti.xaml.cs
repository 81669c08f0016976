/*
 * Shows a searchable list of customers and opens a customer's detail popup when a row is tapped.
 * The constructor only builds the empty list and layout. OnLoad calls load(false), which creates
 * the search bar, wires its events, builds the "search by" filter from the saved device parameter
 * and fills the list. Every later trigger calls load(true): a search request, typing when live
 * search is on, closing the filter menu, or OnRefresh. Each load reads the chosen search type,
 * queries the customers, saves the type back to the device parameters and rewrites the
 * placeholder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.GaltaZa.BL.Model;
using System.ServiceModel;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.Control;
using RenbeRex.ElevApp.Model;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_ElencoClienti : ContentPage, IPage, IPageModal
    {
        /// <summary>
        /// Four search-type choices, with Values "0" to "3", built once by Search_Filtri; load
        /// looks up the placeholder text here by Value.
        /// </summary>
        private List<RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem> ListValue;
        private Customer_Statement_Details CustomerStatementDetails { get; set; }
        private StackLayout layout;
        private RenbeRex.GaltaZa.Control.Searchfilter search;
        /// <summary>
        /// Starts empty, so the first placeholder has nothing in place of [ID1]; load overwrites it
        /// with the chosen type's Text.
        /// </summary>
        private string ResultPlaceholder = "";
        private ListView listaClienti;

        public Amministrator_ListItem AdminItems { get; set; }

        public ModalPage pageModalBase { get; set; }

        public Page_ElencoClienti()
        {
            InitializeComponent();
            init();
        }

        public void init()
        {
            Title = App.BL.Get_LabelText(this, "Title", "Ricerca Clienti");
            Style = AppStyle.PageStyle;

            listaClienti = new ListView { HasUnevenRows = true, ItemTemplate = new DataTemplate(typeof(Control_ElencoClienti)) };
            // Removing before adding keeps a single subscription if init runs more than once.
            listaClienti.ItemTapped -= ListClienti_ItemTapped;
            listaClienti.ItemTapped += ListClienti_ItemTapped;
            layout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = AppStyle.PageBG_color
            };

            this.Content = layout;
        }

        private void Search_SearchDigi(object text)
        {
            // The search bar raises this as text changes, but the list reloads only when live
            // search was enabled through the device parameter read in load.
            if (search.SearchTextChanged) load(true);
        }

        private void Search_Filtri()
        {
            search.DataSourceFiltri = new List<ControlMenu_Filtri>();
            ListValue = new List<RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem>();

            // The Value strings are what gets stored in the device parameter and passed to the
            // customer query as the search type.
            ListValue.Add(new RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem() { Text = App.BL.Get_LabelText(this, "FiltriElencoClienti_TuttiCampi", "Tutti i campi"), Value = "0" });
            ListValue.Add(new RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem() { Text = App.BL.Get_LabelText(this, "FiltriElencoClienti_Nominativo", "Nominativo"), Value = "1" });
            ListValue.Add(new RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem() { Text = App.BL.Get_LabelText(this, "FiltriElencoClienti_Indirizzo", "Indirizzo"), Value = "2" });
            ListValue.Add(new RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem() { Text = App.BL.Get_LabelText(this, "FiltriElencoClienti_Località", "Localita"), Value = "3" });

            string SelectedValue = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.Filter_Client_Search, EnDeviceParameterFuncion.ElencoClienti);

            // A missing or empty stored value falls back to "0", the all-fields entry.
            if (string.IsNullOrEmpty(SelectedValue)) SelectedValue = "0";

            search.DataSourceFiltri.Add(new ControlMenu_Filtri()
            {
                BackgroundColor = Color.White,
                Descrizione = "Ricerca per ",
                Text = "",
                Pagina = this,
                TipoFiltro = EnOperazioneFiltri.TextBoxSearch,
                Id = "RicercaPer",
                ListValue = ListValue,
                SelectValue = new PageSearch_ListItem() { Value = SelectedValue, Text = ListValue.Where(M => M.Value == SelectedValue).FirstOrDefault().Text }
            });
        }

        private void Search_iniziaRicercaEvent()
        {
            load(true);
        }

        private void ListClienti_ItemTapped(object sender, ItemTappedEventArgs e)
        {         
            // Each row's item is expected to be a Customer_ListItem, as produced by
            // Get_ElencoClienti.
            Page_ClienteDettaglio Dettaglio = new Page_ClienteDettaglio((RenbeRex.ElevApp.Model.Customer_ListItem)e.Item);
            Dettaglio.pageModalBase = RootPage.NavigateToPopup(Dettaglio);         
        }

        public void OnLoad()
        {
            load(false);
        }

        private void Popup_OnClose()
        {
            OnRefresh();
        }

        public void OnRefresh()
        {
            load(true);
        }

        /// <summary>
        /// Every call with reload true depends on search, which only the first call with false
        /// creates, so OnLoad must run before any reload, refresh or search event.
        /// </summary>
        public void load(bool reload)
        {
            if (!reload)
            {
                search = new RenbeRex.GaltaZa.Control.Searchfilter
                {
                    Placeholder = App.BL.Get_LabelText(this, "ElencoClienti__Ricerca", @"Ricerca clienti [ID1]".Replace("[ID1]", ResultPlaceholder)),
                    VisibleFilters = true,
                    SearchTextChanged = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.Filter_Client_SearchTextChanged, EnDeviceParameterFuncion.ElencoClienti) == "1",
                    TextFiltri = "Ricerca Clienti"
                };

                search.iniziaRicercaEvent += Search_iniziaRicercaEvent;

                search.SearchDigi += Search_SearchDigi;

                search.ClosedPage += Search_ClosedPage;
                layout.Children.Add(search);
                layout.Children.Add(listaClienti);
            }

            // Runs on the first load only, so the filter list and its selection are built from the
            // saved device parameter once and a choice made in the filter menu survives reloads.
            if (!reload) Search_Filtri();

            // Reads the current choice back from the filter menu's "RicercaPer" entry, whose
            // SelectValue holds a PageSearch_ListItem, so a change made in the menu takes effect
            // here.
            string TypeSearch = ((PageSearch_ListItem)search.DataSourceFiltri.Where(M => M.Id == "RicercaPer").FirstOrDefault().SelectValue).Value;

            if (search.Text != null)
            {
                listaClienti.ItemsSource = Get_ElencoClienti(TypeSearch, search.Text);
            }
            else
            {
                // With no text yet, the query uses type "0" and an empty filter, whatever type is
                // selected.
                listaClienti.ItemsSource = Get_ElencoClienti("0", "");
            }
            search.IsVisible = true;

            ResultPlaceholder = ListValue.Where(M => M.Value.ToString() == TypeSearch).FirstOrDefault().Text;

            // Saving the type lets the next Search_Filtri restore the same selection; for example
            // choosing "3" restores "Localita".
            if (TypeSearch != null) App.BL.Set_DeviceParameter(EnDeviceParameter.Filter_Client_Search, TypeSearch, EnDeviceParameterFuncion.ElencoClienti);

            // For type "1" this gives "Ricerca clienti per Nominativo" when the label lookup
            // returns the given default text.
            search.Placeholder = App.BL.GetLabelText(this.ToString(), "ElencoClient_Ricerca", @"Ricerca clienti per [ID1]").Replace("[ID1]", ResultPlaceholder);
            
        }

        private void Search_ClosedPage(List<ControlMenu_Filtri> source)
        {
            load(true);
        }

        private List<Customer_ListItem> Get_ElencoClienti(string typeSearch, string filter)
        {
            List<Customer_ListItem> res = App.BL.Client.client_Customers.Get_ElencoClienti(typeSearch, filter);

            // Ends RootPage's loading state right after the fetch, on every call.
            RootPage.EndLoading();

            return res;
        }

        public void OnInit()
        {
           
        }
    }
}
