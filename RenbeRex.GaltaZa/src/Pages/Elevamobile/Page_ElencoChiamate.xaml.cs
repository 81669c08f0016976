/*
 * Lists calls for the selected user. A tapped call opens in a detail popup, and when the creation
 * module is enabled, a button under the list starts a new one. Unlike the certificate page, the
 * constructor runs Init itself, so the list exists as soon as the page does and OnLoad or
 * OnRefresh can fill it at once. Both popups report back through Popup_OnClose, which refreshes
 * the root page and reloads the list, so changes made in a popup show up without a manual pull.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.MasterDetail;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page_ElencoChiamate :
        ContentPage,
        IPage,
        IListPage
    {
        /// <summary>
        /// Created in Init, and Load, OnRefresh and the refresh command all replace its
        /// ItemsSource.
        /// </summary>
        ListView viewList;

        public Page_ElencoChiamate()
        {
            InitializeComponent();
            Init();
        }

        public void OnLoad()
        {
            Load();
        }

        public System.Windows.Input.ICommand RefreshCommand
        {
            get
            {
                return new Xamarin.Forms.Command(async () =>
                {
                    // The flag is set back to false only after RefreshData returns, and
                    // RefreshData runs Load synchronously, so the new list is already in place.
                    viewList.IsRefreshing = true;
                    await RefreshData();
                    viewList.IsRefreshing = false;
                });
            }
        }

        async System.Threading.Tasks.Task RefreshData()
        {
            Load();
        }

        public void Init()
        {
            Title = App.BL.Get_LabelText(this, "Title", "Chiamate");
            this.Style = Control.AppStyle.PageStyle;
            viewList = new ListView()
            {
                HasUnevenRows = true,
                ItemTemplate = new Xamarin.Forms.DataTemplate(typeof(Control_ElencoChiamate))
            };

            var btnAdd = new Xamarin.Forms.Button();
            App.BL.Get_LabelText(this, btnAdd, "btnAdd", "Nuova Chiamata");
            btnAdd.Clicked += BtnAdd_Clicked;

            // Removing before adding keeps a single tap handler if Init is ever called again.
            viewList.ItemTapped -= Vetlist_ItemTapped;
            viewList.ItemTapped += Vetlist_ItemTapped;

            Xamarin.Forms.StackLayout CountDown_stack =
                new Xamarin.Forms.StackLayout()
                {
                    VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                    BackgroundColor = Control.AppStyle.PageBG_color
                };


            CountDown_stack.Children.Add(viewList);
            // The button is added only when the call-creation module is enabled. Otherwise it is
            // created and wired but never shown.
            if (App.BL.GetModule_Enable(EnModulo.EleChiamate_Creazione))
            {
                CountDown_stack.Children.Add(btnAdd);
            }

            this.Content = CountDown_stack;

            //PULL TO REFRESH
            viewList.IsPullToRefreshEnabled = true;
            viewList.RefreshCommand = RefreshCommand;
        }

        void BtnAdd_Clicked(object sender, System.EventArgs e)
        {
            Page_Chiamata_Creazione PageChi = new Page_Chiamata_Creazione();
            // The returned popup is stored in PopupChiamataDetail, overwriting any earlier one,
            // and its OnClose is hooked so the list reloads when it closes.
            PopupChiamataDetail = RootPage.NavigateToPopup(PageChi);
            PopupChiamataDetail.OnClose += Popup_OnClose;
        }

        public void Load()
        {
            viewList.ItemsSource = Get_ElencoChiamate("");
        }

        /// <summary>
        /// Holds the most recently opened popup, whether it is a detail or a creation page.
        /// </summary>
        ModalPage PopupChiamataDetail;
        private void Vetlist_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Tapped items are cast to Lista_Chiamate_Item, the type that Get_ElencoChiamate
            // returns, and false is passed as the detail page's second argument.
            Page_Chiamata_Dettaglio PageChi = new Page_Chiamata_Dettaglio((Lista_Chiamate_Item)e.Item, false);
            PopupChiamataDetail = RootPage.NavigateToPopup(PageChi);
            PopupChiamataDetail.OnClose += Popup_OnClose;
        }

        void Popup_OnClose(object param, bool saved, System.Action callback)
        {
            // The saved flag and the callback are not read, so the root refresh and reload happen
            // on every close, including one where nothing was saved.
            RootPage.refresh();
            InitializeComponent();
            OnRefresh();
        }

        public void OnRefresh()
        {
            Load();
        }

        List<Lista_Chiamate_Item> Get_ElencoChiamate(string filter)
        {
            // Fetches the calls for App.BL.UtenteSelezionato with "0" and null as the other
            // arguments, and the filter parameter is not passed on. EndLoading is called once the
            // fetch returns.
            var retVal = App.BL.Client.client_Interventi.Get_ElencoChiamate(App.BL.UtenteSelezionato, "0", null);
            RootPage.EndLoading();
            return retVal;
        }

        public void Dispose()
        {
        }
    }
}
