/*
 * Shows an administrator's detail page inside a modal host: contact data, a collapsible list of
 * customers with balances, a collapsible list of elevators, and an action menu. The constructor
 * stores either an administrator list item or an elevator registry as the data source. OnInit sets
 * the title, the subtitle and a loading placeholder. OnLoad fetches the detail, elevator list and
 * statement through App.BL.Client, then replaces the placeholder with the built layout. Tapping a
 * header toggles its section, tapping a customer or elevator opens a popup, and menu taps open the
 * statement, collections or quotes/orders page.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ElevApp.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_AmministratoreDettaglio : RenbeRex.GaltaZa.Base.IPageModal, RenbeRex.GaltaZa.Base.IPage
    {
        ListView listaClienti;
        /// <summary>
        /// Filled only by OnLoad(true), then read by the layout and by Menu_Tapped, so
        /// OnLoad(false) relies on an earlier reloading call.
        /// </summary>
        public Amministrator_Details AdminDetail { get; set; }


        /// <summary>
        /// One of the two data sources; when both are set, the registry's administrator is loaded
        /// last and wins.
        /// </summary>
        RenbeRex.ElevApp.Model.Amministrator_ListItem Amministratori { get; set; }
        List<RenbeRex.ElevApp.Model.Elevator_ListItem> ElevatorAdmin { get; set; }

        public RenbeRex.ElevApp.Model.Elevator_Registry ElevatorAmmini { get; set; }

        /// <summary>
        /// Its AccountingEntries become the rows of the customer section.
        /// </summary>
        RenbeRex.ElevApp.Model.Amministrator_Statement_Details AdminStatementDetails { get; set; }
        StackLayout detail;
        /// <summary>
        /// Collapsible customer section, hidden at build time and toggled by StackCliente_OnTapped.
        /// </summary>
        StackLayout stackClienteExpand;
        /// <summary>
        /// Collapsible elevator section, hidden at build time and toggled by
        /// StackImpianto_OnTapped.
        /// </summary>
        StackLayout stackImpiantoExpand;
        /// <summary>
        /// Must be set before OnInit when a source is present, because OnInit writes its subtitle;
        /// each popup navigation replaces it with the value NavigateToPopup returns.
        /// </summary>
        public RenbeRex.GaltaZa.Pages.ModalPage pageModalBase { get; set; }

        RenbeRex.GaltaZa.Control.Chiamata_Menu menu { get; set; }



        /// <summary>
        /// Only stores the two sources, either of which may be null; no data is fetched until
        /// OnLoad.
        /// </summary>
        public Page_AmministratoreDettaglio(RenbeRex.ElevApp.Model.Amministrator_ListItem amministratori, RenbeRex.ElevApp.Model.Elevator_Registry elevatorAmmini)
        {
            InitializeComponent();
            try
            {

                Amministratori = amministratori;
                ElevatorAmmini = elevatorAmmini;



            }
            catch (Exception ex)
            {

            }

        }





        /// <summary>
        /// Shows the page chrome and a loading indicator so the page is usable before OnLoad builds
        /// the real content.
        /// </summary>
        public void OnInit()
        {
            this.Style = AppStyle.PageStyle;
            this.Title = MasterDetail.App.BL.Get_LabelText(this, "Title", "Amministratore");

            // Subtitle is "Code - Description", e.g. Code "12" and Description "Rossi" give "12 -
            // Rossi".
            if (Amministratori != null)
                pageModalBase.subTitlePage = Amministratori.Code + " - " + Amministratori.Description;

            // Runs after the list-item branch, so with both sources given this subtitle overwrites
            // the previous one.
            if (ElevatorAmmini != null)
                pageModalBase.subTitlePage = ElevatorAmmini.Administrator.Code + " - " + ElevatorAmmini.Administrator.Description;



            scrollContent.BackgroundColor = AppStyle.PageBG_color;
            // This placeholder is cleared and replaced at the end of OnLoad.
            scrollContent.Content = new StackLayout() { BackgroundColor = Color.Transparent, Orientation = StackOrientation.Vertical, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(5, 0, 5, 0), Children = { RootPage.InitLoading() } };

        }


        /// <summary>
        /// Builds the menu in row 0, columns 0 to 2; without Enable_ElevApp only the quotes/orders
        /// item at column 2 is added. Each item's Operazione is the value Menu_Tapped switches on.
        /// </summary>
        public List<RenbeRex.GaltaZa.Control.Chiamata_Menu.ChiamataMenuItem> GetMenuItems()
        {
            var ListMenuItem = new List<RenbeRex.GaltaZa.Control.Chiamata_Menu.ChiamataMenuItem>();


            if (App.BL.UtenteLoggato.Enable_ElevApp)
            {
                // The statement item is the only one given a NavigateType.
                ListMenuItem.Add(new Chiamata_Menu.ChiamataMenuItem() { BackgroundColor = Color.FromHex("#14a5c2"), IconImage = "ico_statement.gif", Column = 0, Row = 0, Operazione = EnMenuAmminiDettaglio.EstrattoConto, TipoAbilitazione = GaltaZa.Data.DataModel.EnModulo.Amministratori_EstrattoConto, Text = App.BL.Get_LabelText(this, RenbeRex.GaltaZa.Model.EnMenuAmminiDettaglio.EstrattoConto.ToString(), "Estratto conto"),
                    NavigateType = typeof(Page_Amministratore_EstrattoConto) });
                ListMenuItem.Add(new Chiamata_Menu.ChiamataMenuItem() { BackgroundColor = Color.FromHex("#e03760"), IconImage = "Ico_Cliente_Incassi.png", Column = 1, Row = 0, Operazione = EnMenuAmminiDettaglio.Incassi, TipoAbilitazione = GaltaZa.Data.DataModel.EnModulo.Amministratori_EstrattoConto, Text = App.BL.Get_LabelText(this, RenbeRex.GaltaZa.Model.EnMenuAmminiDettaglio.Incassi.ToString(), "Incassi") });

            }
            ListMenuItem.Add(new Chiamata_Menu.ChiamataMenuItem() { BackgroundColor = Color.FromHex("#9c9595"), IconImage = "ico_preventivi_ordini.png", Column = 2, Row = 0, Operazione = EnMenuAmminiDettaglio.PreventiviOrdini, TipoAbilitazione = GaltaZa.Data.DataModel.EnModulo.Amministratori_EstrattoConto, Text = App.BL.Get_LabelText(this, RenbeRex.GaltaZa.Model.EnMenuAmminiDettaglio.PreventiviOrdini.ToString(), "Preventivi / Ordini") });

            listaClienti = new ListView() { HasUnevenRows = true, ItemTemplate = new DataTemplate(typeof(Control_ElencoClienti)) };

            return ListMenuItem;
        }



        /// <summary>
        /// Parameterless entry point that always refetches data.
        /// </summary>
        public void OnLoad()
        {
            OnLoad(true);
        }

        /// <summary>
        /// With reload true, data is fetched from the service; with false, the layout is rebuilt
        /// from the data already held. At least one source must be non-null on the first load,
        /// because the layout reads AdminDetail, AdminStatementDetails and ElevatorAdmin
        /// unconditionally.
        /// </summary>
        public void OnLoad(bool reload)
        {

            if(reload)
            {
                if (Amministratori != null)
                {
                    // The detail call takes the code as an int, so a non-numeric Code throws here,
                    // while the other two calls take the code as given.
                    this.AdminDetail = App.BL.Client.client_Administrators.Get_AdministratorDetail(Convert.ToInt32(Amministratori.Code), Amministratori.CompanyCode);
                    ElevatorAdmin = App.BL.Client.client_Administrators.Get_ElencoElevator(Amministratori.Code, Amministratori.CompanyCode);
                    AdminStatementDetails = App.BL.Client.client_Administrators.Get_AdministratorStatementDetails(Amministratori.Code, Amministratori.CompanyCode);
                }

                if (ElevatorAmmini != null)
                {
                    // The company code comes from the registry's own administrator, so this branch
                    // works with only ElevatorAmmini given.
                    this.AdminDetail = App.BL.Client.client_Administrators.Get_AdministratorDetail(Convert.ToInt32(ElevatorAmmini.Administrator.Code), ElevatorAmmini.Administrator.CompanyCode);
                    ElevatorAdmin = App.BL.Client.client_Administrators.Get_ElencoElevator(ElevatorAmmini.Administrator.Code, ElevatorAmmini.Administrator.CompanyCode);
                    AdminStatementDetails = App.BL.Client.client_Administrators.Get_AdministratorStatementDetails(ElevatorAmmini.Administrator.Code, ElevatorAmmini.Administrator.CompanyCode);

                }
            }
            



            var Content = new StackLayout() { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, IsVisible = false };

            detail = new StackLayout() { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            // Address line is built by concatenation: "Via Roma 1", "Milano", "MI" gives "Via Roma
            // 1 Milano (MI) ".
            detail.Children.Add(new LabelValue_Detail("Indirizzo:", this.AdminDetail.Address + " " + this.AdminDetail.Locality + " (" + this.AdminDetail.Prov + ") ", "lblAmminiDettaglio_indirizzo", this));
            detail.Children.Add(new LabelValue_Detail("Tel:", this.AdminDetail.Tel, "lblAmminiDettaglio_Tel", this));
            detail.Children.Add(new LabelValue_Detail("Fax:", this.AdminDetail.TelFax, "lblAmminiDettaglio_TelFax", this));
            detail.Children.Add(new LabelValue_Detail("Cell:", this.AdminDetail.TelMobile, "lblAmminiDettaglio_Cell", this));
            detail.Children.Add(new LabelValue_Detail("Email:", this.AdminDetail.Email, "lblAmminiDettaglio_Email", this));



            // Header row of the customer section; tapping it shows or hides the rows below.
            var StackCliente = new TappedStackLayout() { BackgroundColor = Color.Silver, Padding = new Thickness(1, 1, 1, 1), Children = { new ImageLabelDetail("ico_customers_card.gif", "Cliente", 30, 18 ,FontAttributes.Bold, LayoutOptions.FillAndExpand) }

            };
            StackCliente.OnTapped += StackCliente_OnTapped;

            stackClienteExpand = new StackLayout() { BackgroundColor = Color.Black, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, IsVisible = false, Spacing = 2 };


            // Customers are sorted by description; each link carries its
            // Customer_Statement_Details, which AdminCodeDescri_onClick casts back when tapped.
            foreach (Customer_Statement_Details cliente in AdminStatementDetails.AccountingEntries.OrderBy(M => M.Customer.Description))
            {
                var stackInfoCliente = new StackLayout() { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.White, Spacing = 2 };


                var Cliente_label = new LabelValue_Detail_link("", cliente.Customer.Code + " - " + cliente.Customer.Description + " " + cliente.Customer.Address + " - " + cliente.Customer.Cap + " " + cliente.Customer.Locality + " (" + cliente.Customer.Prov + ") ", "", this, cliente, LineBreakMode.WordWrap);
                Cliente_label.onClick += AdminCodeDescri_onClick;

                stackInfoCliente.Children.Add(Cliente_label);
                // Balance shown is the already formatted TotalBalanceString, not a number
                // formatted here.
                stackInfoCliente.Children.Add(new LabelValue_Detail("Totale:", cliente.TotalBalanceString, "AmministratoreDettaglio_TotalBalance", this));

                stackClienteExpand.Children.Add(stackInfoCliente);

            }

            detail.Children.Add(StackCliente);
            detail.Children.Add(stackClienteExpand);



            // Header row of the elevator section, working like the customer header.
            var StackImpianto = new TappedStackLayout() { BackgroundColor = Color.Silver, Padding = new Thickness(1, 1, 1, 1), Children = { new ImageLabelDetail("ico_chiamata_impianto.png", "Impianto", 30, 18, FontAttributes.Bold, LayoutOptions.FillAndExpand) }

            };
            stackImpiantoExpand = new StackLayout() { BackgroundColor = Color.White, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, IsVisible = false };
            StackImpianto.OnTapped += StackImpianto_OnTapped;

            // Elevators keep the order returned by Get_ElencoElevator; each link carries its
            // Elevator_ListItem for LblElevator_onClick.
            foreach (Elevator_ListItem elevator in ElevatorAdmin)
            {
                var lblElevator = new LabelValue_Detail_link("", elevator.Code + " " + elevator.Description + "  " + elevator.Address + " " + elevator.Cap + " " + elevator.Locality + " (" + elevator.Prov + ") ", "", this,elevator);
                lblElevator.onClick += LblElevator_onClick;
                stackImpiantoExpand.Children.Add(lblElevator);
            }


            detail.Children.Add(StackImpianto);
            detail.Children.Add(stackImpiantoExpand);

            // Empties the loading placeholder before the content is replaced.
            if (scrollContent.Content is StackLayout)
                ((StackLayout)scrollContent.Content).Children.Clear();

            // The menu is rebuilt and its Tapped handler subscribed on every OnLoad, replacing the
            // previous menu instance.
            var ListMenuItem = GetMenuItems();

            menu = new Chiamata_Menu(ListMenuItem);
            menu.Tapped += Menu_Tapped;


            // aggiungo alla pagina di dettaglio le varie informazioni 
            scrollContent.Content = new StackLayout() { BackgroundColor = AppStyle.PageBG_color, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.StartAndExpand, Padding = new Thickness(5, 0, 5, 0), Children = { detail, menu } };


        }

        /// <summary>
        /// Flips visibility, so taps alternate between showing and hiding the elevator list.
        /// </summary>
        private void StackImpianto_OnTapped(object dataSource)
        {
            stackImpiantoExpand.IsVisible = !stackImpiantoExpand.IsVisible;
        }

        /// <summary>
        /// Flips visibility, so taps alternate between showing and hiding the customer list.
        /// </summary>
        private void StackCliente_OnTapped(object dataSource)
        {
            stackClienteExpand.IsVisible = !stackClienteExpand.IsVisible;
        }

        /// <summary>
        /// Opens the elevator registry page for the tapped elevator; the cast matches the object
        /// passed when the link was built.
        /// </summary>
        private void LblElevator_onClick(object source)
        {
            var selezionato = (Elevator_ListItem)source;
            
            // Only the third argument is given; the first two are passed as null.
            Page_Anagrafica_Impianti page_Anagrafica_ = new Page_Anagrafica_Impianti(null, null, selezionato);
            pageModalBase = RootPage.NavigateToPopup(page_Anagrafica_);
        }

        /// <summary>
        /// Opens the customer detail page for the tapped statement row; the cast matches the object
        /// attached to each customer link.
        /// </summary>
        private void AdminCodeDescri_onClick(object source)
        {
            var ClienteDettaglio = (RenbeRex.ElevApp.Model.Customer_Statement_Details)source;

            var Page_ClienteDettaglio = new Page_ClienteDettaglio(null, ClienteDettaglio);
            pageModalBase = RootPage.NavigateToPopup(Page_ClienteDettaglio);
        }




        /// <summary>
        /// Opens the page for the tapped menu operation as a popup and stores the returned host in
        /// pageModalBase; any other operation shows a localized not-allowed alert.
        /// </summary>
        void Menu_Tapped(object sender, Chiamata_MenuEventArgs e)
        {
            // Opened from an elevator registry alone, statement and collections take the
            // administrator loaded from it.
            var amministratori = this.Amministratori ?? new RenbeRex.ElevApp.Model.Amministrator_ListItem() { Code = AdminDetail.Code, Description = AdminDetail.Description, Address = AdminDetail.Address, Cap = AdminDetail.Cap, Locality = AdminDetail.Locality, Prov = AdminDetail.Prov, CompanyCode = AdminDetail.CompanyCode };
            // The menu item's Operazione is cast back to the enum set in GetMenuItems.
            switch ((EnMenuAmminiDettaglio)e.Chiamata.Operazione)
            {
                case EnMenuAmminiDettaglio.EstrattoConto:
                    // The statement page takes the administrator list item, either the one given
                    // or the one rebuilt from AdminDetail.
                    Page_Amministratore_EstrattoConto page_Amministratore_EstrattoConto = new Page_Amministratore_EstrattoConto(amministratori);
                    this.pageModalBase = MasterDetail.RootPage.NavigateToPopup(page_Amministratore_EstrattoConto);

                    break;
                case EnMenuAmminiDettaglio.PreventiviOrdini:
                    // Quotes and orders take the loaded AdminDetail, which comes from either
                    // source.
                    Page_Preventivi_Ordini Page_Preventivi_Ordini = new Page_Preventivi_Ordini(EnTipo_PreventiviOrdini.Amministratore, this.AdminDetail);
                    pageModalBase = MasterDetail.RootPage.NavigateToPopup(Page_Preventivi_Ordini);
                    break;
                case EnMenuAmminiDettaglio.Incassi:
                    // Collections use the administrator list item, with null as the third
                    // argument.
                    Page_Incassi Page_Incassi = new Page_Incassi(EnIncassi.Amministratore, amministratori, null);
                    pageModalBase = MasterDetail.RootPage.NavigateToPopup(Page_Incassi);
                    break;
                default:
                    MasterDetail.App.displayAlert(MasterDetail.App.BL.Get_LabelText(this, "NonAbilitato_title", "Operazione non consentita"), MasterDetail.App.BL.Get_LabelText(this, "NonAbilitato_message", "Operazione non consentita"), MasterDetail.App.BL.Get_LabelText(this, "NonAbilitato_close", "chiudi"));
                    break;

            }
        }





    }
}
