/*
 * Lists the estimates and orders of one installation from the last three years, filtered by an
 * EnPreventiviOrdini mode, in a modal page. OnInit, reachable only through IPageModal, sets a
 * title for the mode and shows a loading indicator. OnLoad then builds a ListView whose rows use
 * Control_Elenco_StoricoPreventiviOrdini and whose items come from a synchronous call to
 * client_Estimate. That call also ends the loading state before the ListView replaces the
 * placeholder.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ElevApp.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_Storico_PreventiviOrdini : ContentPage, IPage, IPageModal
    {
        private ListView viewList;
        private List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> listaMenuItem;
        internal string CodiceImpianto { get; set; }
        public ModalPage pageModalBase { get; set; }
        private EnPreventiviOrdini EnPreventiviOrdini { get; set; }
        internal EnFIltriStoricoInterventi StoricoInterventiFiltro { get; set; }

        /// <summary>
        /// The installation code and mode are fixed here and read by every later load.
        /// </summary>
        public Page_Storico_PreventiviOrdini(string codiceimpianto, EnPreventiviOrdini enPreventiviOrdini)
        {
            InitializeComponent();
            this.CodiceImpianto = codiceimpianto;
            this.EnPreventiviOrdini = enPreventiviOrdini;
        }

        public void OnLoad()
        {
            this.OnLoad(true);
        }

        /// <summary>
        /// The reload flag is not consulted: every call builds a new ListView and fetches the data
        /// again.
        /// </summary>
        public void OnLoad(bool reload)
        {
            // Get_ElencoPreventiviOrdini runs inside this initializer, so the request finishes
            // before any layout change below.
            viewList = new ListView()
            {
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(typeof(Control_Elenco_StoricoPreventiviOrdini)),
                ItemsSource = Get_ElencoPreventiviOrdini(),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // Clears the previous layout, loading indicator or earlier list, before it is swapped
            // out.
            if (scrollContent.Content is StackLayout)
                ((StackLayout)scrollContent.Content).Children.Clear();

            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {                    
                    viewList
                }
            };
        }

        private List<PreventiviOrdini_Lista> Get_ElencoPreventiviOrdini()
        {
            // Same day and month three years back, for example 10/05/2024 gives 10/05/2021. On 29
            // February it gives 28 February, because that day does not exist three years
            // earlier.
            DateTime Data_Ini = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddYears(-3);
            // The mode is sent as its integer value, so the enum's numeric values must match what
            // the service expects.
            var elenco = MasterDetail.App.BL.Client.client_Estimate.Get_Elenco_PreventiviOrdini(CodiceImpianto, Data_Ini, (int)EnPreventiviOrdini);

            // Loading ends here, while the placeholder is still shown, just before OnLoad installs
            // the list.
            MasterDetail.RootPage.EndLoading();

            return elenco;
        }


        /// <summary>
        /// Explicit interface implementation, so it can be called only through an IPageModal
        /// reference.
        /// </summary>
        void IPageModal.OnInit()
        {
            this.Style = AppStyle.PageStyle;

            switch (EnPreventiviOrdini)
            {
                case EnPreventiviOrdini.StoricoPreventiviOrdini:
                    this.Title = MasterDetail.App.BL.Get_LabelText(this, "Title", "Storico Preventivi/Ordini");
                    break;
                case EnPreventiviOrdini.PreventiviInCorso:
                    this.Title = MasterDetail.App.BL.Get_LabelText(this, "Title_Preventivi", "Preventivi");
                    break;
                case EnPreventiviOrdini.OrdiniInCorso:
                    this.Title = MasterDetail.App.BL.Get_LabelText(this, "Title_Ordini", "Ordini");
                    break;
                // Any other mode leaves the title as it was.
                default:
                    break;
            }

            // The background is set on the scroll view itself, behind the transparent placeholder
            // layout.
            scrollContent.BackgroundColor = AppStyle.PageBG_color;
            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                    MasterDetail.RootPage.InitLoading()
                }
            };
        }

    }
}
