/*
 * Shows a searchable list of administrators, with a "search by" filter menu above it, and opens a
 * detail popup when a row is tapped. The constructor builds the list and an empty StackLayout.
 * OnLoad then creates the Searchfilter, places it and the list in that layout, and builds the
 * filter options. Each later search, typed text, menu close or refresh calls Load(true), which
 * reads the chosen search type, fetches the list, stores the type as a device parameter and
 * rewrites the placeholder. Load(false) has to run before any reload, because Search and ListValue
 * are created there.
 */
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ElevApp.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_ElencoAmministratori : ContentPage, RenbeRex.GaltaZa.Base.IPage
    {
        private ListView listaAmministratori;
        private RenbeRex.GaltaZa.Control.Searchfilter Search;
        private StackLayout detail;
        /// <summary>
        /// Holds the Value of the selected filter item, one of "0" to "3". It is set by Load and
        /// reused by Search_TextChanged.
        /// </summary>
        private string TypeSearch;
        private string ResultPlaceholder;
        public List<PageSearch_ListItem> ListValue { get; private set; }

        public Page_ElencoAmministratori()
        {
            InitializeComponent();
            init();
        }

        public void init()
        {

            this.Title = App.BL.Get_LabelText(this, "Title", "Ricerca amministratori");

            this.Style = RenbeRex.GaltaZa.Control.AppStyle.PageStyle;

            listaAmministratori = new ListView
            {
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(typeof(Control_ElencoAmministratori))

            };
            // Removing the handler before adding it leaves a single subscription, even if the
            // public init runs again on this page.
            listaAmministratori.ItemTapped -= ListaAmministratori_ItemTapped;
            listaAmministratori.ItemTapped += ListaAmministratori_ItemTapped;

            detail = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            // detail stays empty until Load(false) adds the search bar and the list.
            Content = detail;
        }

        private void Search_Filtri()
        {
            // Each call replaces both the filter data source and ListValue, so Search must already
            // exist.
            Search.DataSourceFiltri = new List<ControlMenu_Filtri>();
            ListValue = new List<PageSearch_ListItem>();
            // The values "0" to "3" are the codes passed as TypeSearch to Get_ElencoAmministratori
            // and saved as the device parameter.
            ListValue.Add(new PageSearch_ListItem { Text = App.BL.Get_LabelText(this, "FiltriElencoAmministratori_TuttiCampi", "Tutti campi"), Value = "0" });
            ListValue.Add(new PageSearch_ListItem { Text = App.BL.Get_LabelText(this, "FiltriElencoAmministratori_Codice", "Codice"), Value = "1" });
            ListValue.Add(new PageSearch_ListItem { Text = App.BL.Get_LabelText(this, "FiltriElencoAmministratori_Indirizzo", "Indirizzo"), Value = "2" });
            ListValue.Add(new PageSearch_ListItem { Text = App.BL.Get_LabelText(this, "FiltriElencoAmministratori_Localita", "Localita"), Value = "3" });

            string SelectedValue = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.Elevapp_Ricerca_Amministratori, EnDeviceParameterFuncion.TipoDiRicerca);
            // When no type is stored, it falls back to "0", the "Tutti campi" item.
            if (string.IsNullOrEmpty(SelectedValue))
            {
                SelectedValue = "0";
            }
            // The shown text of SelectValue is looked up in ListValue by value. For example, a
            // stored "2" shows the Indirizzo label.
            Search.DataSourceFiltri.Add(new ControlMenu_Filtri
            {
                BackgroundColor = Color.White,
                Descrizione = "Ricerca per ",
                Text = "",
                Pagina = this,
                TipoFiltro = RenbeRex.GaltaZa.Model.EnOperazioneFiltri.TextBoxSearch,
                Id = "RicercaPer",
                ListValue = ListValue,
                SelectValue = new PageSearch_ListItem { Value = SelectedValue, Text = ListValue.Where(M => M.Value == SelectedValue).FirstOrDefault().Text }
            });
        }

        private void Search_SearchDigi(object text)
        {
            // Searching while typing happens only when the RicercaDigitata device parameter equals
            // "1". Otherwise the list waits for iniziaRicercaEvent.
            if (Search.SearchTextChanged)
                Load(true);
        }

        private void Search_iniziaRicercaEvent()
        {
            Load(true);
        }

        public void OnLoad()
        {
            Load(false);
        }

        public void Load(bool reload)
        {
            if (!reload)
            {
                Search = new RenbeRex.GaltaZa.Control.Searchfilter
                    {
                        Placeholder = App.BL.Get_LabelText(this, "ElencoAmministratori_Ricerca", "Ricerca amministratori [ID1]").Replace("[ID1]",""),
                        VisibleFilters = true,
                        SearchTextChanged = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.Elevapp_VisualizzazioneDati_Ricerca_Amministratori, EnDeviceParameterFuncion.RicercaDigitata) == "1",
                        TextFiltri = "Ricerca amministratori"
                    };

                // All three handlers end in Load(true).
                Search.iniziaRicercaEvent += Search_iniziaRicercaEvent;
                Search.SearchDigi += Search_SearchDigi;
                Search.ClosedPage += Search_ClosedPage1;

                this.detail.Children.Add(Search);
                this.detail.Children.Add(listaAmministratori);
            }

            // The filter list is built from the stored device parameter on the first load only, so
            // a type picked in the menu is kept on later reloads.
            if (!reload)
                Search_Filtri();

            // Reads the type from the SelectValue of the "RicercaPer" filter, which the filter
            // menu may have changed since the last load.
            TypeSearch = ((PageSearch_ListItem)Search.DataSourceFiltri.Where(M => M.Id == "RicercaPer").FirstOrDefault().SelectValue).Value;
            // A null search text is sent as an empty string.
            if(Search.Text != null)
                listaAmministratori.ItemsSource = Get_ElencoAdmi(TypeSearch,Search.Text);
            else
                listaAmministratori.ItemsSource = Get_ElencoAdmi(TypeSearch,"");

            // Finds the label of the selected type. For example, "1" gives the Codice label, which
            // is substituted into the placeholder below.
            ResultPlaceholder = ListValue.Where(M=>M.Value.ToString()==TypeSearch).FirstOrDefault().Text;
            //Set_DeviceParameter
            if (TypeSearch != null)
                App.BL.Set_DeviceParameter(EnDeviceParameter.Elevapp_Ricerca_Amministratori, TypeSearch, EnDeviceParameterFuncion.TipoDiRicerca);

            // For example, type "3" with the default text gives "Ricerca Amministratori per
            // Localita".
            Search.Placeholder = App.BL.GetLabelText(this.ToString(), "ElencoAmministratori_Ricerca", "Ricerca Amministratori per [ID1]").Replace("[ID1]", ResultPlaceholder);
        }

        private void Search_ClosedPage1(List<ControlMenu_Filtri> source)
        {
             Load(true);
        }

        void Popup_OnClose()
        {
            OnRefresh();
        }

        public void OnRefresh()
        {
            Load(true);
        }

        void Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Uses the TypeSearch stored by the last Load together with the new text.
            listaAmministratori.ItemsSource = Get_ElencoAdmi(TypeSearch, e.NewTextValue);
        }

        List<Amministrator_ListItem> Get_ElencoAdmi(string TypeSearch, string filter)
        {  
            List<Amministrator_ListItem> test = App.BL.Client.client_Administrators.Get_ElencoAmministratori(TypeSearch, filter);
            // EndLoading is called after every fetch, before the list is returned.
            RootPage.EndLoading();
            return test;
        }

        void ListaAmministratori_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Builds the detail page from the tapped item, passing null as the second argument.
            var page = new Page_AmministratoreDettaglio((Amministrator_ListItem)e.Item, null);
            // The detail page keeps the value returned by NavigateToPopup in its pageModalBase.
            page.pageModalBase = RootPage.NavigateToPopup(page);
        }
    }
}
