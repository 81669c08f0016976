/*
 * Provides two labelled input controls for Xamarin.Forms pages. TextBoxEntry wraps an editable
 * Entry in bordered layouts beside an optional bold title, and it reports each text change through
 * its TextChange event. TextBoxSearch shows its value in a read-only Label next to a search icon.
 * When the control is enabled, a tap opens a SearchPage popup, optionally with a Searchfilter, and
 * the page's binding, filter-closed and selection callbacks are passed on to the control's own
 * events. The popup's modal base is stored on the page, and the Loading setter and item selection
 * both reach the popup through it, so they only affect it after a tap has opened it.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.BL.Pages;
using RenbeRex.GaltaZa.MasterDetail;
using System;
using System.Linq;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.Control
{
    /// <summary>
    /// Only the seven-argument constructor builds the views and the Entry; the shorter title-based
    /// overloads chain into it with null height, width and font size.
    /// </summary>
    public class TextBoxEntry : ContentView
    {
        Label titleLabel;
        private string v1;
        private string v2;
        private double value;
        private Entry valueTxt;
        private Color white;

        public event OnChange TextChange;

        public TextBoxEntry(string v1, double value, string v2, Color white)
        {
            this.v1 = v1;
            this.value = value;
            this.v2 = v2;
            this.white = white;
        }
        /// <summary>
        /// Passes straight through to the inner Entry, so typed characters are masked when it is
        /// true.
        /// </summary>
        public bool IsPassword
        {
            get { return valueTxt.IsPassword; }
            set { valueTxt.IsPassword = value; }
        }
        public TextBoxEntry(string Title, string Value, string Placeholder, Color BorderColor) : this(Title, Value, Placeholder, BorderColor, null, null)
        {
        }

        public TextBoxEntry(string Title, string Value, string Placeholder, Color BorderColor, int? height, int? width) : this(Title, Value, Placeholder, BorderColor, height, width, null)
        {
        }

        /// <summary>
        /// Builds the layout from the outside in. A grey container with 1 unit of bottom padding
        /// shows as a grey underline, and it holds a white horizontal row. Around the Entry sits a
        /// stack padded by 1 whose BorderColor background shows as a 1-unit border.
        /// </summary>
        public TextBoxEntry(string Title, string Value, string Placeholder, Color BorderColor, int? height, int? width, double? fontSize)
        {


            var contenitore = new StackLayout()
            {
                Padding = new Thickness(0, 0, 0, 1),
                BackgroundColor = Color.FromHex("#d7d7d7")
            };
            titleLabel = new Label();
            // A non-empty title gets a trailing colon, so "Name" is shown as "Name:".
            if (Title != "")
                titleLabel.Text = Title + ":";
            else
                titleLabel.Text = "";
            valueTxt = new Entry();
            titleLabel.FontAttributes = FontAttributes.Bold;
            valueTxt.Style = AppStyle.EditorStyle;
            if (!fontSize.HasValue)
                valueTxt.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            else
                valueTxt.FontSize = fontSize.Value;
            titleLabel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Entry));

            titleLabel.TextColor = Color.Black;
            titleLabel.HorizontalTextAlignment = TextAlignment.Start;
            titleLabel.VerticalOptions = LayoutOptions.Center;
            valueTxt.Text = Value;

            valueTxt.Style = AppStyle.TextInput_Style;
            valueTxt.HorizontalOptions = LayoutOptions.FillAndExpand;
            var mainStack = new StackLayout();

            if (!string.IsNullOrEmpty(Title))
                mainStack.Children.Add(titleLabel);

            var stk = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = 1,
                BackgroundColor = BorderColor
            };
            stk.Children.Add(valueTxt);

            mainStack.Children.Add(stk);
            var stk_Orizzontale = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.White
            };
            var stack = stk_Orizzontale;
            // KeyboardFlags.All turns on capitalization, spell checking and suggestions; callers
            // can replace it through KeyBoardType.
            valueTxt.Keyboard = Keyboard.Create(KeyboardFlags.All);
            valueTxt.VerticalOptions = LayoutOptions.Center;


            // height is only a minimum request, so the layout may still make the entry taller,
            // while width sets a fixed WidthRequest.
            if (height.HasValue)
                valueTxt.MinimumHeightRequest = height.Value;
            titleLabel.HorizontalOptions = LayoutOptions.Start;
            valueTxt.HorizontalOptions = LayoutOptions.FillAndExpand;
            titleLabel.LineBreakMode = LineBreakMode.WordWrap;
            if (width.HasValue)
            {
                titleLabel.HorizontalOptions = LayoutOptions.Start;
                stack.Orientation = StackOrientation.Horizontal;
                valueTxt.WidthRequest = width.Value;
            }

            // The handler is attached after Text was set to Value, so the initial value does not
            // raise TextChange.
            valueTxt.TextChanged += ValueTxt_TextChanged;


            if (!string.IsNullOrEmpty(Title))
                stack.Children.Add(titleLabel);
            stack.Children.Add(stk);

            contenitore.Children.Add(stack);

            this.Content = contenitore;
        }

        /// <summary>
        /// Only the new text reaches subscribers; with no subscriber the change is ignored.
        /// </summary>
        private void ValueTxt_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (TextChange != null)
                TextChange.Invoke(e.NewTextValue);
        }

        public string Text
        {
            get
            {
                return valueTxt.Text;
            }
            set
            {
                valueTxt.Text = value;
            }
        }

        public Keyboard KeyBoardType
        {
            get
            {
                return valueTxt.Keyboard;
            }

            set
            {
                valueTxt.Keyboard = value;
            }
        }
    }

    #region Textbox di ricerca

    /// <summary>
    /// The value is display-only. A choice arrives through the popup and is kept in SelectedValue,
    /// while Text only changes the shown label.
    /// </summary>
    public class TextBoxSearch : ContentView
    {
        bool loadingValue;
        /// <summary>
        /// Stores the flag and also pushes it to the open popup's modal base. Before any tap the
        /// page field is null, and the empty catch swallows the resulting exception. In that case
        /// the value is only remembered and later passed to NavigateToPopup.
        /// </summary>
        public bool Loading
        {
            get { return loadingValue; }
            set
            {
                loadingValue = value;
                try
                {
                    ((IPageModal)page).pageModalBase.Loading = value;
                }
                catch { }

            }
        }

        StackLayout ContentStackLayout;
        Image imgAction;
        Label titleLabel;
        Label valueTxt;
        string TitlePage;
        bool ShowSearch;
        bool SearchWithFilter;
        Pages.SearchPage page;
        public System.Collections.Generic.List<PageSearch_ListItem> DataSource = null;
        Searchfilter pageSearchFilter;

        public event InizioRicerca inizioRicercaEvent;
        public event SearchFilter_Closed searchFilterClosedEvent;
        public event SelectedItem itemSelectedClose;
        public string IdPopup { get; set; }
        /// <summary>
        /// The SearchFilter_* inputs are read by Load(false) when it builds the Searchfilter, so
        /// they must be set before the tap to take effect.
        /// </summary>
        public string SearchFilter_Text { get; set; }

        /// <summary>
        /// Written by Load with the Value of the option currently chosen under the "RicercaPer"
        /// filter.
        /// </summary>
        public string SearchFilter_Selected { get; set; }

        public bool SearchFilter_TextChanged { get; set; }

        public System.Collections.Generic.List<ControlMenu_Filtri> SearchFilter_DataSourceControl { get; set; }

        public event SelectedItem selectedItem;
        public event DataBound binding;

        public TextBoxSearch(bool loading, string Title, string Text, string Value, string idPopup, string titlePage, bool showSearch) : this(loading, Title, Text, Value, idPopup, titlePage, showSearch, false, null)
        {
        }
        public TextBoxSearch(bool loading, string Title, string Value, string idPopup, string titlePage, bool showSearch = true) : this(loading, Title, Value, null, idPopup, titlePage, showSearch, false, null)
        {
        }

        public TextBoxSearch(bool loading, string Title, string Value, string idPopup, string titlePage, bool showSearch, System.Collections.Generic.List<PageSearch_ListItem> dataSource) : this(loading, Title, Value, null, idPopup, titlePage, showSearch, false, dataSource)
        {
        }

        public TextBoxSearch(bool loading, string Title, string Value, string idPopup, string titlePage, bool showSearch, bool searchWithFilter) : this(loading, Title, Value, null, idPopup, titlePage, showSearch, searchWithFilter, null)
        {
        }

        /// <summary>
        /// Loading is set before any page exists, so it is only stored. A non-empty CodiceValore
        /// seeds SelectedValue with Value as its text and the code as its value, so SelectedText
        /// returns the code before any pick. For example, Value "Rome" with CodiceValore "RM" gives
        /// SelectedText "RM". Refresh at the end attaches the tap handling according to IsEnabled.
        /// </summary>
        public TextBoxSearch(bool loading, string Title, string Value, string CodiceValore, string idPopup, string titlePage, bool showSearch, bool searchWithFilter, System.Collections.Generic.List<PageSearch_ListItem> dataSource)
        {
            DataSource = dataSource;
            this.Loading = loading;
            IdPopup = idPopup;
            TitlePage = titlePage;
            ShowSearch = showSearch;
            SearchWithFilter = searchWithFilter;


            imgAction = new Image { HeightRequest = 30, Source = "ico_search.png" };

            var contenitore = new StackLayout
            {

                Padding = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.FromHex("#d7d7d7"),
                VerticalOptions = LayoutOptions.Start
            };

            if (!string.IsNullOrEmpty(Title))
                titleLabel = new Label { Text = Title + ":" };
            else
                titleLabel = new Label { Text = "" };

            valueTxt = new Label();
            titleLabel.FontAttributes = FontAttributes.Bold;

            titleLabel.HorizontalOptions = LayoutOptions.Start;
            valueTxt.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            valueTxt.TextColor = Color.Black;
            titleLabel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            titleLabel.TextColor = Color.Black;
            titleLabel.VerticalOptions = LayoutOptions.Center;
            imgAction.VerticalOptions = LayoutOptions.Center;
            imgAction.HorizontalOptions = LayoutOptions.End;
            valueTxt.Text = Value;

            if (!string.IsNullOrEmpty(CodiceValore))
            {
                SelectedValue = new PageSearch_ListItem
                {
                    Text = Value,
                    Value = CodiceValore
                };
            }

            valueTxt.BackgroundColor = Color.White;

            valueTxt.HorizontalOptions = LayoutOptions.FillAndExpand;
            valueTxt.VerticalOptions = LayoutOptions.Center;
            var S1 = new StackLayout
            {

                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Padding = 0.5,
                BackgroundColor = Color.Gray,
            };
            S1.Children.Add(valueTxt);


            ContentStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.White,
            };
            if (!string.IsNullOrEmpty(Title))
                ContentStackLayout.Children.Add(titleLabel);

            ContentStackLayout.Children.Add(S1);
            ContentStackLayout.Children.Add(imgAction);
            contenitore.Children.Add(ContentStackLayout);

            this.Content = contenitore;
            Refresh();
        }


        /// <summary>
        /// Hides the base property so that toggling it also re-runs Refresh, which attaches or
        /// clears the tap recognizers.
        /// </summary>
        public new bool IsEnabled
        {
            get { return base.IsEnabled; }
            set
            {
                base.IsEnabled = value;
                Refresh();
            }
        }

        /// <summary>
        /// When enabled, one TapGestureRecognizer is shared by the row, the icon and the value
        /// label, so a tap on any of them opens the search. When disabled, every recognizer on
        /// those three views is cleared.
        /// </summary>
        public void Refresh()
        {
            if (IsEnabled)
            {
                var tapGestureRecognizer = new TapGestureRecognizer { };
                // Load(false) runs first so that pageSearchFilter exists before it is passed to
                // the SearchPage. The modal base returned by NavigateToPopup is stored on the
                // page, and Loading and Search_selectedItem later use it to reach and close the
                // popup.
                tapGestureRecognizer.Tapped += (s, e) =>
                {
                  {
                        Load(false);
                        page = new Pages.SearchPage(IdPopup, TitlePage, ShowSearch, pageSearchFilter, DataSource);
                        page.binding += Page_binding;
                        page.selectedItem += Search_selectedItem;
                        page.searchFilter_Closed += Page_searchFilter_Closed;
                        ((IPageModal)page).pageModalBase = RootPage.NavigateToPopup(page, false, true, Loading);
                        page.IniziaRicercaEvent += Page_IniziaRicercaEvent1;
                    }
                };

                ContentStackLayout.GestureRecognizers.Add(tapGestureRecognizer);
                imgAction.GestureRecognizers.Add(tapGestureRecognizer);
                valueTxt.GestureRecognizers.Add(tapGestureRecognizer);
            }
            else
            {
                ContentStackLayout.GestureRecognizers.Clear();
                imgAction.GestureRecognizers.Clear();
                valueTxt.GestureRecognizers.Clear();
            }
        }

        /// <summary>
        /// Lets the owner supply the item list for a search text; with no handler the page receives
        /// null.
        /// </summary>
        private System.Collections.Generic.List<PageSearch_ListItem> Page_binding(string text)
        {
            if (binding != null)
                return binding.Invoke(text);
            return null;
        }

        private void Page_searchFilter_Closed(System.Collections.Generic.List<ControlMenu_Filtri> source)
        {
            if (searchFilterClosedEvent != null)
                searchFilterClosedEvent(source);

        }

        /// <summary>
        /// Ignores the page's arguments. The search text and type come from the Searchfilter, the
        /// type being the Value selected under "RicercaPer".
        /// </summary>
        private void Page_IniziaRicercaEvent1(string Text, string typeSearch, object Source)
        {
            var typeValue = ((PageSearch_ListItem)pageSearchFilter.DataSourceFiltri.Where(M => M.Id == "RicercaPer").FirstOrDefault().SelectValue).Value;

            inizioRicercaEvent(pageSearchFilter.Text, typeValue);
        }

        /// <summary>
        /// Does nothing unless SearchWithFilter is set. With Reload false it creates a fresh
        /// Searchfilter from the SearchFilter_* properties and wires its events; with Reload true
        /// it keeps the existing one. In both cases, when filters exist, it reads the chosen
        /// "RicercaPer" option and rebuilds the placeholder.
        /// </summary>
        private void Load(bool Reload)
        {
            if (SearchWithFilter)
            {
                if (!Reload)
                {
                    pageSearchFilter = new Searchfilter
                    {
                        Placeholder = SearchFilter_Text,
                        VisibleFilters = true,
                        SearchTextChanged = SearchFilter_TextChanged,
                        TextFiltri = SearchFilter_Text,

                        DataSourceFiltri = SearchFilter_DataSourceControl
                    };
                    pageSearchFilter.iniziaRicercaEvent += PageSearchFilter_iniziaRicercaEvent;
                    pageSearchFilter.SearchDigi += PageSearchFilter_SearchDigi;
                    pageSearchFilter.ClosedPage += PageSearchFilter_ClosedPage;
                }

                if (pageSearchFilter.DataSourceFiltri != null)
                {
                    SearchFilter_Selected = ((PageSearch_ListItem)pageSearchFilter.DataSourceFiltri.Where(M => M.Id == "RicercaPer").FirstOrDefault().SelectValue).Value;

                    // Maps the selected value back to its display text through the ListValue of
                    // the "RicercaPer" entry.
                    var selectItem = SearchFilter_DataSourceControl.Where(M => M.Id == "RicercaPer").FirstOrDefault().ListValue.Where(M => M.Value == SearchFilter_Selected).FirstOrDefault().Text;

                    // For example, if the label lookup returns the default template,
                    // SearchFilter_Text "Customer" with chosen option text "Code" gives "Customer
                    // per Code".
                    pageSearchFilter.Placeholder = App.BL.GetLabelText(ToString(), "TextBoxSearch_Ricerca", "[NOME] per [TIPO]").Replace("[NOME]", SearchFilter_Text).Replace("[TIPO]", selectItem);
                }
            }
        }

        private void PageSearchFilter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// The search type is read before Load(true) refreshes the placeholder. The owner is then
        /// asked to search with the filter text and that type, and nothing is raised without a
        /// subscriber.
        /// </summary>
        private void PageSearchFilter_ClosedPage(System.Collections.Generic.List<ControlMenu_Filtri> source)
        {
            var typeValue = ((PageSearch_ListItem)pageSearchFilter.DataSourceFiltri.Where(M => M.Id == "RicercaPer").FirstOrDefault().SelectValue).Value;
            Load(true);

            if (inizioRicercaEvent != null)
                inizioRicercaEvent(pageSearchFilter.Text, typeValue);

        }

        private void Page_IniziaRicercaEvent()
        {

        }

        private void PageSearchFilter_SearchDigi(object text)
        {

        }

        private void PageSearchFilter_iniziaRicercaEvent()
        {

        }

        /// <summary>
        /// The order of steps matters. selectedItem sees the item before SelectedValue changes, the
        /// popup is then closed through the stored modal base, and itemSelectedClose fires only
        /// after the close. Both events pass item.Source rather than the source argument.
        /// </summary>
        private void Search_selectedItem(PageSearch_ListItem item, object source)
        {
            selectedItem?.Invoke(item, item.Source);
            SelectedValue = item;
            ((IPageModal)page).pageModalBase.Close();
            itemSelectedClose?.Invoke(item, item.Source);

        }

        public PageSearch_ListItem SelectedValue { get; set; }

        /// <summary>
        /// Returns the Value (the code) of the selected item, not its display text, and an empty
        /// string when nothing is selected.
        /// </summary>
        public string SelectedText
        {
            get

            {
                if (SelectedValue == null)
                    return "";
                return SelectedValue.Value;
            }
        }
        /// <summary>
        /// Changes only the shown label; SelectedValue and SelectedText stay as they are.
        /// </summary>
        public string Text
        {
            get
            {
                return valueTxt.Text;
            }
            set
            {
                valueTxt.Text = value;
            }
        }

    }

    #endregion

   
}
