/*
 * Shows the entries of one zone returned by List_Condomini and lets the user search them, hide the
 * completed ones with a switch, and set a reading date kept as a device parameter. OnInit builds
 * every control and restores the saved date and switch state, so it must run before OnLoad, which
 * reads txtSearch, viewList and dtDataRilevazione. OnLoad is the common reload path: the search
 * icon, the filter popup closing, pull to refresh and the detail popup closing all end in it.
 * Tapping an entry opens Page_ElencoContatori as a popup, and closing that popup reloads this
 * page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Dependency;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ElevApp.Model;
using static RenbeRex.GaltaZa.Control.Searchfilter;
using Command = Xamarin.Forms.Command;
using EnDeviceParameter = RenbeRex.ElevApp.Model.EnDeviceParameter;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace RenbeRex.GaltaZa.Pages.LettureContatori
{
    public partial class Page_ElencoCondomini : ContentPage, IPageModal, IPage
    {
        private ListView viewList;
        /// <summary>
        /// OnInit and Get_ElencoCondomini read Descrizione and Codice from this zone, so it must be
        /// set before either runs.
        /// </summary>
        private LettureIdriche_Zona zonaSelezionata;
        Searchfilter txtSearch;
        private ModalPage PopupChiamataDetail;
        private StackLayout ControlBar;

        private LabelValue_Detail dtDataRilevazione;

        /// <summary>
        /// Holds the reading date as dd/MM/yyyy text; OnInit sets it and DataRilevazione_Selected
        /// replaces it, and each OnLoad parses it again for the label.
        /// </summary>
        private string dataRilevazione = "";

        public Page_ElencoCondomini() : this(null)
        {
            
        }

        bool EscludiCondominiCompletati;
        bool EscludiCondominiNonCompletati;

        public Page_ElencoCondomini(LettureIdriche_Zona zonaSelezionata)
        {
            this.zonaSelezionata = zonaSelezionata;
            InitializeComponent();
        }        

        #region IPageModal
        /// <summary>
        /// Assigned by the hosting modal page; OnInit writes the subtitle through it, so it must be
        /// set before OnInit is called.
        /// </summary>
        public ModalPage pageModalBase { get; set; }


        public void OnInit()
        {
            Style = AppStyle.PageStyle;

            this.Title = App.BL.Get_LabelText(this,"Title", "Elenco Condomini");
            pageModalBase.subTitlePage = App.BL
                .Get_LabelText(this, "SubTitle", "Selezionare il condominio della zona [ZONA]")
                .Replace("[ZONA]", zonaSelezionata.Descrizione);


            // The date is kept day-first as dd/MM/yyyy, and it is read back with that same exact
            // format, so the day and month keep their places under any culture.
            string _dataRilevazione = App.BL.Get_DeviceParameter(EnDeviceParameter.UltimaDataRilevazioneConsumi,
                EnDeviceParameterFuncion.LetturaIdrici);

            if (!string.IsNullOrEmpty(_dataRilevazione))
            {
                dataRilevazione = _dataRilevazione;
                // The parsed value is not kept, but ParseExact throws FormatException when the
                // saved text does not match dd/MM/yyyy, so a malformed saved date stops OnInit
                // here.
                var _data = DateTime.ParseExact(dataRilevazione, "dd/MM/yyyy", CultureInfo.CurrentCulture);
            }
            else
            {
                // With no saved date, today is used and saved at once. The "/" in the format is
                // the current culture's date separator, so writing and reading match only while
                // the culture stays the same.
                dataRilevazione = DateTime.Now.ToString("dd/MM/yyyy");
                App.BL.Set_DeviceParameter(EnDeviceParameter.UltimaDataRilevazioneConsumi, DateTime.ParseExact(dataRilevazione, "dd/MM/yyyy", CultureInfo.CurrentCulture).ToString("dd/MM/yyyy"),
                    EnDeviceParameterFuncion.LetturaIdrici);
            }

            // The label starts with the date as text; OnLoad later replaces its Value with the
            // parsed DateTime, which DtDataRilevazione_Tapped reads back.
            dtDataRilevazione = new LabelValue_Detail("Data Rilevazione ", dataRilevazione, "dtDataRilevazione", this, true);

            ControlBar = new StackLayout {
               
                HeightRequest = 80,
              
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal,
            };

            StackLayout _viewlayout = new StackLayout
            {

                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            #region Card Contatori

            viewList = new ListView
            {
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(typeof(Control_ElencoCondomini)),
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            #endregion

            

            txtSearch = new Searchfilter();
            txtSearch.DataSourceFiltri = Get_ListControlFiltri();
            txtSearch.SearchDigi += TxtSearch_SearchDigi;
            txtSearch.iniziaRicercaEvent += TxtSearch_iniziaRicercaEvent;
            txtSearch.ClosedPage += TxtSearch_ClosedPage;
            // Searching on every text change is turned on only when the saved device parameter is
            // exactly "1"; any other value leaves it off.
            txtSearch.SearchTextChanged = (App.BL.Get_DeviceParameter(EnDeviceParameter.RicercaFiltro_TextChange, EnDeviceParameterFuncion.RicercaFiltri) == "1");


            _viewlayout.Children.Add(txtSearch);

            _viewlayout.Children.Add(dtDataRilevazione);

            _viewlayout.Children.Add(viewList);
            _viewlayout.Children.Add(ControlBar);

            // Removing the handler before adding it keeps a single subscription if OnInit runs
            // again on the same page.
            viewList.ItemTapped -= ViewList_ItemTapped;
            viewList.ItemTapped += ViewList_ItemTapped;

            // pull to refresh support
            viewList.IsPullToRefreshEnabled = true;
            viewList.RefreshCommand = RefreshCommand;
            Content = _viewlayout;
        }

        private void TxtSearch_ClosedPage(List<ControlMenu_Filtri> source)
        {
            OnLoad();
        }

        private void TxtSearch_iniziaRicercaEvent()
        {
            OnLoad();
        }

        private void TxtSearch_SearchDigi(object text)
        {

            // The search control passes its text as an object, so ToString gives the filter string
            // used for List_Condomini.
            viewList.ItemsSource =
                Get_ElencoCondomini(text.ToString());
        }

        private void TxtSearch_TextChange(string value)
        {
            viewList.ItemsSource =
                Get_ElencoCondomini(value);
        }

        private void PopupChiamataDetail_OnClose(object param, bool saved, Action callback)
        {
        }

        #endregion

        #region ControlMenu

        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> items = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            // The menu has only the Avanti item, so only that case of the switch in
            // LoadControlMenu can be reached from this list.
            items.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
            {
                BackgroundColor = Color.Transparent,
                IconImage = "ico_menu_avanti.png",
                Operazione = EnOperazioniCondomini.Avanti,
                Text = App.BL.Get_LabelText(this, EnOperazioniCondomini.Avanti.ToString(), "Avanti")
            });

           
            return items;
        }

        #endregion

        #region Filtri


        List<ControlMenu_Filtri> Get_ListControlFiltri()
        {
            return new List<ControlMenu_Filtri>()
            {

                new ControlMenu_Filtri()
                {
                 // SelectValue is restored from the "1"/"0" that OnLoad saves, so the switch keeps
                 // its last state between visits to the page.
                 ShowIconInfoInSwitchInfo = false,
                 Text=App.BL.GetLabelText(this.ToString(),"Filtri_EscludiContatoriLetti","Escludi condomini completati"),
                 Descrizione = "Escludi condomini completati",
                 Id = "EscludiCondominiCompletati",
                 Pagina = this,
                 TipoFiltro = EnOperazioneFiltri.Switch_info,
                 SelectValue = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.RadioEscludiCondominiCompletati,
                     EnDeviceParameterFuncion.LetturaIdrici)   == "1"

                },
            };
        }
        #endregion

        public void OnLoad()
        {
            // The text in the search box stays applied when the list is loaded again (search icon,
            // filter popup, refresh).
            viewList.ItemsSource = Get_ElencoCondomini(txtSearch.Text ?? "");
            // This entry is the one built in Get_ListControlFiltri and set on txtSearch in OnInit,
            // so FirstOrDefault finds it and its SelectValue holds a bool.
            EscludiCondominiCompletati = (bool)txtSearch.DataSourceFiltri.Where(M => M.Id == "EscludiCondominiCompletati").FirstOrDefault().SelectValue;


            // The switch state is saved as "1" or "0" on every load, which Get_ListControlFiltri
            // reads when the page is built next time.
            App.BL.Set_DeviceParameter(EnDeviceParameter.RadioEscludiCondominiCompletati, EscludiCondominiCompletati?"1":"0",
              EnDeviceParameterFuncion.LetturaIdrici);


            dtDataRilevazione.Value = DateTime.ParseExact(this.dataRilevazione, "dd/MM/yyyy", CultureInfo.CurrentCulture);

            // OnLoad runs many times, so the tap handler is removed and added again to avoid
            // stacking duplicate subscriptions.
            dtDataRilevazione.Tapped -= DtDataRilevazione_Tapped;
            dtDataRilevazione.Tapped += DtDataRilevazione_Tapped;
        }

        private void DtDataRilevazione_Tapped()
        {
            // Value holds the DateTime set in OnLoad or in DataRilevazione_Selected, so the picker
            // opens on the date now shown.
            var date = Convert.ToDateTime(dtDataRilevazione.Value);
            App.BL.SystemUtility.OpenDatePicker(date, DataRilevazione_Selected);
        }

        private void DataRilevazione_Selected(DateTime date)
        {

            // The chosen date is saved first so the next OnInit restores it, then the field and
            // the label are updated so a later OnLoad parses the same day.
            App.BL.Set_DeviceParameter(EnDeviceParameter.UltimaDataRilevazioneConsumi,
                Convert.ToDateTime(date).ToString("dd/MM/yyyy"), EnDeviceParameterFuncion.LetturaIdrici);
            dataRilevazione = date.Date.ToString("dd/MM/yyyy");
            dtDataRilevazione.Value = date;
            dtDataRilevazione.ValueText = date.Date.ToString("dd/MM/yyyy");
        }

        public void LoadControlMenu()
        {
            Chiamata_ControlMenu menu_control = new Chiamata_ControlMenu(GetControlMenuItems());
            menu_control.Tapped += (sender, e) =>
            {
                // Operazione is cast to EnOperazioniCondomini, so each menu item must carry a
                // value of that enum.
                switch ((EnOperazioniCondomini)e.Item.Operazione)
                {
                    case EnOperazioniCondomini.Annulla:
                        Annulla();
                        break;
                    case EnOperazioniCondomini.Avanti:
                        Avanti();
                        break;
                }
            };
            ControlBar.Padding = 1;
            ControlBar.Children.Clear();
            ControlBar.Children.Add(menu_control);
            ControlBar.BackgroundColor = Color.White;
        }


        void Avanti()
        {
           
        }

        void Annulla()
        {

        }

        public ICommand RefreshCommand
        {
            get
            {
                // Each get builds a new Command. IsRefreshing is set around the reload so the pull
                // indicator disappears once OnLoad returns.
                return new Command(async () =>
                {
                    viewList.IsRefreshing = true;
                    await RefreshData();
                    viewList.IsRefreshing = false;
                });
            }
        }

        /// <summary>
        /// Nothing is awaited here, so the reload runs synchronously on the caller's thread.
        /// </summary>
        async Task RefreshData()
        {
            OnLoad();
        }

        private void ViewList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var page = 
                new Page_ElencoContatori((LettureIdriche_Condominio) e.Item);

            // The handler is attached to each new popup that a tap creates, so closing any of them
            // reloads this list.
            PopupChiamataDetail = RootPage.NavigateToPopup(page);
            PopupChiamataDetail.OnClose += Popup_OnClose;
        }
        private void Popup_OnClose(object param, bool saved, Action callback)
        {
            // After the detail popup closes, the root page is refreshed, the XAML is loaded again
            // and the list is rebuilt with the current search text and switch.
            RootPage.refresh();
            InitializeComponent();
            OnRefresh();
        }

        public void OnRefresh()
        {
            OnLoad();
        }

        private List<LettureIdriche_Condominio> Get_ElencoCondomini(string filter)
        {

            // The switch is read again here because this method is also called directly from the
            // search events without OnLoad.
            EscludiCondominiCompletati = (bool)txtSearch.DataSourceFiltri.Where(M => M.Id == "EscludiCondominiCompletati").FirstOrDefault().SelectValue;


            // Gets the zone's entries matching the filter text; the first argument is passed to
            // List_Condomini as the literal "0".
            var data = App.BL.Client.client_LettureIdriche
                .List_Condomini("0", zonaSelezionata.Codice, filter);

            // With the switch on, the result is replaced by the zone's non-completed list, which
            // takes no filter argument, so only the buildings the filter found above are kept.
            if (EscludiCondominiCompletati)
            {
                // Example: the filter gives codes A, B and C and the zone's non-completed list
                // holds A, C and D, so the result is A and C, in the order of the non-completed
                // list.
                data =
                    App.BL.Client.client_LettureIdriche.Get_Elenco_CondominiNonCompletati(zonaSelezionata.Codice)
                        .Where(M => data.Any(d => d.Codice == M.Codice)).ToList();
            }


            // The loading indicator is ended on every fetch, including the ones started from the
            // search box.
            RootPage.EndLoading();

            return data;


        }

        private void Adminlbl_onClick(object source)
        {
           
        }


        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            OnLoad();
        }

    }
}
