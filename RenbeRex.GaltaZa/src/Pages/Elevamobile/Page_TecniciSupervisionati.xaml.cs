/*
 * Lists the resources returned for the supervisor and lets the user start or end supervision of
 * one. Init, run from the constructor, builds the layout in code: a CustomGrid whose rows use
 * Control_TecniciSupervisionati, with a stop button below it. OnLoad and OnRefresh both go through
 * Load, which fetches the list and rebinds the grid. Tapping a row passes that item to
 * RootPage.Start_Supervisione and shows the stop button, and the button calls
 * RootPage.Stop_Supervisione and hides itself.
 */
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using System;
using System.Collections.Generic;
using RenbeRex.GaltaZa.Base;
using Xamarin.Forms;
using static RenbeRex.ZenteniaMobile.Model.DataContract_WS;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_TecniciSupervisionati : ContentPage, IPage
    {
        #region XAML Objects
        
        CustomGrid viewList;
        ModalPage PopupChiamataDetail;
        Button btnStopSupervisione;

        #endregion

        #region Objects        

        public List<ZenteniaMobile.Model.Lista_Risorse_Supervisore> List { get; set; }

        #endregion

        #region Init

        public Page_TecniciSupervisionati()
        {
            this.InitializeComponent();
            Init();
        }

        public void OnLoad()
        {
            Load();
        }

        public void Init()
        {
            this.Title = App.BL.Get_LabelText(this, "Title", "RISORSE SUPERVISORE");
            this.Style = AppStyle.PageStyle;

            List = new List<ZenteniaMobile.Model.Lista_Risorse_Supervisore>();

            viewList = new CustomGrid();
            viewList.HasUnevenRows = true;
            viewList.ItemTemplate = new DataTemplate(typeof(Control_TecniciSupervisionati));
            viewList.ItemsSource = List;

            btnStopSupervisione = new Button();
            App.BL.Get_LabelText(this, btnStopSupervisione, "btnStopSupervisione", "Termina supervisione");
            // Detaching before attaching keeps a single handler on the button if Init runs again.
            btnStopSupervisione.Clicked -= BtnStopSupervisione_Clicked;
            btnStopSupervisione.Clicked += BtnStopSupervisione_Clicked;

            viewList.ItemTapped -= List_ItemTapped;
            viewList.ItemTapped += List_ItemTapped;

            this.Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = AppStyle.PageBG_color,
                Children =
                {
                    viewList,
                    btnStopSupervisione
                }
            };

            // The button starts visible only when a supervised user is already set.
            btnStopSupervisione.IsVisible = App.BL.UtenteSupervisionato != null;

            List = new List<ZenteniaMobile.Model.Lista_Risorse_Supervisore>();
        }

        private void BtnStopSupervisione_Clicked(object sender, EventArgs e)
        {
            RootPage.Stop_Supervisione(false);
            btnStopSupervisione.IsVisible = false;
        }

        public void Load()
        {
            List = App.BL.Client.client_Risorse.Get_List_RisorseSupervisore();
            // A plain List raises no change events, so the grid only shows the new list once
            // ItemsSource is set again.
            viewList.ItemsSource = List;
        }

        private void List_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // The cast relies on every row coming from the bound list of
                // Lista_Risorse_Supervisore items.
                RootPage.Start_Supervisione((ZenteniaMobile.Model.Lista_Risorse_Supervisore)e.Item);
                btnStopSupervisione.IsVisible = true;
            }
            catch { }
        }

        /// <summary>
        /// The close arguments are ignored, and every close reloads the list.
        /// </summary>
        void Popup_OnClose(object param, bool saved, Action callback)
        {
            OnRefresh();
        }

        public void OnRefresh() { Load(); }

        #endregion

    }
}
