/*
 * Shows mounting orders in a pull-to-refresh list built in code, with an add button below it. Load
 * fills the list from the mounting-order search using fixed arguments. Pull-to-refresh, OnLoad,
 * OnRefresh and popup close all reload through Load. Tapping an item or the add button opens a
 * popup page, and closing that popup reloads the list. Init must run before Load, because Load
 * uses the ListView that Init creates.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using System.Windows.Input;
using RenbeRex.ElevApp.Model;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_Montaggi : ContentPage, IPage
    {
        ListView viewList;
        ModalPage PopupChiamataDetail;

        public Page_Montaggi()
        {
            InitializeComponent();
            Init();
        }

        public void OnLoad()
        {
            Load();
        }

        public ICommand RefreshCommand
        {
            get
            {
                // Each read of the property builds a new Command; Init reads it once. The spinner
                // is cleared only after the reload returns.
                return new Command(async () =>
                 {
                     viewList.IsRefreshing = true;

                     await RefreshData();

                     viewList.IsRefreshing = false;
                 });
            }
        }

        private async Task RefreshData()
        {

            // Runs without awaiting anything, so the task is already complete when it returns.
            Load();
        }

        public void Init()
        {
            Title = App.BL.Get_LabelText(this, "Title", "Montaggi");
            Style = AppStyle.PageStyle;

            //List
            viewList = new ListView
            {
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(typeof(Control_Montaggi))
            };

            // Removing before adding keeps a single subscription if Init runs more than once.
            viewList.ItemTapped -= Vetlist_ItemTapped;
            viewList.ItemTapped += Vetlist_ItemTapped;

            //Layout
            var stack = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, BackgroundColor = RenbeRex.GaltaZa.Control.AppStyle.PageBG_color };

            stack.Children.Add(viewList);

            var btnAdd = new Button();
            App.BL.Get_LabelText(this, btnAdd, "btnAdd", "+");
            btnAdd.Clicked += BtnAdd_Clicked;
            stack.Children.Add(btnAdd);

            Content = stack;

            viewList.IsPullToRefreshEnabled = true;
            viewList.RefreshCommand = RefreshCommand;
        }

        void BtnAdd_Clicked(object sender, EventArgs e)
        {
            var nuovo = new Page_Chiamata_Creazione();
            PopupChiamataDetail = RootPage.NavigateToPopup(nuovo);
            // PopupChiamataDetail keeps only the latest popup; each popup gets its own close
            // subscription.
            PopupChiamataDetail.OnClose += new PageEvent(Popup_OnClose);
        }

        public void Load()
        {
            viewList.ItemsSource = App.BL.Client.client_Mounting.List_MountingOrderSearch("0", "", 0, 100);
        }

        void Vetlist_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The cast throws InvalidCastException if the list holds items of another type.
            var mountingOrderList = (MountingOrder_ListItem)e.Item;
            var dettaglio = new Page_Montaggi_Dettaglio(mountingOrderList, false);
            PopupChiamataDetail = RootPage.NavigateToPopup(dettaglio);
            PopupChiamataDetail.OnClose += new PageEvent(Popup_OnClose);
        }

        private void Popup_OnClose(Object param, bool saved, Action callback)
        {
            // Closing any popup, saved or not, refreshes the root page and then reloads this list.
            RootPage.refresh();
            InitializeComponent();
            OnRefresh();
        }

        public void OnRefresh()
        {
            this.Load();
        }
    }
}
