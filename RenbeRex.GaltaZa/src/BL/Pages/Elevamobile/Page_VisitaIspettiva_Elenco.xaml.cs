/*
 * Shows a list of inspection visits, with each row drawn by Control_VisiteIspettive_Elenco and the
 * data fetched through App.BL.Client.client_Interventi. The constructor calls Init once to build
 * the layout. Load fills the list and is reached from OnLoad, OnRefresh and the close of any
 * popup. Tapping a row opens a detail popup, and the add button opens a creation popup. Both
 * popups are stored in PopupChiamataDetail and reload the list when they close, and pulling the
 * list down refreshes it through RefreshCommand.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ZenteniaMobile.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_VisitaIspettiva_Elenco : ContentPage, IPage
    {
        private ListView viewList;
        public Page_VisitaIspettiva_Elenco()
        {
            InitializeComponent();
            Init();
        }
        public void OnLoad()
        {
            Load();
        }

        /// <summary>
        /// Holds whichever popup was opened last; each tap or add click replaces it.
        /// </summary>
        ModalPage PopupChiamataDetail;

        public void Init()
        {
            Title = App.BL.Get_LabelText(this, "Title", "Visite ispettive");
            Style = AppStyle.PageStyle;
            viewList = new ListView { HasUnevenRows = true, ItemTemplate = new DataTemplate(typeof(Control_VisiteIspettive_Elenco)) };

            Button BtnAdd = new Button();
            App.BL.Get_LabelText(this, BtnAdd, "btnAdd", "Nuova Visita");
            BtnAdd.Clicked += BtnAdd_Clicked;


            viewList.ItemTapped -= ViewList_ItemTapped;
            viewList.ItemTapped += ViewList_ItemTapped;

            var page = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, BackgroundColor = AppStyle.PageBG_color };

            page.Children.Add(viewList);
         
            StackLayout content = page;
            // The add button is placed below the list only when the inspection-visit module is
            // enabled, so without it the page is read-only.
            if (App.BL.GetModule_Enable(EnModulo.Mo_ElevamobileVisitaIspettiva))
            {
                content.Children.Add(BtnAdd);
            }
            Content = content;

            viewList.IsPullToRefreshEnabled = true;
            // The getter builds a new Command on each read; it is read here once, so the list
            // keeps that single instance.
            viewList.RefreshCommand = RefreshCommand;
        }
        public ICommand RefreshCommand
        {
            get
            {
                return new Command(async () =>
                    {
                        // IsRefreshing is cleared after the awaited reload so the pull spinner
                        // stops once new items are set.
                        viewList.IsRefreshing = true;
                        await RefreshData();
                        viewList.IsRefreshing = false;
                    });
            }
        }

        async Task RefreshData()
        {
            viewList.ItemsSource = Get_VisiteIspettive_Elenco("", "0");
        }

        void ViewList_Refreshing(object sender, EventArgs e)
        {

        }

        void ViewList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The cast holds because ItemsSource is always set to a list of
            // Lista_VisitaIspettive_Item.
            Page_VisitaIspettiva_Dettaglio p = new Page_VisitaIspettiva_Dettaglio((Lista_VisitaIspettive_Item)e.Item);
            PopupChiamataDetail = RootPage.NavigateToPopup(p);
            
            // Subscribing after navigation ties Popup_OnClose to this specific popup instance.
            PopupChiamataDetail.OnClose += Popup_OnClose;
        }

        void BtnAdd_Clicked(object sender, EventArgs e)
        {
            Page_VisitaIspettiva_Creazione p = new Page_VisitaIspettiva_Creazione();
            PopupChiamataDetail = RootPage.NavigateToPopup(p);
            

            PopupChiamataDetail.OnClose += Popup_OnClose;
        }

        public void Load()
        {

            viewList.ItemsSource = Get_VisiteIspettive_Elenco("", "");

        }

        void Popup_OnClose(object paramReturn, bool saved, Action callback)
        {
            // Reloads whether or not saved is true, so a cancelled popup also refreshes the list.
            OnRefresh();
        }


        public void OnRefresh()
        {
            Load();
        }
        #region LOAD DATA

        internal List<Lista_VisitaIspettive_Item> Get_VisiteIspettive_Elenco(string filter, string typeSearch)
        {
            var x = App.BL.Client.client_Interventi.Get_VisitaIspettiva_Elenco("","","",0,1000,null);
            // EndLoading runs after the fetch returns, before the list is handed back.
            RootPage.EndLoading();
            return x;
            
        }

        #endregion
    }
}
