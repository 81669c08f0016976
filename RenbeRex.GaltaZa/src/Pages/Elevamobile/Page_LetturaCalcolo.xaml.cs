/*
 * A Xamarin.Forms page that shows the reading calculation for one water meter: its name, its
 * processing type, the current and previous readings with the consumption, and a cost amount.
 * OnInit styles the page, sets the title and puts a loading indicator into scrollContent. OnLoad
 * builds the detail layout from the fields of Contatore and puts it in place of whatever
 * scrollContent held. The constructor assigns Contatore before it may call OnLoad, because OnLoad
 * reads that object's fields.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Element = RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem;
using static RenbeRex.GaltaZa.Control.Chiamata_ControlMenu;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.Control;
using RenbeRex.ZenteniaMobile.Model;
using LettureIdriche_Contatore = RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Contatore;

namespace RenbeRex.GaltaZa.Pages.Elevamobile
{
    public partial class Page_LetturaCalcolo : ContentPage, RenbeRex.GaltaZa.Base.IPageModal, RenbeRex.GaltaZa.Base.IPage
    {
        public Chiamata_Menu menu { get; set; }

        /// <summary>
        /// The meter record that OnLoad reads for every label and for the cost calculation. It must
        /// be set before any OnLoad call.
        /// </summary>
        public LettureIdriche_Contatore Contatore { get; set; }

        /// <summary>
        /// InitializeComponent runs first so that scrollContent exists. When reload is true, the
        /// content is built at once; otherwise it waits for an explicit OnLoad call.
        /// </summary>
        public Page_LetturaCalcolo(LettureIdriche_Contatore contatore, bool reload)
        {
            InitializeComponent();
            try
            {
                this.Contatore = contatore;
            }
            catch (Exception)
            {
            }
            if (reload)
            {
                 OnLoad(true);
            }
        }

        #region IPageModalBase
        /// <summary>
        /// The title text comes from Get_LabelText with "Calcolo Lettura" passed alongside the page
        /// and key. The loading indicator placed here stays until OnLoad replaces the scroll
        /// content.
        /// </summary>
        public void OnInit()
        {
            this.Style = AppStyle.PageStyle;
            this.Title = MasterDetail.App.BL.Get_LabelText(this, "Title", "Calcolo Lettura");
            scrollContent.BackgroundColor = AppStyle.PageBG_color;
            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Orientation = Xamarin.Forms.StackOrientation.Vertical,
                VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = { MasterDetail.RootPage.InitLoading() },
            };
        }
        /// <summary>
        /// An empty list, so this page contributes no items to the control menu.
        /// </summary>
        public List<Element> GetControlMenuItems()
        {
            return new List<Element>();
        }


        public ModalPage pageModalBase { get; set; }

        public ModalPage pageConfirmNFC { get; set; }

        public void LoadControlMenu()
        {

        }

        #endregion

        #region IPageBase

        /// <summary>
        /// Forwards with reload set to true, which gives the same path the constructor takes when
        /// reload is true.
        /// </summary>
        public void OnLoad()
        {
            OnLoad(true);
        }

        public void OnLoad(bool reload)
        {
            #region Contenuto 
            var dtlAvviso = new StackLayout()
            {
                VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand
            };

            dtlAvviso.Children.Add(new RenbeRex.GaltaZa.Control.LabelValue_Detail("Cont.:",
                Contatore.RagioneSociale, "lblContatoreRagSoc", this));

            string tipoElab = "";

            // Maps the processing-type enum to display text. Any value not listed leaves tipoElab
            // as "", so the "Tipo elab.:" row shows an empty value.
            switch (Contatore.TipoElaborazione)
            {
                case LettureIdriche_EnTipoElaborazione.M:
                    tipoElab = "Mensile";
                    break;
                case LettureIdriche_EnTipoElaborazione.T:
                    tipoElab = "Trimestrale";
                    break;
                case LettureIdriche_EnTipoElaborazione.Q:
                    tipoElab = "Bimestrale Pari";
                    break;
                case LettureIdriche_EnTipoElaborazione.P:
                    tipoElab = "Bimestrale Dispari";
                    break;
            }

            dtlAvviso.Children.Add(new RenbeRex.GaltaZa.Control.LabelValue_Detail("Tipo elab.:",
               tipoElab, "lblContatore_TpElab", this));

            // Each child is added as (view, column, row). The "Metri cubi" header sits at column 1
            // row 0, the captions in column 0 rows 1 to 3, and the values in column 1. A null
            // reading shows as an empty label; otherwise "0.00" rounds to two decimals, e.g.
            // 123.456 becomes "123.46", with the decimal separator taken from the current culture.
            Grid gridM3 = new Grid()
            {
                Children =
                {
                    { new Label() { Text = "Metri cubi" , TextColor = Color.Black }, 1, 0 },
                    { new Label() { Text = "Lettura attuale" , TextColor = Color.Black }, 0, 1 },
                    { new Label() { Text = Contatore.LetturaAttuale == null?"":Contatore.LetturaAttuale.Value.ToString("0.00") , TextColor = Color.Black }, 1, 1 },
                    { new Label() { Text = "Lettura precedente" , TextColor = Color.Black  }, 0, 2 },
                    { new Label() { Text = Contatore.LetturaPrecedente == null?"":Contatore.LetturaPrecedente.Value.ToString("0.00") , TextColor = Color.Black}, 1, 2 },
                    { new Label() { Text = "Consumo" , TextColor = Color.Black }, 0, 3 },
                    { new Label() { Text = Contatore.ConsumoAttuale==null?"":Contatore.ConsumoAttuale.Value.ToString("0.00") , TextColor = Color.Black }, 1, 3 },
                }
            };

            // The amount is computed by CalcoloCostoConsumo on every OnLoad call, so it reflects
            // Contatore's state at that moment. It is shown bold with two decimals under the
            // "Euro" header.
            Grid gridEuro = new Grid()
            {
                Children =
                {
                    { new Label() { Text = "Euro" , TextColor = Color.Black }, 1, 0 },
                    { new Label() { Text = "Importo consumo" , TextColor = Color.Black }, 0, 1 },
                    { new Label() { Text = MasterDetail.App.BL.Client.client_LettureIdriche.CalcoloCostoConsumo(Contatore).ToString("0.00") , TextColor = Color.Black, FontAttributes= FontAttributes.Bold }, 1, 1 },
                }
            };

            // A top padding of 10 on both grids separates them from the rows above.
            gridM3.Padding = new Thickness(0, 10, 0, 0);
            gridEuro.Padding = new Thickness(0, 10, 0, 0);
            dtlAvviso.Children.Add(gridM3);
            dtlAvviso.Children.Add(gridEuro);
            dtlAvviso.HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand;
             #endregion
             // Clears the current layout, such as the one holding the loading indicator from
             // OnInit. If clearing throws, an empty StackLayout is put in its place, so the
             // failure does not escape OnLoad.
             if (this.scrollContent.Content is StackLayout)
             {
                 try
                 {
                     ((StackLayout)this.scrollContent.Content).Children.Clear();
                 }
                 catch
                 {
                     this.scrollContent.Content = new StackLayout()
                     {
                         BackgroundColor = Color.Transparent,
                         Orientation = Xamarin.Forms.StackOrientation.Vertical,
                         VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                         HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                         Padding = new Thickness(5, 0, 5, 0)
                     };
                 }
             }

             // Whatever happened above, scrollContent ends up holding a new layout with the page
             // background colour and dtlAvviso as its only child.
             this.scrollContent.Content = new StackLayout()
             {
                 BackgroundColor = RenbeRex.GaltaZa.Control.AppStyle.PageBG_color,
                 VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                 HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                 Padding = new Thickness(5, 0, 5, 0),
                 Children = { dtlAvviso },
             };

             // Called only after the new content is in place.
             this.LoadControlMenu();
        }
        #endregion
    }
}
