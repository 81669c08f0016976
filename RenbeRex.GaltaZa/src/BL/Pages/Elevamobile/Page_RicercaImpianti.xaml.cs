/*
 * A Xamarin.Forms page for searching installations. OnInit builds the page content from a loading
 * indicator and a Searchfilter control. The search handlers either pass the filter text to Load or
 * query the data context for a matching list. A tapped row is handed to subscribers of
 * selectedItem before the hosting modal closes. OnInit must run before OnLoad or any search
 * handler, because they all read Search, which is null until then.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ZenteniaMobile.Model;
using System.Collections.Generic;
using Xamarin.Forms;
using Impianto = RenbeRex.GaltaZa.BL.DataModel.Impianto;
using Lista_Impianto_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_RicercaImpianti : ContentPage, Base.IPage, Base.IPageModal
    {
        #region Page lifecycle
        public ModalPage ModalPageBase { get; set; }
        static Impianto retObject { get; set; }
        StackLayout icoLoading;
        RenbeRex.GaltaZa.Control.Searchfilter Search;
        List<PageSearch_ListItem> ListValue;
        string ResultPlaceholder;
        string TypeSearch;

        public event SelectedItem selectedItem;

        public Page_RicercaImpianti()
        {
            InitializeComponent();
        }

        public void OnInit()
        {
            this.Title = MasterDetail.App.BL.Get_LabelText(this, "Title", "Ricerca impianti");

            icoLoading = MasterDetail.RootPage.InitLoading();

            Search = new RenbeRex.GaltaZa.Control.Searchfilter();

            // The loading indicator sits above the search control in one vertical stack, which
            // replaces the scroll view's content.
            scrollContent.Content = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = { icoLoading ,Search }
            };
        }
        private void Search_ClosedPage()
        {
            Load(Search.Text);
        }

        private void Search_SearchDigi(object text)
        {
            // A reload happens only while the control's SearchTextChanged flag is set; otherwise
            // the event is ignored.
            if (Search.SearchTextChanged)
                Load(text.ToString());
        }
        private void Search_iniziaRicercaEvent()
        {
        }

        public ModalPage pageModalBase { get; set ; }

        public void Load(string search)
        {
        }

        private void List_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // With no subscriber the selection is ignored and the modal stays open.
            if (selectedItem != null)
            {
                // A deselection leaves SelectedItem null, which the cast passes on as null.
                selectedItem((PageSearch_ListItem)e.SelectedItem, null);
                if(ModalPageBase != null)
                    ModalPageBase.Close();
            }
        }
        #endregion

        private void Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Search.SearchTextChanged)
                list.ItemsSource = Get_ElencoImpianti(TypeSearch, e.NewTextValue);
        }

        private List<Lista_Impianto_Item> Get_ElencoImpianti(string typeSearch, string filter)
        {
            // Passes the search type and filter through unchanged, with both trailing arguments
            // fixed at 0.
            return MasterDetail.App.BL.DataContext.Lista_Impianto_Item.Get_ElencoImpianti(typeSearch, filter, 0, 0);
        }

        public void OnLoad()
        {
            Load(Search.Text);
        }
    }
}
