/*
 * Shows one customer's statement in a popup page: a header with administrator or customer context
 * and the gross total, then the list of accounting entries. The constructor keeps whichever of its
 * three inputs are non-null. OnInit looks the customer statement up again from the customers
 * client, sets title and subtitle and shows a loading indicator. OnLoad then builds the header and
 * entry list from that statement and replaces the content. OnInit reads pageModalBase, so the
 * caller must assign it first. Tapping an entry opens a detail popup that receives both
 * statements.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;
using ImageCircle.Forms.Plugin.Abstractions;
using NGraphics;
using Plugin.DeviceInfo;
using Plugin.Media;
using System;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_Amministratore_EstrattoConto_Cliente : ContentPage, RenbeRex.GaltaZa.Base.IPageModal, RenbeRex.GaltaZa.Base.IPage
    {
        /// <summary>
        /// Rebuilt on every OnLoad that has a statement; it stays null while CustomerStatment is
        /// null.
        /// </summary>
        ListView listaFatt;

        /// <summary>
        /// Set only by the constructor. It supplies the administrator code and company code for the
        /// OnInit lookup, the administrator rows in OnLoad, and the context passed to the detail
        /// page.
        /// </summary>
        public RenbeRex.ElevApp.Model.Amministrator_Statement_Details AdminStatment { get; set; }
        /// <summary>
        /// Replaced in OnInit by the service result. Its AccountingEntries feed the list and its
        /// TotalBalanceString feeds the total row.
        /// </summary>
        public Customer_Statement_Details CustomerStatment { get; set; }

        /// <summary>
        /// When present, OnInit looks the statement up by this customer's code and company code,
        /// and OnLoad adds its address row.
        /// </summary>
        public Customer_Details Cliente { get; set; }
        /// <summary>
        /// Dereferenced in OnInit to set the subtitle, so it is still null if OnInit runs before
        /// the caller assigns it.
        /// </summary>
        public ModalPage pageModalBase { get; set; }

        /// <summary>
        /// Null arguments are skipped, so the matching properties keep their default null; OnInit
        /// and OnLoad branch on which ones were given.
        /// </summary>
        public Page_Amministratore_EstrattoConto_Cliente(Customer_Statement_Details customerDetails, RenbeRex.ElevApp.Model.Amministrator_Statement_Details adminstatment, Customer_Details cliente)
        {

            InitializeComponent();
            try
            {
                if (adminstatment != null)
                { this.AdminStatment = adminstatment; }

                if (customerDetails != null)
                {
                    this.CustomerStatment = customerDetails;
                }

                if (cliente != null)
                {
                    this.Cliente = cliente;
                }
            }
            catch (Exception ex)
            {

            }



        }

        /// <summary>
        /// The service lookups run before the loading indicator is placed, so the indicator only
        /// appears after they have returned.
        /// </summary>
        public void OnInit()
        {
            Style = AppStyle.PageStyle;

            // Refetches the statement by customer code even though one was passed in.
            // AdminStatment.Administrator.CompanyCode is read with the same null guard used for the
            // code, so this path does not need an administrator statement.
            if (this.CustomerStatment != null)
            {
                // Worked example: with no administrator statement, customer code C1 and company 01
                // send ("C1", "", "01"). With one, its administrator's code and company code are
                // sent instead.
                this.CustomerStatment = RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Customers.Get_CustomerStatementDetails(this.CustomerStatment.Customer.Code.ToString(), this.AdminStatment != null ? this.AdminStatment.Administrator.Code : "", this.AdminStatment != null ? this.AdminStatment.Administrator.CompanyCode : this.CustomerStatment.Customer.CompanyCode);
            }

            // Runs after the branch above, so when both inputs are given the Cliente lookup wins.
            // The administrator code sent is the literal text "null", not a null reference.
            if (this.Cliente != null)
            {
                this.CustomerStatment = RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Customers.Get_CustomerStatementDetails(this.Cliente.Code.ToString(), "null", this.Cliente.CompanyCode);
            }

            // Reads a label with the key "Title" and falls back to the given Italian text when
            // none is found.
            this.Title = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Title", "Estratto conto cliente");


            // Needs CustomerStatment to be non-null, so at least one of the two inputs must have
            // been supplied.
            this.pageModalBase.subTitlePage = this.CustomerStatment.Customer.Code + " " + this.CustomerStatment.Customer.Description;
            this.scrollContent.BackgroundColor = AppStyle.PageBG_color;

            // Replaces any previous content with a single loading indicator, which OnLoad later
            // clears and swaps out.
            scrollContent.Content = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = { MasterDetail.RootPage.InitLoading() }
            };
        }

        public void OnLoad()
        {
            this.OnLoad(true);
        }


        /// <summary>
        /// Builds the view only from the statement already held and makes no service call itself.
        /// </summary>
        public void OnLoad(bool reload)
        {
            // Without a statement the page keeps showing the loading indicator set by OnInit.
            if (this.CustomerStatment != null)
            {

                // Each entry is rendered with the Control_ElencoFattureCliente template. Uneven
                // rows let entries of different heights show in full.
                this.listaFatt = new ListView
                {

                    HasUnevenRows = true,
                    ItemTemplate = new DataTemplate(typeof(Control_ElencoFattureCliente)),
                    ItemsSource = this.CustomerStatment.AccountingEntries,
                };
                this.listaFatt.ItemTapped -= ListaFatt_ItemTapped; ;
                this.listaFatt.ItemTapped += ListaFatt_ItemTapped;






                // Rows are added in a fixed order: administrator, administrator address, customer
                // address, then the total, which is always last.
                StackLayout topAdminInfo = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                };

                // Administrator rows appear only when the page was opened from an administrator
                // statement; customer address rows only when customer details were given.
                if (this.AdminStatment != null)
                {
                    // The value reads "code - description", for example "A1 - Name".
                    LabelValue_Detail admin = new LabelValue_Detail(
                        "Amministratore",
                        this.AdminStatment.Administrator.Code + " - " + this.AdminStatment.Administrator.Description,
                        "lblAdminEstrattiConto_Admin",
                        this);



                    // Formatted as "Address - Cap Locality" with no province. The administrator
                    // list page instead shows the province in parentheses.
                    LabelValue_Detail adminIndirizzo = new LabelValue_Detail(
                                                        "Indirizzo:",
                                                        this.AdminStatment.Administrator.Address + " - " +
                                                        this.AdminStatment.Administrator.Cap + " " +
                                                        this.AdminStatment.Administrator.Locality,
                                                        "lblAdminEstrattiConto_indirizzo",
                                                        this);


                    topAdminInfo.Children.Add(admin);
                    topAdminInfo.Children.Add(adminIndirizzo);
                }



                if (this.Cliente != null)
                {

                    LabelValue_Detail cliIndirizzo = new LabelValue_Detail(
                                        "Indirizzo:",
                                        this.Cliente.Address + " - " +
                                        this.Cliente.Cap + " " +
                                        this.Cliente.Locality,
                                        "lblClieEstrattiConto_indirizzo",
                                        this);
                    topAdminInfo.Children.Add(cliIndirizzo);
                }

                // Uses the statement's preformatted string, so no number formatting happens here.
                LabelValue_Detail totLordo = new LabelValue_Detail(
                                                      "Totale lordo",
                                                      this.CustomerStatment.TotalBalanceString,
                                                      "lblEstrattiConto_TotLordo",
                                                      this);
                topAdminInfo.Children.Add(totLordo);





                // Uses the label key "lbFatture" and falls back to "Fatture" when no label is
                // found.
                Label labelFatture = new Label
                {
                    TextColor = Color.Black,
                    FontSize = 25,
                    BackgroundColor = Color.FromHex("#c9cbd8"),
                    FontAttributes = FontAttributes.Bold,
                    Text =RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "lbFatture", "Fatture") };

                // Empties the stack OnInit built, which removes the loading indicator before the
                // whole content is replaced.
                if (scrollContent.Content is StackLayout)
                {
                    ((StackLayout)scrollContent.Content).Children.Clear();
                }



                // The final layout stacks the header, the section title and the entry list, in
                // that order.
                scrollContent.Content = new StackLayout
                {
                    BackgroundColor = AppStyle.PageBG_color,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(5, 0, 5, 0),
                    Children = {

                               topAdminInfo,
                               labelFatture,
                               listaFatt }
                };


            }
        }

        /// <summary>
        /// Opens the invoice detail with both statements so it can show the same context; the three
        /// trailing nulls are left unset on this path.
        /// </summary>
        void ListaFatt_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The cast relies on each item of CustomerStatment.AccountingEntries being an
            // Accounting_AccountingEntry. Any other item type makes it throw InvalidCastException.
            Accounting_AccountingEntry fatt = (Accounting_AccountingEntry)e.Item;
            // EnTipo_EstrattoConto.EstrattoConto selects the statement mode of the detail page.
            Page_EstrattoConto_Dettaglio page = new Page_EstrattoConto_Dettaglio(EnTipo_EstrattoConto.EstrattoConto,fatt, this.AdminStatment,this.CustomerStatment,null,null,null);
            // The popup container returned by navigation is handed to the new page, in the same
            // way this page received its own.
            page.pageModalBase = MasterDetail.RootPage.NavigateToPopup(page);
        }
    }
}
