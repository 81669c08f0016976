/*
 * Shows the estimates and orders linked to an administrator, a customer or an installation in a
 * modal page. The constructor stores the source object in the property matching its runtime type,
 * and the tipo value picks which of those OnInit and OnLoad read. OnInit sets the title and puts a
 * loading indicator into scrollContent. OnLoad then fetches an Estimate_Administrator_Details
 * through client_Estimate, builds one Control_PreventiviOrdini per customer entry and replaces the
 * content with a summary label over that list.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ElevApp.Model;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_Preventivi_Ordini : ContentPage, IPage, IPageModal
    {
        /// <summary>
        /// Summary line with the estimate and order counts, rebuilt on every OnLoad call.
        /// </summary>
        private Label LblPrevOrdiniAdmin;        

        /// <summary>
        /// The checks are independent, so a source of none of the four types leaves all of them
        /// null. The caller must pass a source whose type matches tipo, since OnInit and OnLoad
        /// dereference the property that tipo selects without a null check; the Impianto case alone
        /// falls back to ImpiantoDetail.
        /// </summary>
        public Page_Preventivi_Ordini(EnTipo_PreventiviOrdini tipo, object source)
        {
            InitializeComponent();
            Tipo = tipo;
            if (source is Amministrator_Details)
            {
                Amministratore = (Amministrator_Details)source;
            }
            if (source is Elevator_Details)
            {
                Impianto = (Elevator_Details)source;
            }
            if (source is Customer_Details)
            {
                Cliente = (Customer_Details)source;
            }
            if (source is ZenteniaMobile.Model.Impianto_Detail)
            {
                ImpiantoDetail = (ZenteniaMobile.Model.Impianto_Detail)source;
            }
        }

        private EnTipo_PreventiviOrdini Tipo { get; set; }
        /// <summary>
        /// Must be set before OnInit or OnLoad runs with the Amministratore type, because both
        /// write the subtitle through it.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        public Estimate_Administrator_Details EstimateDetails { get; set; }
        public Amministrator_Details Amministratore { get; set; }
        public Elevator_Details Impianto { get; set; }
        public ZenteniaMobile.Model.Impianto_Detail ImpiantoDetail { get; set; }
        public Customer_Details Cliente { get; set; }


        public void OnInit()
        {
            this.Style = AppStyle.PageStyle;

            switch (Tipo)
            {
                case EnTipo_PreventiviOrdini.Amministratore:
                    this.Title = MasterDetail.App.BL.Get_LabelText(this, "Title_PrevOrdini_Ammini", "Preventivi/Ordini Amministratore");
                    // The subtitle is the label followed by code and description, for example code
                    // A12 and description Central give "Amministratore: A12 Central" when the
                    // label resolves to its default.
                    this.pageModalBase.subTitlePage = MasterDetail.App.BL.Get_LabelText(this, "lblAdmin", "Amministratore: ") + Amministratore.Code + " " + Amministratore.Description;
                    break;
                case EnTipo_PreventiviOrdini.Cliente:
                    this.Title = MasterDetail.App.BL.Get_LabelText(this, "Title_PrevOrdini_Cliente", "Preventivi/Ordini Cliente");
                    break;
                case EnTipo_PreventiviOrdini.Impianto:
                    this.Title = MasterDetail.App.BL.Get_LabelText(this, "Title_PrevOrdini_Impianto", "Preventivi/Ordini Impianto");
                    break;
            }

            // Placeholder content until OnLoad replaces it; OnLoad clears this layout's children
            // first.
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

        public void OnLoad(bool reload)
        {
            // Filter arguments go to the service as text, including the word null rather than a
            // null reference for installation and group.
            string include = "true";
            string complete = "true";
            string impianto = "null";
            string gruppo = "null";
            // With reload false no request is made and the EstimateDetails from an earlier load is
            // drawn again, so the first call must pass true.
            if (reload)
            {
                switch (Tipo)
                {
                    case EnTipo_PreventiviOrdini.Amministratore:
                        this.Title = MasterDetail.App.BL.Get_LabelText(this, "Title_PrevOrdini_Ammini", "Preventivi/Ordini Amministratore");
                        this.pageModalBase.subTitlePage = MasterDetail.App.BL.Get_LabelText(this, "lblAdmin", "Amministratore: ") + Amministratore.Code + " " + Amministratore.Description;
                        break;
                    case EnTipo_PreventiviOrdini.Cliente:
                        this.Title = MasterDetail.App.BL.Get_LabelText(this, "Title_PrevOrdini_Cliente", "Preventivi/Ordini Cliente");
                        break;
                    case EnTipo_PreventiviOrdini.Impianto:
                        this.Title = MasterDetail.App.BL.Get_LabelText(this, "Title_PrevOrdini_Impianto", "Preventivi/Ordini Impianto");
                        break;
                }
                // Each type fills a different slot of the same request: the administrator code as
                // the second argument, the customer code as the first in place of the group, or
                // the installation code as the fifth with the administrator set to the text null.
                switch (Tipo)
                {
                    case EnTipo_PreventiviOrdini.Amministratore:
                        EstimateDetails = MasterDetail.App.BL.Client.client_Estimate.Get_EstimateAdministrator_List(gruppo, Amministratore.Code, include, complete, impianto, "", "");
                        break;
                    case EnTipo_PreventiviOrdini.Cliente:
                        EstimateDetails = MasterDetail.App.BL.Client.client_Estimate.Get_EstimateAdministrator_List(Cliente.Code.ToString(), null, include, complete, impianto, "", "");
                        break;
                    case EnTipo_PreventiviOrdini.Impianto:
                        // Prefers the Elevator_Details source and otherwise uses the Codice field
                        // of the ZenteniaMobile detail.
                        if (Impianto != null)
                        {
                            EstimateDetails = MasterDetail.App.BL.Client.client_Estimate.Get_EstimateAdministrator_List(gruppo, "null", include, complete, Impianto.Code, "", "");
                        }
                        else
                        {
                            EstimateDetails = MasterDetail.App.BL.Client.client_Estimate.Get_EstimateAdministrator_List(gruppo, "null", include, complete, ImpiantoDetail.Codice, "", "");
                        }
                        break;
                    default:
                        break;
                }
            }
            StackLayout preventiviOrdini = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            };

            // One control per customer entry, each given this page as a reference.
            foreach (var item in EstimateDetails.Customers)
            {
                Control_PreventiviOrdini control = new Control_PreventiviOrdini(item, this);
                preventiviOrdini.Children.Add(control);
            }

            // Empties the old layout, whether it holds the loading indicator or an earlier list,
            // before a new one takes its place.
            if (scrollContent.Content is StackLayout)
                ((StackLayout)scrollContent.Content).Children.Clear();

            // For 3 estimates and 5 orders, with labels at their defaults, the text reads
            // "Preventivi n: 3 - Ordini n: 5".
            LblPrevOrdiniAdmin = new Label()
            {
                Text = MasterDetail.App.BL.Get_LabelText(this, "lblPrev", "Preventivi n: ") + EstimateDetails.EstimateNumber + MasterDetail.App.BL.Get_LabelText(this, "lblOrdini", " - Ordini n: ") + EstimateDetails.OrdersNumber,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = AppStyle.List_LabelTitle_Font_Color
            };

            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                    LblPrevOrdiniAdmin,
                    preventiviOrdini
                }
            };
        }

        /// <summary>
        /// The parameterless entry point always fetches again.
        /// </summary>
        public void OnLoad()
        {
            this.OnLoad(true);
        }
    }
}
