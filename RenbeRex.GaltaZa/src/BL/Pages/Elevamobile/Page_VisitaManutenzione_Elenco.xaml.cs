/*
 * Shows a pull-to-refresh list of maintenance visits fetched from the interventions client, with
 * each row drawn by a control template. Tapping a row opens a detail popup, and the add button,
 * present only when the new-visit module is enabled, opens a creation popup; closing either popup
 * reloads the list. When built with loading true, a background thread polls whether the visits are
 * still being loaded and keeps a loading message up until they are. Every appearance after the
 * first navigates to a fresh instance of this page.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Data;
using System.Threading.Tasks;
using RenbeRex.GaltaZa.BL.Dependency;
using System.Threading;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_VisitaManutenzione_Elenco : ContentPage, IPage, IPageApp
    {
        /// <summary>
        /// Stays false until the first OnAppearing, so only that first appearance passes without
        /// navigating.
        /// </summary>
        private bool loadDettaglio = false;
        private ListView viewList;
        /// <summary>
        /// Holds the most recently opened popup; each opening subscribes Popup_OnClose to the new
        /// popup.
        /// </summary>
        private ModalPage PopupChiamataDetail;

        /// <summary>
        /// The parameterless constructor always starts the background polling.
        /// </summary>
        public Page_VisitaManutenzione_Elenco(): this(true)
        {
        }

        public Page_VisitaManutenzione_Elenco(bool loading)
        {
            InitializeComponent();
            Init(loading);
        }

        //IPage: Load Background page
        public void OnLoad()
        {
            Load();
        }

        public void Init()
        {
            Init(true);
        }
        public void Init(bool loading)
        {
            Title = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Title", "Visite di manutenzione");
            Style = AppStyle.PageStyle;

            viewList = new ListView() { HasUnevenRows = true, ItemTemplate = new DataTemplate(typeof(Control_VisiteManutenzione_Elenco))};

            var BtnAdd = new Button();
            RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, BtnAdd, "btnAdd", "Nuova Visita");

            BtnAdd.Clicked += BtnAdd_Clicked;

            viewList.ItemTapped -= ViewList_ItemTapped;
            viewList.ItemTapped += ViewList_ItemTapped;

            var PageLayout = new StackLayout() { VerticalOptions = LayoutOptions.FillAndExpand, BackgroundColor = AppStyle.PageBG_color };
            PageLayout.Children.Add(viewList);

            // The add button sits below the list only when the module check passes.
            if (RenbeRex.GaltaZa.MasterDetail.App.BL.GetModule_Enable(EnModulo.EMOB_NuovaVisita))
                PageLayout.Children.Add(BtnAdd);

            if (loading)
            {
                // Loading blocks with Thread.Sleep, so it runs on a separate thread instead of the
                // one building the page.
                RenbeRex.GaltaZa.MasterDetail.App.BL.SystemUtility.ParallelActivityThread(Loading);
            }

            Content = PageLayout;

            viewList.IsPullToRefreshEnabled = true;
            viewList.RefreshCommand = RefreshCommand;
        }

        /// <summary>
        /// Expression-bodied, so each read creates a new Command; it shows the refresh spinner
        /// around RefreshData and clears it afterwards.
        /// </summary>
        public System.Windows.Input.ICommand RefreshCommand => new Command(
            async () =>
            {
                viewList.IsRefreshing = true;
                await RefreshData();
                viewList.IsRefreshing = false;
            });

        /// <summary>
        /// Contains no await, so the fetch runs synchronously inside the command.
        /// </summary>
        async Task RefreshData()
        {
            viewList.ItemsSource = Get_VisiteManutenzione_Elenco("", "0");
        }

        private void ViewList_Refreshing(object sender, EventArgs e)
        {
         
        }

        bool inLoading = false;
        public void Loading()
        {
            inLoading = true;
            bool loadingShow = false;
            // The first pass always shows a message that cannot be closed, whose callback is Load.
            // While the client still reports loading, the flag keeps that message from being shown
            // again and the thread waits 3 s before rechecking. For example, two positive checks
            // give one message and about 6 s of waiting.
            while (inLoading)
            {
                if(!loadingShow)
                    RenbeRex.GaltaZa.MasterDetail.App.BL.SystemUtility.Loading(RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "DatiAggiornati", "Sto calcolando, attendere prego...."), false, delegate { Load(); });

                inLoading = RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Interventi.VisiteManutenzioneInLoading();

                if (inLoading)
                {
                    loadingShow = true;
                    Thread.Sleep(3000);
                }
            }
                
            inLoading = false;

            // The final closable message appears only if at least one wait happened.
            if(loadingShow)
                RenbeRex.GaltaZa.MasterDetail.App.BL.SystemUtility.Loading(RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "DatiAggiornati", "Elenco manutenzioni aggiornato, ricaricare la pagina"), true, delegate { Load(); });
        }

        void ViewList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            Page_VisitaManutenzione_Dettaglio page = new Page_VisitaManutenzione_Dettaglio((Lista_VisitaManutenzione_Item)e.Item);

            PopupChiamataDetail = RootPage.NavigateToPopup(page);
            PopupChiamataDetail.OnClose += Popup_OnClose;
        }

        void BtnAdd_Clicked(object sender, EventArgs e)
        {
            Page_VisitaManutenzione_Creazione page = new Page_VisitaManutenzione_Creazione();

            PopupChiamataDetail = RootPage.NavigateToPopup(page);
            PopupChiamataDetail.OnClose += Popup_OnClose;
        }

        public void Load()
        {
            List<Lista_VisitaManutenzione_Item> list = Get_VisiteManutenzione_Elenco("", "0");
            
            viewList.ItemsSource = list;

            // The non-short-circuit | evaluates both sides, so the loading check always runs; the
            // loading overlay closes when the list has items or loading has finished.
            if(list.Count > 0 | !RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Interventi.VisiteManutenzioneInLoading())
                RenbeRex.GaltaZa.MasterDetail.App.BL.SystemUtility.Loading_close();
            
        }

        public void Popup_OnClose(object param, bool saved, Action callback)
        {
            OnRefresh();
        }

        public void OnRefresh()
        {
            Load();
        }

        List<Lista_VisitaManutenzione_Item> Get_VisiteManutenzione_Elenco(string filter, string typeSearch)
        {
            // Only typeSearch is forwarded, with null as the second argument, and
            // RootPage.EndLoading runs after every fetch.
            List<Lista_VisitaManutenzione_Item> data = RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Interventi.Get_VisiteManutenzione_Elenco(typeSearch, null);

            RootPage.EndLoading();
            return data;
        }

        void IPageApp.OnAppearing()
        {
            // Later appearances replace the page with a new instance, which restarts polling
            // through the default constructor.
            if (!loadDettaglio)
            {
                loadDettaglio = true;
                return;
            }

            RootPage.NavigateTo(new Page_VisitaManutenzione_Elenco());
        }
    }
}
