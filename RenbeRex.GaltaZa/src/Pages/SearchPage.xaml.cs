/*
 * Shows a modal searchable list whose items come either from a fixed list passed in or from a
 * binding callback that turns search text into items. Calls must come in order: OnInit creates the
 * loading indicator, wires the optional filter control's events and lays out the content. OnLoad
 * then runs Load, which fills the list, hooks the text and selection events and hides the
 * indicator. Search text reaches binding from the page's own search box when there is no filter
 * control, or from the filter's Text when the filter starts a search. Selecting an item reports
 * it, together with the page Id, to selectedItem subscribers and then closes ModalPageBase.
 */
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.BL.Pages;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.Control;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using RenbeRex.GaltaZa.Base;
using Xamarin.Forms.Xaml;
using RenbeRex.GaltaZa.MasterDetail;
using SearchFilter_Closed = RenbeRex.GaltaZa.Control.SearchFilter_Closed;

namespace RenbeRex.GaltaZa.Pages
{
    public partial class SearchPage : ContentPage, IPage, IPageModal, ISearchPage

    {
        private StackLayout icoLoading;
        private Searchfilter SearchFilter;
        /// <summary>
        /// Both shorter constructors forward to the full one. This one passes a filter and hides
        /// the search box, and the other passes only the search-box flag.
        /// </summary>
        public SearchPage(string id, string titlePage, Searchfilter searchfilter) : this(id, titlePage, false, searchfilter, null)
        {
        }

        public SearchPage(string id, string titlePage, bool showSearch) : this(id, titlePage, showSearch, null, null)
        {
        }

        public SearchPage(string id, string titlePage, bool showSearch, Searchfilter searchfilter, List<PageSearch_ListItem> datasource)
        {
            this.TitlePage = titlePage;
            this.datasource = datasource;
            this.Id = id;
            this.ShowSearch = showSearch;
            InitializeComponent();
            // SearchFilter is stored after InitializeComponent, and nothing reads it until OnInit.
            SearchFilter = searchfilter;
        }

        public string Id { get; set; }
        public string TitlePage { get; set; }
        public bool ShowSearch { get; set; }
        public List<PageSearch_ListItem> datasource;

        public ModalPage ModalPageBase { get; set; }

        public void OnInit()
        {
            MasterDetail.App.BL.Get_LabelText(Id, lblTitlePagee, "lblTitlePage", TitlePage);
            lblTitlePagee.TextColor = Color.Black;
            icoLoading = RootPage.InitLoading();

            if (SearchFilter != null)
            {
                SearchFilter.IsVisible = true;

                SearchFilter.iniziaRicercaEvent += SearchFilter_iniziaRicercaEvent;

                SearchFilter.SearchDigi += SearchFilter_SearchDigi;

                SearchFilter.ClosedPage += SearchFilter_ClosedPage1;
            }

            // The built-in search box shows only when showSearch was true, and the filter-only
            // constructor passes false.
            search.IsVisible = ShowSearch;

            MasterDetail.App.BL.Get_LabelText(Id, search, "txtSearch", TitlePage);

            StackLayout content = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
            };
            content.Children.Add(icoLoading);

            // The filter control sits below the loading indicator inside the scrollable content.
            if (SearchFilter != null)
            {
                content.Children.Add(SearchFilter);
            }

            scrollContent.Content = content;
        }

        void SearchFilter_ClosedPage1(List<ControlMenu_Filtri> source)
        {
            if (searchFilter_Closed != null)
                searchFilter_Closed(source);
        }

        void SearchFilter_SearchDigi(object text)
        {
        }

        void SearchFilter_iniziaRicercaEvent()
        {
            // Re-runs binding with the filter's current text and replaces the list's items.
            // Without a binding subscriber nothing happens.
            if (binding != null)
                list.ItemsSource = binding(SearchFilter.Text);
        }

        public event SelectedItem selectedItem;

        public event IniziaRicerca IniziaRicercaEvent;

        public event DataBound binding;

        public event SearchFilter_Closed searchFilter_Closed;

        public ModalPage pageModalBase { get; set; }

        public void Load()
        {
            this.Style = AppStyle.PageStyle;
            search.Style = AppStyle.SearchStyle;

            list.HasUnevenRows = true;
            // A fixed datasource takes precedence over binding at load time.
            if (datasource != null)
            {
                list.ItemsSource = datasource;
            }
            else if (binding != null)
            {
                // Null text is turned into an empty string, so binding receives "" rather than
                // null on the first load.
                if (String.IsNullOrEmpty(search.Text))
                {
                    search.Text = "";
                }
                list.ItemsSource = binding(search.Text);
            }

            search.TextChanged += Search_TextChanged;
            list.ItemSelected += List_ItemSelected;
            // icoLoading is created in OnInit, so Load must run after OnInit.
            icoLoading.IsVisible = false;
        }

        private void List_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (selectedItem != null)
            {
                PageSearch_ListItem p = null;
                // An item of any other type is passed on as null, but the page Id is still sent.
                if (e.SelectedItem is PageSearch_ListItem)
                {
                    p = ((PageSearch_ListItem)e.SelectedItem);
                    ((PageSearch_ListItem)e.SelectedItem).IdControl = this.Id;
                }

                selectedItem(p, this.Id);


                // Only ModalPageBase is closed here. pageModalBase is a separate property that
                // this handler does not touch.
                if (ModalPageBase != null)
                    ModalPageBase.Close();
            }
        }


        private void Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            // When a filter control is present, typing in the box does nothing, because searches
            // go through the filter instead. Without one, each keystroke re-runs binding and
            // replaces even a fixed datasource. For example, typing "ab" calls binding("a") and
            // then binding("ab").
            if (SearchFilter == null && binding != null)
            {
                list.ItemsSource = binding(e.NewTextValue);
            }
        }

        public void OnLoad()
        {
            Load();
        }
    }
}
