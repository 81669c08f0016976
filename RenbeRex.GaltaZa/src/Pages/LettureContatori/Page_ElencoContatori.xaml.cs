using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using Command = Xamarin.Forms.Command;

using Xamarin.Forms;


namespace RenbeRex.GaltaZa.Pages.LettureContatori
{
    public partial class Page_ElencoContatori : ContentPage, IPageModal, IPage
    {
        private ListView viewList;
        private LettureIdriche_Condominio condominioSelezionato;
        private List<LettureIdriche_Contatore> contatori;
        private ModalPage PopupContatoreDetail;

        /// <summary>
        /// Only the building is stored here. The UI is built in OnInit, which needs pageModalBase
        /// to be set after construction.
        /// </summary>
        public Page_ElencoContatori(LettureIdriche_Condominio condominioSelezionato)
        {
            this.condominioSelezionato = condominioSelezionato;
            InitializeComponent();
        }

        public ModalPage pageModalBase { get; set; }

        public void OnInit()
        {
            Style = AppStyle.PageStyle;

            this.Title = App.BL.Get_LabelText(this, "Title", "Elenco Contatori");
            pageModalBase.subTitlePage = App.BL
                .Get_LabelText(this, "SubTitle", "Selezionare il contatore del condominio [CONDOMINIO]")
                .Replace("[CONDOMINIO]", condominioSelezionato.RagioneSociale);

            viewList = new ListView
            {
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(typeof(Control_ElencoContatori)),
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            viewList.ItemTapped -= ViewList_ItemTapped;
            viewList.ItemTapped += ViewList_ItemTapped;

            // pull to refresh support
            viewList.IsPullToRefreshEnabled = true;
            viewList.RefreshCommand = RefreshCommand;
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { viewList }
            };
        }

        public void OnLoad()
        {
            viewList.ItemsSource = Get_ElencoContatori("");
        }

        public ICommand RefreshCommand
        {
            get
            {
                return new Command(async () =>
                {
                    viewList.IsRefreshing = true;
                    await RefreshData();
                    viewList.IsRefreshing = false;
                });
            }
        }

        async Task RefreshData()
        {
            OnLoad();
        }

        private void ViewList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ApriContatore(contatori.IndexOf((LettureIdriche_Contatore)e.Item));
        }

        /// <summary>
        /// Opens the meter at index. The detail page is given the index of the following meter,
        /// which it returns on close after "Salva e vai al contatore successivo".
        /// </summary>
        private void ApriContatore(int index)
        {
            var page = new Page_Contatore_Dettaglio(contatori[index], index + 1, false);

            PopupContatoreDetail = RootPage.NavigateToPopup(page);
            PopupContatoreDetail.OnClose += Popup_OnClose;
        }

        private void Popup_OnClose(object param, bool saved, Action callback)
        {
            // Reloads the list so the meter just read shows as read, then opens the next meter
            // when the detail page asked for it and there is one.
            RootPage.refresh();
            OnLoad();
            if (param is int && (int)param < contatori.Count)
                ApriContatore((int)param);
        }

        private List<LettureIdriche_Contatore> Get_ElencoContatori(string filter)
        {
            contatori = App.BL.Client.client_LettureIdriche
                .List_Contatori("0", condominioSelezionato.Codice, filter, null, null, null);

            RootPage.EndLoading();

            return contatori;
        }
    }
}
