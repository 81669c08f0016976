/*
 * Shows the user's notifications in a list inside a modal page and records which ones were seen.
 * OnInit builds the list view and shows a loading indicator. OnLoad needs OnInit to have run and
 * pageModalBase to be set; it fetches the notifications and swaps the indicator for the list, or
 * alerts and closes the modal when there are none. Tapping a row runs that notification's action
 * and marks it viewed with the true flag. Closing the modal sends the false flag for every fetched
 * notification that still has no DateLastViewGritter value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;

using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.Global.Model;

namespace RenbeRex.GaltaZa.Pages
{
    public partial class Page_NotificationList : ContentPage, IPageModal, IPage
    {

        /// <summary>
        /// Created in OnInit and given its items in OnLoad, so OnInit has to run first.
        /// </summary>
        ListView viewList;

        /// <summary>
        /// The last list fetched by Get_ElencoNotifiche; the close handler reads it and does
        /// nothing while it is still null.
        /// </summary>
        private List<Notify> listaNotifica;

        public ModalPage pageModalBase { get; set; }

        public Page_NotificationList()
        {
            InitializeComponent();
        }

        public void OnInit()
        {
            this.Style = AppStyle.PageStyle;

            this.Title = App.BL.Get_LabelText(this, "Title", "Elenco notifiche");
        
            viewList = new ListView { HasUnevenRows = true };
            viewList.ItemTemplate = new DataTemplate(typeof(Control_ElencoNotifiche));
            viewList.ItemTapped += ViewList_ItemTapped;

            this.scrollContent.BackgroundColor = Control.AppStyle.PageBG_color;
            this.scrollContent.Content = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = {
                            RootPage.InitLoading()
                        }
            };

            // The loading page opened here is closed again at the end of OnLoad.
            App.BL.SystemUtility.OpenLoadingPage();
        }

        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            // Only notifications without a DateLastViewGritter value are sent, each with the false
            // flag, as opposed to the true flag sent when a row is tapped.
            if (listaNotifica != null)
                foreach (var item in listaNotifica.Where(M => !M.DateLastViewGritter.HasValue))
                {
                    App.BL.Client.client_Notifiche.Set_Nitifica_Vista(item.Id, false);
                }
        }


        private void ViewList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var notify = e.Item as Notify;
            // Joins action and parameters with a slash, so action "open" and params "42" give
            // "open/42".
            var act = notify.NotificationAction + "/" + notify.NotificationParams;

            App.BL.Execute_NotificationIntent(false, act);

            App.BL.Client.client_Notifiche.Set_Nitifica_Vista(notify.Id, true);

        }

        private List<Notify> Get_ElencoNotifiche()
        {
            listaNotifica = App.BL.Client.client_Notifiche.Get_List_Notify();
            return listaNotifica;
        }

        public void OnLoad()
        {
            var lista = Get_ElencoNotifiche();
            viewList.ItemsSource = lista;

            // Removing before adding keeps a single subscription even when OnLoad runs more than
            // once on the same modal.
            this.pageModalBase.OnClose -= PageModalBase_OnClose;
            this.pageModalBase.OnClose += PageModalBase_OnClose;

            if (lista != null && lista.Count > 0)
            {
                var stck = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children = { viewList }
                };

                // Empties the loading indicator out of the current stack; if that throws, an empty
                // stack takes its place, and either way the content is replaced just below.
                if (scrollContent.Content as StackLayout is StackLayout)
                    try
                    {
                        (scrollContent.Content as StackLayout).Children.Clear();
                    }
                    catch
                    {
                        this.scrollContent.Content = new StackLayout
                        {
                            BackgroundColor = Color.Transparent,
                            Orientation = StackOrientation.Vertical,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Padding = new Thickness(5, 0, 5, 0)
                        };
                    }

                this.scrollContent.Content = new StackLayout
                {
                    BackgroundColor = Control.AppStyle.PageBG_color,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(5, 0, 5, 0),
                    Children = { stck }
                };

                App.BL.SystemUtility.CloseLoadingPage();

            }
            else
            {
                // With a null or empty list the user gets an alert and the modal is closed without
                // ever showing the list view.
                App.BL.SystemUtility.Alert(App.BL.GetLabelText(this.ToString(), "Get_ElencoNotifiche_NessunaNotifica", "nessuna notifica"));
                this.pageModalBase.Close();
            }

            App.BL.SystemUtility.CloseLoadingPage();
        }
    }
}
