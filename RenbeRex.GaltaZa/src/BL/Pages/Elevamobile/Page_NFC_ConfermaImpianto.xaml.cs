/*
 * Shows a modal page that lists the plants handed over with an NFC tag and returns the one the
 * user taps. OnInit fills scrollContent with a loading placeholder, and OnLoad replaces it with a
 * ListView over ListImpianti whose rows are built by Control_SceltaImpianti. A tap closes the
 * modal through pageModalBase, passing back the chosen plant together with the tag.
 */
#region

using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.ElevApp.Model;
using RenbeRex.Global.Model;

#endregion


namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_NFC_ConfermaImpianto : ContentPage, IPageModal, IPage
    {
        ListView listimpianti;
        public TagNfc TagNfg;
        /// <summary>
        /// When this list is null, OnLoad changes nothing and the loading placeholder stays on
        /// screen.
        /// </summary>
        public List<Impianto_Detail> ListImpianti;
        public ModalPage pageModalBase { get; set; }
        public Page_NFC_ConfermaImpianto(TagNfc tagNfg, List<Impianto_Detail> listImpianti)
        {
            this.InitializeComponent();
            try
            {
                this.ListImpianti = listImpianti;
                TagNfg = tagNfg;
            }
            catch (Exception ex)
            {
            }
        }
        public void OnInit()
        {
            this.Style = AppStyle.PageStyle;
            this.Title = App.BL.Get_LabelText(this, "Title", "Allegati");
            scrollContent.BackgroundColor = AppStyle.PageBG_color;
            scrollContent.Content = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                    RootPage.InitLoading(),                    
                }
            };

        }
        private void ListAllegati_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The cast holds because the ListView's items come from ListImpianti, a list of
            // Impianto_Detail.
            Impianto_Detail impianto = (Impianto_Detail)e.Item;
            List<object> lst = new List<object>();
            lst.Add(impianto);
            // The result keeps the plant at index 0 and the tag at index 1, so a caller reading it
            // by position depends on this order.
            lst.Add(TagNfg);
            this.pageModalBase.Close(lst);

        }
        public void OnLoad()
        {
            // The parameterless OnLoad always passes true, and the overload never reads reload.
            OnLoad(true);
        }
        public void OnLoad(bool reload)
        {
            if (this.ListImpianti != null)
            {
                this.listimpianti = new ListView { HasUnevenRows = true, ItemTemplate = new DataTemplate(typeof(Control_SceltaImpianti)), ItemsSource = this.ListImpianti };
                // Each call builds a fresh ListView, so the removal finds no handler and exactly
                // one ends up attached.
                this.listimpianti.ItemTapped -= ListAllegati_ItemTapped;
                this.listimpianti.ItemTapped += ListAllegati_ItemTapped;

                var main = new StackLayout() { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand};
                var old = this.scrollContent.Content as StackLayout;
                // Swapping Content drops the loading placeholder; the empty main layout sits above
                // the list.
                scrollContent.Content = new StackLayout
                {
                    BackgroundColor = AppStyle.PageBG_color,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(5, 0, 5, 0),
                    Children =
                {
                    main,
                    listimpianti
                }
                };

            }
        }

    }

}
