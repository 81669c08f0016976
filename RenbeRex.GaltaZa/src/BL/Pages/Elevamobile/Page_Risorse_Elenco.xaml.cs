/*
 * Shows the resources that can be added as participants to one call, maintenance visit or repair,
 * and hands the tapped one back to the modal that opened the page. The three detail objects passed
 * to the constructor choose which search parameters are sent to Partecipanti_Ricerca. OnInit needs
 * pageModalBase already assigned: it sets the title and subtitle and shows a loading indicator.
 * OnLoad then queries the participants, builds a CustomGrid of Control_Risorse rows and swaps it
 * in place of the indicator. A tap closes the modal with the selected Risorsa as its result.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ChiamataDetail = RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail;
using Risorsa = RenbeRex.ZenteniaMobile.Model.Risorsa;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_Risorse_Elenco : ContentPage, IPageModal, IPage
    {
        public callbackDelegate callbackPhoto;



        /// <summary>
        /// Cleared on every OnLoad and set by the tap handler just before it is passed to Close, so
        /// it holds a value only while a selection is being returned.
        /// </summary>
        private Risorsa risorsaSelezionata { get; set; }
        CustomGrid ListRisorse { get; set; }
        public ChiamataDetail chiamataDetail { get; set; }
        public VisitaManutenzioneDetail visitaManutenzione { get; set; }
        public RiparazioneDetail Riparazione { get; set; }
        public ModalPage pageModalBase { get; set; }
        /// <summary>
        /// Data source of the grid: OnInit sets it to an empty list, and OnLoad(true) replaces it
        /// with the search result, which may be null.
        /// </summary>
        public List<Risorsa> List { get; set; }

        public Page_Risorse_Elenco(ChiamataDetail chiamata, VisitaManutenzioneDetail visitaManutenzione, RiparazioneDetail riparazione)
        {
            InitializeComponent();
            try
            {
                this.chiamataDetail = chiamata;
                this.visitaManutenzione = visitaManutenzione;
                this.Riparazione = riparazione;
            }
            catch (Exception ex)
            {
            }
        }

        #region Utility

        public void OnInit()
        {
            this.Style = AppStyle.PageStyle;
            // The three checks are independent, so when more than one detail is set the repair
            // wins the title and subtitle, while OnLoad uses the call first. Each branch needs
            // pageModalBase and the detail's Impianto to be non-null.
            if (chiamataDetail != null)
            {
                this.Title = App.BL.Get_LabelText(this, "Title_chiamata", "Aggiungi partecipante alla chiamata");
                this.pageModalBase.subTitlePage = this.chiamataDetail.Impianto.IndirizzoCompleto;
            }
            if (this.visitaManutenzione != null)
            {
                this.Title = App.BL.Get_LabelText(this, "Title_visita", "Aggiungi partecipante alla visita");
                this.pageModalBase.subTitlePage = this.visitaManutenzione.Impianto.IndirizzoCompleto;
            }

            if (this.Riparazione != null)
            {
                this.Title = App.BL.Get_LabelText(this, "Title_Riparazione", "Aggiungi partecipante alla riparazione");
                this.pageModalBase.subTitlePage = this.Riparazione.Impianto.IndirizzoCompleto;
            }

            this.scrollContent.BackgroundColor = AppStyle.PageBG_color;
            // Until OnLoad replaces this content, the page shows only the shared loading indicator
            // from RootPage.
            this.scrollContent.Content = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = {
                RootPage.InitLoading() }
            };
            List = new List<Risorsa>();
        }



        /// <summary>
        /// Runs the same participant search as OnLoad and wraps each Risorsa as a
        /// PageSearch_ListItem with Id as value and Descrizione as text. The checks are
        /// independent, so when more than one detail is set the last matching branch overwrites
        /// lst.
        /// </summary>
        private List<PageSearch_ListItem> DdlRisorse_binding(string text)
        {
            List<Risorsa> lst = null;

            if (this.chiamataDetail != null)
            {
                // A call is identified by company, year and progressive number; the plant code,
                // date and visit type are passed as null.
                lst = App.BL.Client.client_Interventi.Partecipanti_Ricerca(this.chiamataDetail.CompanyCode, this.chiamataDetail.Anno, this.chiamataDetail.Progressivo, null, null, null, "");
            }

            if (this.visitaManutenzione != null)
            {
                // A visit is identified by company, plant code, visit date and visit type instead
                // of year and number.
                lst = App.BL.Client.client_Interventi.Partecipanti_Ricerca(this.visitaManutenzione.CompanyCode, null, null, this.visitaManutenzione.Impianto.Codice,
                    this.visitaManutenzione.DataVisita, this.visitaManutenzione.TipoVisita, "");
            }

            if (this.Riparazione != null)
            {
                // A repair is identified by company, plant code and its IdCommessa, with year,
                // number, date and type passed as null.
                lst = App.BL.Client.client_Interventi.Partecipanti_Ricerca(this.Riparazione.CompanyCode, null, null, this.Riparazione.Impianto.Codice,
                    null, null, this.Riparazione.IdCommessa);
            }

            List<PageSearch_ListItem> pgRes = new List<PageSearch_ListItem>();
            foreach (Risorsa item in lst)
            {
                pgRes.Add(new PageSearch_ListItem()
                {
                    Source = item,
                    Value = item.Id,
                    Text = item.Descrizione
                });
            }
            return pgRes;
        }
        #endregion

        #region Event

        /// <summary>
        /// Closing the modal passes the tapped item back as the result; the cast holds because the
        /// grid's ItemsSource is the Risorsa list.
        /// </summary>
        private void ListRisorse_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            this.risorsaSelezionata = (Risorsa)e.Item;
            this.pageModalBase.Close(risorsaSelezionata);
        }

        #endregion


        #region  OverRride

        public void OnLoad()
        {
            this.OnLoad(true);
        }

        /// <summary>
        /// With reload false the current List is reused without a new search, so after OnInit alone
        /// an empty grid is shown.
        /// </summary>
        public void OnLoad(bool reload)
        {
            risorsaSelezionata = null;
            if (reload)
            {
                // Here the checks form an else-if chain: a call takes precedence over a visit, and
                // a visit over a repair.
                if (this.chiamataDetail != null)
                {
                    this.List = App.BL.Client.client_Interventi.Partecipanti_Ricerca(this.chiamataDetail.CompanyCode, this.chiamataDetail.Anno, this.chiamataDetail.Progressivo, null, null, null, "");
                }
                else
                if (this.visitaManutenzione != null)
                {
                    this.List = App.BL.Client.client_Interventi.Partecipanti_Ricerca(this.visitaManutenzione.CompanyCode, null, null, this.visitaManutenzione.Impianto.Codice,
                        this.visitaManutenzione.DataVisita, this.visitaManutenzione.TipoVisita, "");
                }
                else
                if (this.Riparazione != null)
                {
                    this.List = App.BL.Client.client_Interventi.Partecipanti_Ricerca(this.Riparazione.CompanyCode, null, null, this.Riparazione.Impianto.Codice,
                        null, null, this.Riparazione.IdCommessa);
                }

            }
            // If the search returned null, no grid is built and the loading indicator set by
            // OnInit stays on screen.
            if (this.List != null)
            {

                this.ListRisorse = new CustomGrid()
                {
                    HasUnevenRows = true,
                    ItemTemplate = new DataTemplate(typeof(Control_Risorse)),
                    ItemsSource = this.List
                };

                this.ListRisorse.SeparatorColor = Color.FromHex("#ddd");
                // Removing before adding keeps exactly one subscription of the handler on the
                // grid.
                this.ListRisorse.ItemTapped -= ListRisorse_ItemTapped;
                this.ListRisorse.ItemTapped += ListRisorse_ItemTapped;

                // The content is swapped only when one of the three details is set; an empty
                // StackLayout is placed above the grid.
                if (this.chiamataDetail != null || this.visitaManutenzione != null || this.Riparazione != null)
                {
                    StackLayout content = new StackLayout() { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
                    this.scrollContent.Content = new StackLayout()
                    {
                        BackgroundColor = AppStyle.PageBG_color,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        Padding = new Thickness(5, 0, 5, 0),
                        Children = { content, this.ListRisorse }
                    };

                }

            }
        }
        #endregion
    }
}
