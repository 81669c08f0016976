/*
 * Shows an administrator's statement as a modal page: a header with the administrator's address
 * and gross total, then a tappable list of customer entries. OnInit sets the title and subtitle
 * and shows a loading indicator, and OnLoad then fetches the statement and replaces that content.
 * OnInit reads pageModalBase, so the caller must assign it first. Tapping a customer opens a popup
 * page for that customer's entry, given the statement cached in AdminStatment.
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
using System.Collections.Generic;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_Amministratore_EstrattoConto : ContentPage, RenbeRex.GaltaZa.Base.IPageModal, RenbeRex.GaltaZa.Base.IPage
    {
        ListView listaAdmi;

        DataListView listaClienti;

        /// <summary>
        /// Cached statement: OnLoad(true) refreshes it, and the tap handler passes it on to the
        /// customer page.
        /// </summary>
        public RenbeRex.ElevApp.Model.Amministrator_Statement_Details AdminStatment { get; set; }

        Amministrator_ListItem Admin { get; set; }

        public ModalPage pageModalBase { get; set; }

        /// <summary>
        /// Only stores the administrator; nothing is fetched until OnLoad.
        /// </summary>
        public Page_Amministratore_EstrattoConto(Amministrator_ListItem admin)
        {

            InitializeComponent();
            try
            {
                this.Admin = admin;
            }
            catch (Exception ex)
            {

            }

        }

        public List<DataListView_ListItem> Get_ListaClienti()
        {
            // Fetches the statement again through the service rather than reading AdminStatment,
            // so each call makes its own request.
            List<Customer_Statement_Details> clienti = Get_AdministratorStatementDetails(Admin.Code, Admin.CompanyCode).AccountingEntries;
            List<DataListView_ListItem> itemList = new List<DataListView_ListItem>();
            foreach (Customer_Statement_Details clie in clienti)
            {
                DataListView_ListItem item = new DataListView_ListItem();

                item.Row1 = "";
                // Each label comes from Get_LabelText by key, with the Italian text as fallback;
                // for a customer with code C01 and description Rossi, the fallback gives "Cliente:
                // C01 - Rossi".
                item.Row1 = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "lblCliente", "Cliente: ") + clie.Customer.Code + " - " + clie.Customer.Description;
                item.Row2 = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "lblIndirizzo", "Indirizzo: ") + clie.Customer.Address + " " + clie.Customer.Locality + " (" + clie.Customer.Prov + ") ";
                item.Row3 = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "lblSaldoLordo", "Saldo lordo: ") + clie.TotalBalanceString;
                // Keeps the entry on the item so ListaClienti_Tapped can cast it back.
                item.Source = clie;



                itemList.Add(item);
            }
            return itemList;
        }

        /// <summary>
        /// With reload false the cached AdminStatment is reused; without a statement the header
        /// shows no total and no customer list is added.
        /// </summary>
        public void OnLoad(bool reload)
        {
            if (reload)
            {
                AdminStatment = RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Administrators.Get_AdministratorStatementDetails(Admin.Code, Admin.CompanyCode);
            }

            if (AdminStatment != null)
            {
                listaClienti = new DataListView(Get_ListaClienti());
                // Detaching first means the handler is attached only once, even if this line runs
                // again on the same list.
                listaClienti.Tapped -= ListaClienti_Tapped; ;
                listaClienti.Tapped += ListaClienti_Tapped;
            }

            // Without a statement, the total passes the default of TotalBalance's type instead of
            // a value.
            StackLayout topAdminInfo = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                        {
                            new LabelValue_Detail(  "Indirizzo:",
                                                    Admin.Address + " " + Admin.Locality + " (" + Admin.Prov + ") ",
                                                    "lblAdminEstrattiConto_indirizzo",
                                                    this),
                        new LabelValue_Detail(      "Totale lordo:",
                                                    AdminStatment != null ? AdminStatment.TotalBalance : default,
                                                    "lblAdminEstrattiConto_TotLordo",
                                                    this)
                        }
            };

            Label labelClienti = new Label
            {
                TextColor = Color.Black,
                FontSize = 25,
                BackgroundColor = Color.FromHex("#c9cbd8"),
                FontAttributes = FontAttributes.Bold,
                Text = "Clienti"
            };

            // Empties the previous layout, such as the loading indicator from OnInit or an earlier
            // list, before a new layout replaces it.
            if (scrollContent.Content is StackLayout)
            {
                ((StackLayout)scrollContent.Content).Children.Clear();
            }



            scrollContent.Content = new StackLayout
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                        {
                            topAdminInfo,
                            labelClienti }
            };
            // The list goes last, under the "Clienti" heading.
            if (listaClienti != null)
                ((StackLayout)scrollContent.Content).Children.Add(listaClienti);
        }

        void ListaClienti_Tapped(object sender, ListView_EventArgs e)
        {
            Page_Amministratore_EstrattoConto_Cliente page = new Page_Amministratore_EstrattoConto_Cliente((Customer_Statement_Details)e.Item.Source, this.AdminStatment, null);
            // The modal wrapper returned by the popup navigation is stored on the child page, the
            // same way this page gets the pageModalBase it reads in OnInit.
            page.pageModalBase = MasterDetail.RootPage.NavigateToPopup(page);
        }

        public void OnInit()
        {

            Style = AppStyle.PageStyle;
            this.Title = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Title", "Estratto conto amministratore");
            // Throws if pageModalBase has not been set before OnInit runs.
            this.pageModalBase.subTitlePage = this.Admin.Code + " - " + this.Admin.Description;
            this.scrollContent.BackgroundColor = AppStyle.PageBG_color;

            scrollContent.Content = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = { MasterDetail.RootPage.InitLoading() }
            };
        }

        private void ListaAdmi_ItemTapped(object sender, ItemTappedEventArgs e)
        {

        }


        private RenbeRex.ElevApp.Model.Amministrator_Statement_Details Get_AdministratorStatementDetails(string code, string companyCode)
        {


            // Thin wrapper over the service client call; used only by Get_ListaClienti.
            return RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Administrators.Get_AdministratorStatementDetails(code, companyCode);

        }


        /// <summary>
        /// The parameterless form always reloads from the service.
        /// </summary>
        public void OnLoad()
        {
            this.OnLoad(true);
        }


    }
}
