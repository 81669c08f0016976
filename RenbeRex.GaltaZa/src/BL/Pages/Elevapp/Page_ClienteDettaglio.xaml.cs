/*
 * Shows a customer's detail page: address and phone data, a collapsible list of the customer's
 * lifts, and a grid of function tiles that open related popup pages. The customer comes either as
 * a list item or wrapped in an administrator statement record, and every later step checks which
 * of the two was supplied. OnInit fills in the title and subtitle and shows a loading indicator,
 * and OnLoad then fetches the data and replaces that indicator with the finished layout. Tapping a
 * lift row or a menu tile opens a popup, and some of those calls store the returned modal in
 * pageModalBase.
 */
using System;
using System.Collections.Generic;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Data;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using EnModulo = RenbeRex.GaltaZa.Data.DataModel.EnModulo;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page_ClienteDettaglio : ContentPage, IPageModal, IPage
    {
        #region Fields

        #endregion Fields

        #region Properties

        /// <summary>
        /// Customer data fetched in OnLoad; the address block and every menu action read from it.
        /// </summary>
        public Customer_Details ClienteDetail { get; set; }
        private Customer_ListItem Cliente { get; set; }
        private Customer_Statement_Details CustOfAdmin { get; set; }

        public ModalPage pageModalBase { get; set; }

        /// <summary>
        /// Lifts linked to the customer; each one becomes a link row in the expandable panel.
        /// </summary>
        private List<Elevator_ListItem> ElevatorAdmin { get; set; }
        private Chiamata_Menu menu { get; set; }
        /// <summary>
        /// Panel under the "Impianto" header; it is rebuilt on each OnLoad and starts hidden.
        /// </summary>
        private StackLayout stackImpiantoExpand;
        #endregion Properties

        
        #region Constructors
        /// <summary>
        /// Either argument may be passed; cliente wins when both are given. When both are null,
        /// both properties stay null, and the later code that reads CustOfAdmin.Customer will fail.
        /// </summary>
        public Page_ClienteDettaglio(Customer_ListItem cliente=null, Customer_Statement_Details  custOfAdmin = null)
        {
            InitializeComponent();

            try
            {
                if (cliente != null)
                
                    this.Cliente = cliente;
                else
                    this.CustOfAdmin = custOfAdmin;
              
            }
            catch (Exception)
            {
              
            }
        }

        /// <summary>
        /// pageModalBase must be assigned before this runs, because the subtitle is written to it.
        /// </summary>
        public void OnInit()
        { 
            this.Style = AppStyle.PageStyle;

            this.Title = App.BL.Get_LabelText(this,"Title","Cliente");
            
            // The subtitle reads "code - description" from whichever customer source the
            // constructor stored.
            if (Cliente!=null)
                pageModalBase.subTitlePage = Cliente.Code+" - " + Cliente.Description;
            else
                pageModalBase.subTitlePage = CustOfAdmin.Customer.Code + " - " + CustOfAdmin.Customer.Description;


            scrollContent.BackgroundColor = AppStyle.PageBG_color;
            // Until OnLoad runs, the page only shows the loading indicator, wrapped in a
            // StackLayout so OnLoad can clear it.
            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Orientation  =  StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5,0,5,0),
                Children =
                        {                            
                            RootPage.InitLoading()
                        }
            };

           

        }

        /// <summary>
        /// The tiles sit in one row at fixed columns. Statement (0) and collections (1) are added
        /// only when the logged-in user has Enable_ElevApp; quotes/orders (2) is always added, so
        /// without that flag the row holds one tile at column 2.
        /// </summary>
        public List<Chiamata_Menu.ChiamataMenuItem> GetMenuItems()
        {

            List<Chiamata_Menu.ChiamataMenuItem> lst = new List<Chiamata_Menu.ChiamataMenuItem>();

            if (App.BL.UtenteLoggato.Enable_ElevApp)
            {
                lst.Add(new Chiamata_Menu.ChiamataMenuItem
                {                    
                    BackgroundColor = Color.FromHex("#14a5c2"),
                    IconImage = "ico_statement.gif",
                    Column = 0,
                    Row = 0,
                    TipoAbilitazione = EnModulo.Funzioni,
                    Operazione = EnMenuClienteDettaglio.EstrattoConto,
                    Text = App.BL.Get_LabelText(this, EnMenuClienteDettaglio.EstrattoConto.ToString(), "Estratto conto")
                });


                lst.Add(new Chiamata_Menu.ChiamataMenuItem
                {                  
                    BackgroundColor = Color.FromHex("#e03760"),
                    IconImage = "Ico_Cliente_Incassi.png",
                    Column = 1,
                    Row = 0,
                    Operazione = EnMenuClienteDettaglio.Incassi,
                    TipoAbilitazione = EnModulo.Funzioni,
                    Text = App.BL.Get_LabelText(this, EnMenuClienteDettaglio.Incassi.ToString(), "Incassi")
                });              


            }

            lst.Add(new Chiamata_Menu.ChiamataMenuItem
            { 
                BackgroundColor = Color.FromHex("#9c9595"),
                IconImage = "ico_preventivi_ordini.png",
                Column = 2,
                Row = 0,
                Operazione = EnMenuClienteDettaglio.PreventiviOrdini,
                TipoAbilitazione = EnModulo.Funzioni,
                Text = App.BL.Get_LabelText(this, EnMenuClienteDettaglio.PreventiviOrdini.ToString(), "Preventivi / Ordini")
            });


            

            return lst;
        }
        
        /// <summary>
        /// The parameterless overload always refetches the data.
        /// </summary>
        public void OnLoad()
        {
            OnLoad(true);
        }

        /// <summary>
        /// With reload false, the fetch is skipped and the page is rebuilt from the ClienteDetail
        /// and ElevatorAdmin already held, so a reload must have run at least once before.
        /// </summary>
        public void OnLoad(bool reload)
        {

            if (reload)
            { 
                if (Cliente != null)
                { 
                    // Here the list item's Code is parsed to int for the detail call (a
                    // non-numeric code makes Convert.ToInt32 throw) but passed as-is for the lift
                    // list.
                    ClienteDetail = App.BL.Client.client_Customers.Get_CustomerDetail(Convert.ToInt32(Cliente.Code), Cliente.CompanyCode);
                    ElevatorAdmin = App.BL.Client.client_Administrators.Get_ElencoElevator_Customer(Cliente.Code, Cliente.CompanyCode);
                }
                else
                {  
                    // The statement record's Customer.Code is used directly for the detail call
                    // and converted to string for the lift list: the reverse of the branch above.
                    ClienteDetail = App.BL.Client.client_Customers.Get_CustomerDetail(CustOfAdmin.Customer.Code, CustOfAdmin.Customer.CompanyCode);
                    ElevatorAdmin= App.BL.Client.client_Administrators.Get_ElencoElevator_Customer(Convert.ToString( CustOfAdmin.Customer.Code), CustOfAdmin.Customer.CompanyCode);
                }

            }

            
            // The address line is joined as "Address Locality (Prov) ", so empty parts leave extra
            // spaces.
            StackLayout CartellaCliente = new StackLayout()
            {
                
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                   new LabelValue_Detail("Indirizzo:", ClienteDetail.Address+" "+ ClienteDetail.Locality + " (" + ClienteDetail.Prov +") "  ,"lblClienteDettaglio_indirizzo",this),
                   new LabelValue_Detail("Tel:",ClienteDetail.Tel,"lblClienteDettaglio_Tel",this),
                   new LabelValue_Detail("Fax:",ClienteDetail.TelFax,"lblClienteDettaglio_TelFax",this)
                }
            };

            // The header is a tappable silver strip; it shows and hides stackImpiantoExpand
            // through StackImpianto_OnTapped.
            var stackImpianto = new TappedStackLayout()
            {
                BackgroundColor = Color.Silver,
                Padding = new Thickness(1, 1, 1, 1),
                Children =
                {
                    new ImageLabelDetail("ico_chiamata_impianto.png","Impianto",30, 18, FontAttributes.Bold, LayoutOptions.FillAndExpand)                    
                }
            };
            
            stackImpiantoExpand = new StackLayout()
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false
            };

            stackImpianto.OnTapped += StackImpianto_OnTapped;

            foreach (Elevator_ListItem itm in ElevatorAdmin)
            {
                // The label is left empty and the value joins code, description, address,
                // postcode, locality and province; the lift item is passed along so the click
                // handler gets it back as its source.
                LabelValue_Detail_link LblElevator = new LabelValue_Detail_link("", itm.Code + " " + itm.Description + "  " + itm.Address + " " + itm.Cap + " " + itm.Locality + " (" + itm.Prov + ") ", "", this, itm);
                LblElevator.onClick += LblElevator_onClick; ;
                stackImpiantoExpand.Children.Add(LblElevator);
            }
            
            
            CartellaCliente.Children.Add(stackImpianto);
            CartellaCliente.Children.Add(stackImpiantoExpand);

            // This removes the loading indicator (or the previous layout) before the content is
            // replaced.
            if (scrollContent.Content is StackLayout)
                ((StackLayout)scrollContent.Content).Children.Clear();

            // A new menu is built on every load, so the Tapped handler is attached to the new
            // instance each time.
            var listMenu = GetMenuItems();
            menu = new Chiamata_Menu(listMenu);
            menu.Tapped += Menu_Tapped;

            // The final layout stacks the customer block (address, lift header, lift panel) above
            // the tile menu.
            scrollContent.Content = new StackLayout()
            {
                
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5,0,5,0),
                Children = { CartellaCliente ,menu }
            };

            


        }        

        /// <summary>
        /// Each tap flips visibility, so the lift panel opens and closes alternately.
        /// </summary>
        private void StackImpianto_OnTapped(object dataSource)
        {
            stackImpiantoExpand.IsVisible = !stackImpiantoExpand.IsVisible;
        }

        public delegate void callbackDelegate_Link(object data);


        /// <summary>
        /// The source is the Elevator_ListItem handed to the link row in OnLoad; it opens the lift
        /// registry page as a popup.
        /// </summary>
        private void LblElevator_onClick(object source)
        {
            Elevator_ListItem itmsel = (Elevator_ListItem)source;
            Page_Anagrafica_Impianti page = new Page_Anagrafica_Impianti(null,null, itmsel);
            pageModalBase = RootPage.NavigateToPopup(page);

        }

        /// <summary>
        /// Operazione is cast to EnMenuClienteDettaglio, so each tile must carry a value of that
        /// enum. Values with no case do nothing.
        /// </summary>
        void Menu_Tapped(object sender, Chiamata_MenuEventArgs e)
        {

            EnMenuClienteDettaglio Op = (EnMenuClienteDettaglio)e.Chiamata.Operazione;
         switch(Op)
            {
                case EnMenuClienteDettaglio.PreventiviOrdini:
                    // Unlike the other two cases, the popup returned here is not kept in
                    // pageModalBase.
                    RootPage.NavigateToPopup(new Page_Preventivi_Ordini(EnTipo_PreventiviOrdini.Cliente, ClienteDetail));
                    break;

                case EnMenuClienteDettaglio.EstrattoConto:
                    // The statement page takes only the customer detail; its first two arguments
                    // are null.
                    Page_Amministratore_EstrattoConto_Cliente page = new Page_Amministratore_EstrattoConto_Cliente(null,null,ClienteDetail);
                    pageModalBase = RootPage.NavigateToPopup(page);
                    break;
                case EnMenuClienteDettaglio.Incassi:
                    Page_Incassi pageIncassi = new Page_Incassi(EnIncassi.Cliente,null,ClienteDetail);
                   
                    pageModalBase = RootPage.NavigateToPopup(pageIncassi);
                    break;


            }
        }
    }
    #endregion Constructors
}
