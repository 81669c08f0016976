/*
 * Shows an inventory count screen for one warehouse, where the user finds an article, opens its
 * detail control and records the count. The constructor only stores the warehouse and count
 * number. OnInit then sets the title, subtitle and a loading indicator; it needs pageModalBase to
 * be assigned first. OnLoad builds the search tabs, the result list, the menus and the control
 * bar, and it must run before any search handler, because those handlers use the text boxes and
 * layouts it creates. Searches fill searchContent with tappable rows, and picking a row or
 * scanning a barcode goes through VisualizzaArticolo, which swaps in the article detail control
 * and clears the search boxes.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using System.Collections.Generic;
using RenbeRex.ElevApp.Model.Inventory;
using RenbeRex.ElevApp.Model;
using RenbeRex.AppMag.Model;
using Acr.BarCodes;
using ImageButton = RenbeRex.GaltaZa.BL.Control.ImageButton;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_Inventario_Rilevazione_Articolo : ContentPage , IPageModal, IPage
    {
        /// <summary>
        /// The search boxes are created again on every OnLoad, and the search and reset handlers
        /// read or write them through these properties.
        /// </summary>
        private TextBox txtSearchArticolo { get; set; }
        private TextBox txtSearchBarcode { get; set; }       
        private TextBox txtSearchFamigliaArticolo { get; set; }       
        private TextBox txtSearchCodiceArticolo { get; set; }
        /// <summary>
        /// Holds one tappable row per search result; CercaArticolo clears it before each search,
        /// and it is cleared again once a row is picked.
        /// </summary>
        public TabContent searchContent { get; set; }
       

        public event ChangeData changeData;

        public RenbeRex.GaltaZa.Control.Chiamata_Menu menu { get; set; }

        /// <summary>
        /// Warehouse being counted: its Code scopes every article search and is passed to the
        /// detail control, and Description and Code form the subtitle.
        /// </summary>
        private Magazzini Magazzino { get; set; }

        /// <summary>
        /// OnInit writes subTitlePage on this without a null check, so it must be set before OnInit
        /// runs; the SceltaMagazzino menu operation closes it.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        public ModalPage pageConfirmNFC { get; set; }
        /// <summary>
        /// A value of -1 marks an automatic count, and any other value is shown in the title as the
        /// count number.
        /// </summary>
        public  int NumRilevazione { get; set; }

        /// <summary>
        /// True only when NumRilevazione is exactly -1; for example 5 gives false and the numbered
        /// title.
        /// </summary>
        public bool RilevazioneAutomatica
        {
            get
            {
                return NumRilevazione == -1;
            }
        }


        /// <summary>
        /// Only stores the arguments; all UI is built later by OnInit and OnLoad.
        /// </summary>
        public Page_Inventario_Rilevazione_Articolo(Magazzini magazzino, int numRilevazione, bool reload)
        {
            InitializeComponent();
            Magazzino = magazzino;
            NumRilevazione = numRilevazione;
        }

        public void OnInit()
        {

            Style = AppStyle.PageStyle;  
            if (RilevazioneAutomatica)
            {
                this.Title = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Title_Automatica", "INVENTARIO-N°RILEVAZIONE \"AUTOMATICA\"");
            }
            else
            {
                // With NumRilevazione 3 and the default label, the placeholder is replaced to give
                // INVENTARIO-N°RILEVAZIONE "3".
                this.Title = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Title_NumeroRilevazione", "INVENTARIO-N°RILEVAZIONE \"[NRILEVAZIONE]\"").Replace("[NRILEVAZIONE]", this.NumRilevazione.ToString());
            }
            // For example a warehouse with Description "Centrale" and Code "01" gives the subtitle
            // "Centrale(01)".
            this.pageModalBase.subTitlePage = Magazzino.Description + "(" + Magazzino.Code + ")";
            this.scrollContent.BackgroundColor = AppStyle.PageBG_color;
            // Temporary content that shows only the loading indicator; OnLoad later replaces it
            // with the search layout.
            this.scrollContent.Content = new StackLayout()
            {
                // Estendi alla pagina
                BackgroundColor =Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5,0,5,0), 
                Children =
                {
                    RootPage.InitLoading()   // Indicatore di caricamento
                }
            }; 
        }

        /// <summary>
        /// Rebuilds the whole page through OnLoad, so any search results and article detail shown
        /// are discarded.
        /// </summary>
        private void Page_Chiamata_Dettaglio_changeData(bool reload)
        {

            this.OnLoad(reload);
        }

        public void LoadControlMenu()
        {
            // A new control menu is built from GetControlMenuItems on each call; removing the
            // handler before adding it keeps the handler subscribed only once.
            var controlMenu = new Chiamata_ControlMenu(GetControlMenuItems());
            controlMenu.Tapped -= _ControlMenu_Tapped_;
            controlMenu.Tapped += _ControlMenu_Tapped_;                        
            // Clearing first prevents repeated loads from stacking several control menus in the
            // bar.
            this.ControlBar.Children.Clear();
            this.ControlBar.Children.Add(controlMenu);
        }

        private void _ControlMenu_Tapped_(object sender, Chiamata_ControlMenuEventArgs e)
        {
            // The item's operation is cast to EnOperazioniInventario; values other than the three
            // handled cases do nothing.
            switch ((EnOperazioniInventario)e.Item.Operazione)
            {
                case EnOperazioniInventario.SceltaMagazzino:
                    // Closes the modal page that hosts this page, leaving the count screen.
                    this.pageModalBase.Close();
                    break;
                case EnOperazioniInventario.Leggi:
                    Launch_BarcodeSearch();
                    break;
                case EnOperazioniInventario.Annulla:
                    // Rebuilds the page from scratch, which drops the current search results and
                    // article detail.
                    this.OnLoad();
                    break;
            }
        }


        /// <summary>
        /// Shows only the first validation entry, using its type as the alert title and its text as
        /// the message, and returns the same object whether or not an alert was shown.
        /// </summary>
        public ChiamataDetail ValidateOperation(ChiamataDetail chiamat)
        {
            if (chiamat != null && chiamat.validation != null)
            {
                App.displayAlert(chiamat.validation[0].ValidateType.ToString(),
                                    chiamat.validation[0].Text,
                                    RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Salva_cancel", "Chiudi"));

                return chiamat;
            }

            return chiamat;
        }

        public List<RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            // The three items appear in this order, and each item's Operazione value is what
            // _ControlMenu_Tapped_ switches on.
            List<RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem> items = new List<RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem>()
            {         
                new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem() { BackgroundColor = Color.Transparent, IconImage= "ico_menu_accetta.png", Operazione = EnOperazioniInventario.SceltaMagazzino, Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, EnOperazioniInventario.SceltaMagazzino.ToString(), "SceltaMagazzino")},
                new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem() { BackgroundColor = Color.Transparent, IconImage= "ico_menu_Leggi.gif", Operazione = EnOperazioniInventario.Leggi, Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, EnArticoloSelezio.Leggi.ToString(), "Leggi")},
                new RenbeRex.GaltaZa.Control.Chiamata_ControlMenu.Chiamata_ControlMenuItem() { BackgroundColor = Color.Transparent, IconImage= "ico_menu_restituisci.png", Operazione = EnOperazioniInventario.Annulla, Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, EnOperazioniInventario.Annulla.ToString(), "Annulla")},
            };

          

            return items;
        }

        public List<RenbeRex.GaltaZa.Control.Chiamata_Menu.ChiamataMenuItem> GetMenuItems()
        {
            // A single Barcode entry; OnLoad builds the menu property from this list.
            List<RenbeRex.GaltaZa.Control.Chiamata_Menu.ChiamataMenuItem> items = new List<RenbeRex.GaltaZa.Control.Chiamata_Menu.ChiamataMenuItem>()
            {
                new RenbeRex.GaltaZa.Control.Chiamata_Menu.ChiamataMenuItem() { BackgroundColor = Color.FromHex("#14a5c2"), IconImage= "icon_Photo_BarCode.png", Operazione = EnMenuInventario.Barcode, Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, EnMenuInventario.Barcode.ToString(), "Barcode") },

            };

         

            return items;
        }

        /// <summary>
        ///  第一次初始化 加载
        /// </summary>
        public void OnLoad()
        {

            // A first load always goes through the full rebuild with reload set to true.
            this.OnLoad(true);
        }

        /// <summary>
        /// Vertical container holding the tabs, the result list and, when an article is shown, at
        /// most one detail control.
        /// </summary>
        private StackLayout detail { get; set; }

        /// <summary>
        /// Current article detail control, or null when none is displayed or after
        /// VisualizzaArticolo removes it.
        /// </summary>
        private Control_Inventario_DettagliArticolo articoloContent { get; set; }


        public void OnLoad(bool reload)
        {

            var colorBorder = Color.FromHex("#060606");
            TabsControl tabs = new TabsControl(Color.FromHex("#d9effa"), Color.FromHex("#6dc1e7"), 2, Color.FromHex("f6ffff"), Color.FromHex("286986"), 20);
            tabs.TabHeight = 20;
            // Selecting the tab whose code is "Barcode" starts the camera scanner through
            // Tabs_TabSelect.
            tabs.TabSelect += Tabs_TabSelect;

            var TabBarcode = new TabControl("Barcode", "Barcode", tabs);
            // The Barcode tab starts out selected.
            TabBarcode.IsSelected = true; // selezionato

            txtSearchBarcode = new TextBox("Barcode", "", "", colorBorder, null, null, 30);


            // Starts empty and is filled only by CercaArticolo.
            searchContent = new TabContent(Color.Transparent,Color.Transparent, 2);


            ImageButton btnCercaBarcode = new ImageButton(new ImageButtonItem()
            {
                Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(
                            this,
                            "btnCercaBarcode",
                            "Cerca"),
                IconImage = "ico_search.png"
            });
            btnCercaBarcode.Tapped += BtnCercaBarcode_Tapped;
            TabBarcode.ContentTab.Children.Add(txtSearchBarcode);  // aggiungo alla pagina il dato che sto visualizzando
            TabBarcode.ContentTab.Children.Add(btnCercaBarcode);



            // The Code tab places the family box and the code box side by side, and both are sent
            // together to the search.
            var TabCodice = new TabControl("Code", "Codice articolo", tabs);
              
            StackLayout stack_ricerca = new StackLayout() { Orientation = StackOrientation.Horizontal };
            txtSearchFamigliaArticolo = new TextBox("Articolo:(famiglia-codice)", "", "", colorBorder, null, 50);

            txtSearchCodiceArticolo = new TextBox("", "", "", colorBorder, null, 150, null);

            stack_ricerca.Children.Add(txtSearchFamigliaArticolo);
            stack_ricerca.Children.Add(txtSearchCodiceArticolo);

            ImageButton btnCercaCodiceArticolo = new ImageButton(new ImageButtonItem()
            {
                Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(
                            this,
                            "btnCercaCodiceArticolo",
                            "Cerca"),
                IconImage = "ico_search.png"
            });
            btnCercaCodiceArticolo.Tapped += BtnCercaCodiceArticolo_Tapped;

            TabCodice.ContentTab.Children.Add(stack_ricerca);  // aggiungo alla pagina il dato che sto visualizzando
            TabCodice.ContentTab.Children.Add(btnCercaCodiceArticolo);  // aggiungo alla pagina il dato che sto visualizzando




            var TabDescrizione = new TabControl("Descrizione", "Descrizione", tabs);
            txtSearchArticolo = new TextBox("Descrizione", "", "", colorBorder, null, null);
            ImageButton btnCercaArticolo= new ImageButton(new ImageButtonItem()
            {
                Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(
                            this,
                            "btnCercaArticolo",
                            "Cerca"),
                IconImage = "ico_search.png"
            });
            
            btnCercaArticolo.Tapped += BtnCercaArticolo_Tapped;
            TabDescrizione.ContentTab.Children.Add(txtSearchArticolo);  // aggiungo alla pagina il dato che sto visualizzando
            TabDescrizione.ContentTab.Children.Add(btnCercaArticolo);  // aggiungo alla pagina il dato che sto visualizzando


            var TabNFC = new TabControl("NFC", "NFC", tabs);
            TextBox txtSearchNFC = new TextBox("NFC", "", "", colorBorder);
            ImageButton btnCercaNFC= new ImageButton(new ImageButtonItem()
            {
                Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(
                            this,
                            "btnCercaNfc",
                            "Cerca"),
                IconImage = "ico_search.png"
            });
            TabNFC.ContentTab.Children.Add(txtSearchNFC);  // aggiungo alla pagina il dato che sto visualizzando
            TabNFC.ContentTab.Children.Add(btnCercaNFC);  // aggiungo alla pagina il dato che sto visualizzando

            // Searching while typing is enabled only when the device parameter returns the string
            // "1"; otherwise a search runs only when a Cerca button is tapped.
            if (App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.Infpal, EnDeviceParameterFuncion.Qta_Abilitati) == "1")
            {

                txtSearchCodiceArticolo.TextChange += TxtSearchCodiceArticolo_TextChange;
                txtSearchArticolo.TextChange += TxtSearchArticolo_TextChange;
                txtSearchBarcode.TextChange += TxtSearchBarcode_TextChange;                
                txtSearchFamigliaArticolo.TextChange += TxtSearchFamigliaArticolo_TextChange;
            }

            // Tabs are shown in the order they are added, and refresh is called after the list is
            // complete.
            tabs.tabs.Add(TabBarcode);
            tabs.tabs.Add(TabCodice);
            tabs.tabs.Add(TabDescrizione);

            tabs.refresh();


            // This layout is the one VisualizzaArticolo later adds the article detail control to
            // and removes it from.
            detail = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    tabs,
                    searchContent
                }
            };

            // 主内容
            if (this.scrollContent.Content is StackLayout)
            {
                ((StackLayout)this.scrollContent.Content).Children.Clear(); // 清理内容            
            }

            // Menu
            var  items = GetMenuItems();
            // A new menu instance is created on every load, from GetMenuItems.
            menu = new Chiamata_Menu(items);
            menu.Tapped += Menu_Tapped;


            // 最终内容
            this.scrollContent.Content = new StackLayout()
            {
                // Estendi alla pagina
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                    detail
                }
            };

            // The control bar is rebuilt last, after the new content is in place.
            this.LoadControlMenu();
        }

        private void TxtSearchFamigliaArticolo_TextChange(string value)
        {
            // Family and code are always sent together, with barcode and description empty, so
            // typing in either box searches on both.
            this.CercaArticolo(this.txtSearchFamigliaArticolo.Text, this.txtSearchCodiceArticolo.Text, "","");
        }

        private void TxtSearchBarcode_TextChange(string value)
        {
        }

        private void TxtSearchArticolo_TextChange(string value)
        {
            // A description search sends only the description and leaves the other criteria empty.
            this.CercaArticolo( "","", "", this.txtSearchArticolo.Text);
        }

        private void TxtSearchCodiceArticolo_TextChange(string value)
        {
            this.CercaArticolo(this.txtSearchFamigliaArticolo.Text, this.txtSearchCodiceArticolo.Text, "", "");
        }
                
        private void BtnCercaArticolo_Tapped(object sender, ImageButtonEventArgs e)
        {  
            this.CercaArticolo("", "", "", this.txtSearchArticolo.Text);
        }
        

        /// <summary>
        /// Clears the previous results, queries the inventory client with the warehouse code and
        /// the four criteria, and adds one tappable row per article returned; when no article
        /// matches, the list stays empty.
        /// </summary>
        private void CercaArticolo(string famigliaArticolo, string codArticolo,string barcode,string descrizione)
        {
            this.searchContent.Children.Clear();

            foreach (var art in App.BL.Client.client_Inventory.Get_ListaArticoli(Magazzino.Code, famigliaArticolo, codArticolo, barcode, descrizione))
            {
                Label lbl = new Label();
                lbl.HeightRequest = 15;
                lbl.FontSize = 15;
                // For example Family "AB" and Code "123" give the row title "AB-123".
                lbl.Text = art.Family + "-" + art.Code;
                lbl.TextColor = Color.FromHex("#538552");

                Label lbl2 = new Label();
                lbl2.HeightRequest = 15;
                lbl2.FontSize = 15;
                lbl2.Text = art.Description;
                lbl2.TextColor = Color.FromHex("#538552");

                // The article is passed as the row's source so that SearchContentItem_Tapped can
                // get it back through e.Source.
                TabContent tabContent = new TabContent(Color.White, Color.Black, 2, art, lbl);
                tabContent.Padding = new Thickness(0, 0, 0, 2);
                tabContent.Tapped += SearchContentItem_Tapped;
                tabContent.Children.Add(lbl);
                tabContent.Children.Add(lbl2);
                searchContent.Children.Add(tabContent);
            }
        }

        private void SearchContentItem_Tapped(object sender, TabContentArgs e)
        {
            // Shows the picked article with search set to true, then clears the result list so
            // only the detail remains.
            var art = (RenbeRex.ElevApp.Model.Inventory.Article)e.Source;
            this.VisualizzaArticolo(art.Family, art.Code, "",true);            
            this.searchContent.Children.Clear();
        }

        private void BtnCercaCodiceArticolo_Tapped(object sender, ImageButtonEventArgs e)
        {
            
            this.CercaArticolo(this.txtSearchFamigliaArticolo.Text, this.txtSearchCodiceArticolo.Text,"","");
            

        }

        private void BtnCercaBarcode_Tapped(object sender, ImageButtonEventArgs e)
        {
            
            this.CercaArticolo("", "", this.txtSearchBarcode.Text, "");
            
        }

        /// <summary>
        /// Article loaded by the last VisualizzaArticolo call; it is null when nothing was found or
        /// when an uncoded placeholder was dropped.
        /// </summary>
        private Article ArticoloLetto { get; set; }

        private List<double> Rilevazioni { get; set; }
        private void VisualizzaArticolo(string famigliaArticolo, string codArticolo, string barcode,bool search)
        {
            // The lookup gets family and code from a picked row, or only a barcode from a scan.
            ArticoloLetto = App.BL.Client.client_Inventory.Get_Articolo(famigliaArticolo, codArticolo, barcode);

            // When the article comes from the search list, a result whose description is "** Non
            // codificato **" is dropped and no detail is shown; a barcode scan passes search as
            // false, so that same placeholder is kept and displayed.
            if ( ArticoloLetto != null && ArticoloLetto.Description == "** Non codificato **" && search)
            {
                ArticoloLetto = null;
            }

            // The break is needed because removing from Children while the foreach is still
            // iterating it would throw an InvalidOperationException.
            foreach (var vw in detail.Children)
            {
                if (vw is Control_Inventario_DettagliArticolo)
                {
                    detail.Children.Remove(vw);
                    articoloContent = null;
                    break;
                }
            }

            if (ArticoloLetto != null)
            {
                if (articoloContent == null)
                {
                    // A new detail control receives the article, the count number, the Rilevazioni
                    // list and the warehouse code, and its Alert and ArticoloSalvato events are
                    // routed back to this page.
                    articoloContent = new Control_Inventario_DettagliArticolo(ArticoloLetto, NumRilevazione, Rilevazioni, Magazzino.Code);
                    articoloContent.Alert += ArticoloContent_Alert;
                    articoloContent.ArticoloSalvato += ArticoloContent_ArticoloSalvato;
                    detail.Children.Add(articoloContent);
                }
                else
                {
                    // Reuses an existing control instead of creating a new one.
                    articoloContent.Articolo = ArticoloLetto;
                    articoloContent.Refresh();
                }
            }

            // The search boxes are cleared after every lookup, even when no article was found.
            Reset();
        }

        private void ArticoloContent_ArticoloSalvato()
        {
            
            // After the detail control reports a save, the search boxes are emptied ready for the
            // next article.
            Reset();
        }

        private void Reset()
        {
            txtSearchBarcode.Text = "";
            txtSearchCodiceArticolo.Text = "";
            txtSearchArticolo.Text = "";
            txtSearchFamigliaArticolo.Text = "";
        }

        private void ArticoloContent_Alert(string message)
        {
            // Every alert from the detail control is shown with the fixed title "Errore" and an OK
            // button.
            App.displayAlert("Errore",
                                 message,
                                 "OK"
                                 );
        }

        private void Tabs_TabSelect(object sender, TabEventArgs e)
        {
            // Matches the code given to TabBarcode in OnLoad; the other tabs do nothing extra when
            // selected.
            if(e.Tab.Code == "Barcode")
            {
                Launch_BarcodeSearch();
            }
        }

        /// <summary>
        /// Reads a code with the Acr.BarCodes scanner; on failure it shows a message, and on
        /// success it loads the article by barcode alone.
        /// </summary>
        private async void Launch_BarcodeSearch()
        {

            BarCodeResult result = await Acr.BarCodes.BarCodes.Instance.Read();
            if (!result.Success)
                await RenbeRex.GaltaZa.MasterDetail.App.displayConfirm(
                                  "Lettura barcode fallita!",
                                  "Impossibile leggere il barcode",
                                  "OK");

            else
            {
              this.txtSearchBarcode.Text = result.Code;
              // Passes search as false so that an unknown barcode still shows the uncoded
              // placeholder article.
              this.VisualizzaArticolo("", "",result.Code,false);
              
            }
        }

        private void Menu_Tapped(object sender, Chiamata_MenuEventArgs e)
        {
         
        }  

        /// <summary>
        /// When the modal page closes, the page is rebuilt through OnLoad.
        /// </summary>
        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            this.OnLoad();

           
        }

    }
}
