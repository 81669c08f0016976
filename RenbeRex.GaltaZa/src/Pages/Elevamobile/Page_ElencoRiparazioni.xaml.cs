/*
 * Lists repairs for the selected user in a pull-to-refresh list and opens a tapped repair in a
 * detail popup. When the repair-creation module is enabled, it also shows a button that opens a
 * creation popup. Init runs from the constructor, so the list is ready before OnLoad or OnRefresh
 * fill it. Every popup opened here is stored in one field and hooked to Popup_OnClose, which
 * refreshes the root page and reloads the list. Each load fetches from the interventions client
 * and then calls RootPage.EndLoading.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ZenteniaMobile.Model;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page_ElencoRiparazioni :
        ContentPage,
        Base.IPage
    {
        /// <summary>
        /// Built in Init, and every load path replaces its ItemsSource.
        /// </summary>
        ListView viewList;

        public Page_ElencoRiparazioni()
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
                    // RefreshData awaits nothing, so Load has finished before the spinner is
                    // turned off.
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
            Title = App.BL.Get_LabelText(this, "Title", "Riparazioni");
            this.Style = Control.AppStyle.PageStyle;
            viewList = new ListView()
            {
                HasUnevenRows = true,
                ItemTemplate = new Xamarin.Forms.DataTemplate(typeof(Control_ElencoRiparazioni))
            };

            var btnAdd = new Xamarin.Forms.Button();
            // The label is taken from the return value of Get_LabelText and set on the button's
            // Text.
            btnAdd.Text = App.BL.Get_LabelText(this, "btnAdd", "Nuova Riparazione");
            btnAdd.Clicked += BtnAdd_Clicked;

            viewList.ItemTapped -= Vetlist_ItemTapped;
            // Removing first keeps one tap handler even if Init is called again.
            viewList.ItemTapped += Vetlist_ItemTapped;

            Xamarin.Forms.StackLayout CountDown_stack =
                new Xamarin.Forms.StackLayout()
                {
                    VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                    BackgroundColor = Control.AppStyle.PageBG_color
                };


            // The list always comes first in the stack, and the button, if added, sits below it.
            // It is added only when the repair-creation module is enabled.
            CountDown_stack.Children.Add(viewList); if (App.BL.GetModule_Enable(EnModulo.EleRiparazioni_Creazione))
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
            // null is passed as the creation page's only argument, and the popup's close is hooked
            // so the list reloads afterwards.
            Page_Riparazione_Creazione PageChi = new Page_Riparazione_Creazione(null);
            PopupChiamataDetail = RootPage.NavigateToPopup(PageChi);
            PopupChiamataDetail.OnClose += Popup_OnClose;
        }

        public void Load()
        {
            viewList.ItemsSource = Get_ElencoRiparazioni("");
        }

        /// <summary>
        /// Shared by the creation and detail popups, and only the latest one is kept.
        /// </summary>
        ModalPage PopupChiamataDetail;
        private void Vetlist_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The cast matches the Lista_Riparazioni_Item list built by Get_ElencoRiparazioni, and
            // it throws if the list ever holds another type.
            Page_Riparazione_Dettaglio PageChi = new Page_Riparazione_Dettaglio((RenbeRex.GaltaZa.BL.DataModel.Lista_Riparazioni_Item)e.Item);
            PopupChiamataDetail = RootPage.NavigateToPopup(PageChi);
            PopupChiamataDetail.OnClose += Popup_OnClose;
        }

        void Popup_OnClose(object param, bool saved, System.Action callback)
        {
            // Any close, saved or not, triggers a root refresh and a reload, because neither the
            // flag nor the callback is read.
            RootPage.refresh();
            InitializeComponent();
            OnRefresh();
        }

        public void OnRefresh()
        {
            Load();
        }

        List<Lista_Riparazioni_Item> Get_ElencoRiparazioni(string filter)
        {
            // Unlike the calls page, the second argument is an empty string rather than "0". The
            // filter parameter is not passed on, and EndLoading follows the fetch.
            var retVal = App.BL.Client.client_Interventi.Get_ElencoRiparazioni(App.BL.UtenteSelezionato, "", null);
            RootPage.EndLoading();
            return retVal;
        }
    }
}
