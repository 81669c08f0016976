/*
 * Shows a searchable list of elevator installations, with pull-to-refresh, and opens an
 * installation's detail popup when a row is tapped. init builds the list and an empty layout.
 * OnLoad calls Load(false), which creates the search bar and its events and builds two filters
 * from device parameters: the search type and a switch for showing cancelled installations. Later
 * triggers call Load(true): a search request, typing when live search is on, closing the filter
 * menu, pull-to-refresh, or OnRefresh. Each load reads both filters back from the menu, queries
 * the installations, saves both choices as device parameters and rewrites the placeholder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.GaltaZa.BL.Model;
using System.ServiceModel;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ElevApp.Model;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_ElencoImpianti : ContentPage, IPage, IPageModal
    {
        private ListView listimpianti;
        private RenbeRex.GaltaZa.Control.Searchfilter Search;
        /// <summary>
        /// Value of the chosen search entry, "0" to "6", refreshed on every Load and passed to the
        /// query.
        /// </summary>
        private string TypeSearch;
        private string ResultPlaceholder;
        private List<RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem> ListValue;
        /// <summary>
        /// Whether cancelled installations are included; set from the saved parameter in
        /// Search_Filtri, then from the switch on each Load, and passed to Get_ElencoImpianti.
        /// </summary>
        private bool? ResultImpCess;
        private StackLayout detail;

        public Page_ElencoImpianti()
        {
            InitializeComponent();
            init();
        }

        public void init()
        {
            Title = App.BL.Get_LabelText(this, "Title", "Ricerca impianti");
            Style = AppStyle.PageStyle;

            string SelectedValue = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.Filter_Elevator_Search, EnDeviceParameterFuncion.ElencoImpianti);

            #region Lista Ricerca Impianti

            listimpianti = new ListView { HasUnevenRows = true, ItemTemplate = new DataTemplate(typeof(Control_ElencoImpianti)) };
            listimpianti.ItemTapped -= Listimpianti_ItemTapped;
            listimpianti.ItemTapped += Listimpianti_ItemTapped;

            #region refresh attivo

            listimpianti.IsPullToRefreshEnabled = true;
            // The property getter builds a new Command on each read; the list keeps the one read
            // here.
            listimpianti.RefreshCommand = RefreshCommand;

            #endregion

            #endregion

            detail = new StackLayout() { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };

            this.Content = detail;
        }

        private void Search_SearchDigi(object text)
        {
            // Reloads while typing only when live search is enabled.
            if (Search.SearchTextChanged) Load(true);
        }

        #region Filtri

        private void Search_Filtri()
        {
            Search.DataSourceFiltri = new List<ControlMenu_Filtri>();
            ListValue = new List<RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem>();
            ListValue.Add(new RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem() { Text = App.BL.Get_LabelText(this, "FiltriElencoImpianti_TuttiCampi", "Tutti campi"), Value = "0" });
            ListValue.Add(new RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem() { Text = App.BL.Get_LabelText(this, "FiltriElencoImpianti_Codice", "Codice"), Value = "1" });
            ListValue.Add(new RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem() { Text = App.BL.Get_LabelText(this, "FiltriElencoImpianti_Indirizzo", "Indirizzo"), Value = "2" });
            ListValue.Add(new RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem() { Text = App.BL.Get_LabelText(this, "FiltriElencoImpianti_Localita", "Localita"), Value = "3" });
            ListValue.Add(new RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem() { Text = App.BL.Get_LabelText(this, "FiltriElencoImpianti_Agente", "Agente"), Value = "4" });
            ListValue.Add(new RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem() { Text = App.BL.Get_LabelText(this, "FiltriElencoImpianti_Ubicazione", "Ubicazione"), Value = "5" });
            ListValue.Add(new RenbeRex.GaltaZa.BL.Model.PageSearch_ListItem() { Text = App.BL.Get_LabelText(this, "FiltriElencoImpianti_Cliente", "Cliente"), Value = "6" });

            string SelectedValue = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.Filter_Elevator_Search, EnDeviceParameterFuncion.ElencoImpianti);
            // An empty stored value falls back to "0", all fields. A value outside "0" to "6"
            // makes FirstOrDefault return null and the Text read below throw.
            if (string.IsNullOrEmpty(SelectedValue)) SelectedValue = "0";
            Search.DataSourceFiltri.Add(new ControlMenu_Filtri()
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

            // Convert.ToBoolean gives false for a null string and parses "True" or "False". The
            // value is saved by Load as ResultImpCess.ToString(), so "True" round-trips to true.
            // Any other text throws FormatException.
            ResultImpCess = Convert.ToBoolean(App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.Filter_Elevator_ShowCancelled, EnDeviceParameterFuncion.ElencoImpianti));

            Search.DataSourceFiltri.Add(new ControlMenu_Filtri()
            {
                BackgroundColor = Color.White,
                Descrizione = "Visualizza impianti cessati",
                Text = "",
                Pagina = this,
                TipoFiltro = EnOperazioneFiltri.Switch_info,
                Id = "VisImpCess",
                ShowIconInfoInSwitchInfo = true,
                SelectValue = ResultImpCess.Value
            });
        }

        #endregion

        private void Search_iniziaRicercaEvent()
        {
            Load(true);
        }

        #region refresh
        public ICommand RefreshCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The spinner stays on while Load runs inside RefreshData and is cleared after
                    // it returns.
                    listimpianti.IsRefreshing = true;

                    await RefreshData();

                    listimpianti.IsRefreshing = false;
                });
            }
        }

        public ModalPage pageModalBase { get; set; }

        private async Task RefreshData()
        {
            Load(true);
        }

        public void OnRefresh()
        {
            Load(true);
        }

        #endregion

        private void Listimpianti_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The item is cast to ModelBase to read CompanyCode; the popup is opened with the
            // code, address and company code.
            Page_Impianto_Dettaglio Impianto = new Page_Impianto_Dettaglio(((RenbeRex.ElevApp.Model.Elevator_ListItem)e.Item).Code, ((RenbeRex.ElevApp.Model.Elevator_ListItem)e.Item).Address, ((RenbeRex.Global.Model.ModelBase)(RenbeRex.ElevApp.Model.Elevator_ListItem)e.Item).CompanyCode);
            Impianto.pageModalBase = RootPage.NavigateToPopup(Impianto); 
        }

        /// <summary>
        /// Search exists only after a call with Reload false, so OnLoad must run before any reload
        /// path.
        /// </summary>
        public void Load(bool Reload)
        {
            if (!Reload)
            {
                Search = new RenbeRex.GaltaZa.Control.Searchfilter
                {
                    Placeholder = App.BL.Get_LabelText(this, "ElencoImpianti_Ricerca", @"Ricerca impianti [ID1]").Replace("[ID1]", ResultPlaceholder),
                    VisibleFilters = true,
                    SearchTextChanged = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.Filter_Client_SearchTextChanged, EnDeviceParameterFuncion.ElencoClienti) == "1",
                    TextFiltri = "Ricerca Impianti"
                };

                Search.iniziaRicercaEvent += Search_iniziaRicercaEvent;

                Search.SearchDigi += Search_SearchDigi;

                Search.ClosedPage += Search_ClosedPage1;

                detail.Children.Add(Search);

                detail.Children.Add(listimpianti);

                // Must run before the reads below, which expect both the "RicercaPer" and
                // "VisImpCess" entries to exist.
                Search_Filtri();
            }
            TypeSearch = ((PageSearch_ListItem)Search.DataSourceFiltri.Where(M => M.Id == "RicercaPer").FirstOrDefault().SelectValue).Value;

            object FiltroImpSost = Search.DataSourceFiltri.Where(M => M.Id == "VisImpCess").FirstOrDefault().SelectValue;

            // A null switch value keeps the previous ResultImpCess instead of overwriting it.
            if (FiltroImpSost != null) ResultImpCess = Convert.ToBoolean(FiltroImpSost);

            #region Visualizzazione Impianti con parametro

            if (Search.Text != null)
            {
                listimpianti.ItemsSource = Get_ElencoElevators(TypeSearch, Search.Text);
            }
            else
            {
                // Unlike the customer list, an empty search keeps the chosen type.
                listimpianti.ItemsSource = Get_ElencoElevators(TypeSearch, "");
            }

            #endregion

            ResultPlaceholder = ListValue.Where(M => M.Value.ToString() == TypeSearch).FirstOrDefault().Text;

            if (TypeSearch != null) App.BL.Set_DeviceParameter(EnDeviceParameter.Filter_Elevator_Search, TypeSearch, EnDeviceParameterFuncion.ElencoImpianti);

            // Saving through ToString writes "True" or "False", which Search_Filtri parses on the
            // next first load.
            if (ResultImpCess != null) App.BL.Set_DeviceParameter(EnDeviceParameter.Filter_Elevator_ShowCancelled, ResultImpCess.ToString(), EnDeviceParameterFuncion.ElencoImpianti);

            // For type "5" this gives "Ricerca Impianti per Ubicazione" when the label lookup
            // returns the given default text.
            Search.Placeholder = App.BL.GetLabelText(this.ToString(), "ElencoImpianti_Ricerca", @"Ricerca Impianti per [ID1]").Replace("[ID1]", ResultPlaceholder);
        }
        private void Search_ClosedPage1(List<ControlMenu_Filtri> source)
        {
            Load(true);
        }

        public void OnLoad()
        {
            Load(false);
        }

        private void Popup_OnClose()
        {
            OnRefresh();
        }

        private List<Elevator_ListItem> Get_ElencoElevators(string Typesearch, string filter)
        {
            List<Elevator_ListItem> ListItem = App.BL.Client.client_Elevators.Get_ElencoImpianti(Typesearch, filter, ResultImpCess);

            // Ends RootPage's loading state after every fetch.
            RootPage.EndLoading();

            return ListItem;
        }

        public void OnInit()
        {
            // Calling init again builds a new list and layout and replaces Content; Search is
            // added to a layout only by a Load(false) call.
            init();
        }
    }
}
