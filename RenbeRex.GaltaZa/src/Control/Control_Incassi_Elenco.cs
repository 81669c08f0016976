/*
 * Builds and maintains one expandable card for a customer's collections. The card shows a customer
 * header, one framed block per document with its amounts and payment choices, and a summary grid
 * of payment selections. Refresh rebuilds the whole view tree from the Accounting object and
 * replaces Content, so the pay-all, cancel-all and popup-close handlers end by calling it with
 * fresh data. Those handlers call the accounting client, take the returned list, find this
 * customer by code and rebuild. Whether the card is expanded is held only in btnZoom's icon name,
 * which BtnZoom_Tapped reads and flips, and each rebuild resets it to the collapsed icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.Global.Model;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.Pages;
using RenbeRex.GaltaZa.BL.Pages.Elevapp;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using Xamarin.Forms;
using ImageButton = RenbeRex.GaltaZa.BL.Control.ImageButton;
using RenbeRex.ElevApp.Model;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.Pages;

namespace RenbeRex.GaltaZa.Control
{
    /// <summary>
    /// Control_Incassi_Elenco: Control that represent a single row of Partita (item of the Incassi list)
    /// </summary>
    public class Control_Incassi_Elenco : ContentView, IPageModal
    {
        #region [ Properties ]

        /// <summary>
        /// Full summary grid: one row per SummaryList entry, hidden at first; tapping it swaps to
        /// GridRiepilogoSmall.
        /// </summary>
        Grid GridRiepilogo;
        /// <summary>
        /// Compact summary grid: only entries with a non-zero DocCount, visible at first; tapping
        /// it swaps to GridRiepilogo.
        /// </summary>
        Grid GridRiepilogoSmall;


        /// <summary>
        /// Header grid of the card, holding the zoom button, the total due and the two pay-all and
        /// cancel-all buttons; recreated on every Refresh.
        /// </summary>
        Grid grid;
        /// <summary>
        /// Button for view the "Dettaglio Partita"
        /// </summary>
        ImageButton BtnDetPartita;
        /// <summary>
        /// Grid of partita
        /// </summary>
        Grid gridPArtita;
        /// <summary>
        /// Button for view the Document
        /// </summary>
        ImageButton BtnVisDoc;
        /// <summary>
        /// Button for cancel all documents
        /// </summary>
        ImageButton btnAnnullaTutto;
        /// <summary>
        /// Button for pay all documents
        /// </summary>
        ImageButton btnIncassaTutto;
        /// <summary>
        /// Button for open and close the list of documents
        /// </summary>
        ImageButton btnZoom;
        /// <summary>
        /// StackLayout expandable (contain all documents)
        /// </summary>
        StackLayout stackExpand;
        /// <summary>
        /// StackLayout that represent single document
        /// </summary>
        TappedStackLayout stackPartita;
        /// <summary>
        /// Locally Page_Incassi_Partita
        /// </summary>
        Page_Incassi_Partita PagePartita { get; set; }
        /// <summary>
        /// Locally Base.PageModal
        /// </summary>
        IPageModal PageModal { get; set; }
        /// <summary>
        /// StackLayout that containt the Grid of Documents
        /// </summary>
        StackLayout StackStatusPartita;

        /// <summary>
        /// Property to set the single Accounting_Encashment_Customer
        /// </summary>
        public Accounting_Encashment_Customer Accounting { get; set; }
        /// <summary>
        /// Property to set the Accounting_Encashment_List
        /// </summary>
        public Accounting_Encashment_List AccountingEncash { get; set; }
        /// <summary>
        /// Holds the modal returned by RootPage.NavigateToPopup when the document detail page is
        /// opened from BtnDetPartita_OnTapped.
        /// </summary>
        public RenbeRex.GaltaZa.Pages.ModalPage pageModalBase { get; set; }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="accounting"></param>
        /// <param name="accountingEncash"></param>
        public Control_Incassi_Elenco(Accounting_Encashment_Customer accounting, Accounting_Encashment_List accountingEncash)
        {
            // Both objects are stored before the first build because Refresh reads Accounting for
            // every label and the handlers read AccountingEncash for the administrator and company
            // codes.
            this.Accounting = accounting;
            this.AccountingEncash = accountingEncash;
            // Builds the initial content with Reload false, so the card starts collapsed with the
            // action buttons hidden.
            Refresh(Accounting, false);
        }

        /// <summary>
        /// Event for onTapped
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Forwards a tap on the card to the zoom handler, passing btnZoom as sender because
            // BtnZoom_Tapped casts the sender to ImageButton; the null event args are never read
            // there.
            BtnZoom_Tapped(btnZoom, null);
        }

        /// <summary>
        /// Refresh the page
        /// </summary>
        /// <param name="AccountingReload">Accounting_Encashment_Customer </param>
        public void Refresh(Accounting_Encashment_Customer AccountingReload, bool Reload)
        {
            //Reload the Accounting else set in constructor
            if (AccountingReload != null)
                this.Accounting = AccountingReload;

            #region [ Local Methods ]

            //-------------------------
            string docFlags = "";
            // Declared outside the document loop, so a document whose code matches no switch case
            // keeps the text of the previous document; the first document falls back to the empty
            // string.
            string tipo_incasso = "";
            string tipo_assolve = "";

            // Inner white layout of the card; every header element, the grid and stackExpand are
            // stacked inside it.
            StackLayout stackL = new StackLayout
            {
                BackgroundColor = Color.FromHex("#ffffff"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0)
            };

            //Add Border
            Frame f = new Frame() { HasShadow = false, OutlineColor = Color.FromHex("#e1e4e9") };
            // A 2-unit padding between the outlined Frame and the white stack makes the outline
            // read as a thin border.
            f.Padding = new Thickness(2, 2, 2, 2);

            //Set StackLayout Contents inside Frame (so have the border impression)
            f.Content = stackL;

            //Add the Tap
            TapGestureRecognizer Tap_commands = new TapGestureRecognizer();
            // The tap is attached to the whole inner stack, so tapping anywhere on the card
            // behaves like pressing the zoom button.
            Tap_commands.Tapped += TapGestureRecognizer_Tapped;
            stackL.GestureRecognizers.Add(Tap_commands);

            //-------------------------
            //Add the ImageLabel with code and Descr. of client
            ImageLabelDetail Cliente = new ImageLabelDetail("ico_customers_card.gif", Accounting.Customer.Code + "- " + Accounting.Customer.Description, 30, 14, FontAttributes.Bold, LayoutOptions.FillAndExpand);

            // Address line in the form "Address - Cap Locality (Prov) ", built by plain
            // concatenation of the customer fields.
            ImageLabelDetail Indirizzo = new ImageLabelDetail("", Accounting.Customer.Address + " - " + Accounting.Customer.Cap + " " + Accounting.Customer.Locality + " (" + Accounting.Customer.Prov + ") ", 30, 12, FontAttributes.None, LayoutOptions.FillAndExpand);

            //The button for expand and compress the list
            btnZoom = new ImageButton(new ImageButtonItem() { IconImage = "ico_zoom_plus.png" });
            // The new button starts with the plus icon, which BtnZoom_Tapped treats as the
            // collapsed state; a rebuild therefore always resets expansion.
            btnZoom.Tapped += BtnZoom_Tapped;

            //Add the amount to pay for the Customer
            ImageLabelDetail Totale_da_saldare = new ImageLabelDetail("", "Totale dovuto: " + this.Accounting.Total_Amount_toString, 0, 13, FontAttributes.Bold, Color.FromHex("#000000"), LayoutOptions.Center);

            //Add children to StackLayout for manage
            stackL.Children.Add(Cliente);
            stackL.Children.Add(Indirizzo);

            // The star widths below are 3, 10, 5 and 5, totalling 23 units, so the zoom button
            // gets 3/23 of the width, the total due 10/23 and each action button 5/23.
            grid = new Grid()
            {
                ColumnSpacing = 1,
                RowSpacing = 1
            };

            //RowDefinition
            grid.RowDefinitions.Add(new RowDefinition()
            {
                Height = new GridLength(1, GridUnitType.Star)
            });

            //ColumnDefinition
            grid.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = new GridLength(3, GridUnitType.Star)
            });

            grid.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = new GridLength(10, GridUnitType.Star)
            });

            grid.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = new GridLength(5, GridUnitType.Star)
            });

            grid.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = new GridLength(5, GridUnitType.Star)
            });

            //Button for pay all, set visible to false and verify the list of Documents for set visible or not
            btnIncassaTutto = new ImageButton(new ImageButtonItem()
            {
                IconImage = "Ico_incassi_incassa_tutto.png",
                Text = "Incassa tutto", dataSource = Accounting.Customer.Code, dataSource2 = this.Accounting.StatementList
            });

            // Hidden until the card is expanded; BtnZoom_Tapped keeps this button's visibility
            // equal to stackExpand's.
            btnIncassaTutto.IsVisible = false;
            btnIncassaTutto.Tapped += BtnIncassaTutto_Tapped;

            //Button for cancel all, set visible to false and verify the list of Documents for set visible or not
            btnAnnullaTutto = new ImageButton(new ImageButtonItem()
            {
                IconImage = "Ico_incassi_annulla_tutto.png",
                Text = "Annulla Tutto",
                dataSource = Accounting.Customer.Code,
                dataSource2 = this.Accounting.StatementList
            });

            // The customer code stored in dataSource is what the handler later sends to the server
            // and converts to int to find this customer in the reply.
            btnAnnullaTutto.Tapped += BtnAnnullaTutto_OnTapped;
            btnAnnullaTutto.IsVisible = false;

            //Add child to grid
            grid.Children.Add(btnZoom, 0, 0);
            // Row 0 layout: zoom button in column 0, total due in column 1, pay-all in column 2,
            // cancel-all in column 3.
            grid.Children.Add(Totale_da_saldare, 1, 0);
            grid.Children.Add(btnIncassaTutto, 2, 0);
            grid.Children.Add(btnAnnullaTutto, 3, 0);

            //Add grid to stacklayout
            stackL.Children.Add(grid);

            //-------------------------
            //Show Summary in push/pop on click
            stackExpand = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                Padding = new Thickness(5, 5, 5, 5),
                IsVisible = false
            };

            // stackExpand holds the document frames, the summary heading and both summary grids,
            // and it is the only part shown or hidden by the zoom button.
            stackL.Children.Add(stackExpand);

            // When the customer is collapsed no document frames are built at all, but the summary
            // heading and grids below are still added.
            if (!Accounting.Collapsed)
            {

                // A reload starts the new card expanded: stackExpand and both action buttons were
                // just created hidden, so flipping them makes them visible.
                if (Reload == true)
                {
                    stackExpand.IsVisible = !stackExpand.IsVisible;
                    // At this point stackPartita still refers to the last document layout built by
                    // an earlier call, because the field is reassigned only inside the loop below.
                    stackPartita.IsVisible = !stackPartita.IsVisible;
                    btnAnnullaTutto.IsVisible = !btnAnnullaTutto.IsVisible;
                    btnIncassaTutto.IsVisible = !btnIncassaTutto.IsVisible;
                }
                

                
                // One framed block per statement entry: a title stack in row 0 and a button row in
                // row 1, placed in a state-coloured stack inside a shadowed Frame and appended to
                // stackExpand.
                foreach (Accounting_Encashment_Customer_Statement_Details item in this.Accounting.StatementList)
                {
                    
                    //Grid for the Documents with the TappedStackLayout and the Images (Ico_Documents etc..)
                    gridPArtita = new Grid()
                    {
                        Padding = new Thickness(1, 0, 1, 3),
                        BackgroundColor = Color.White,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };

                    //RowDefinition
                    gridPArtita.RowDefinitions.Add(new RowDefinition()
                    {
                        Height = GridLength.Auto
                    });

                    //ColumnDefinition
                    gridPArtita.ColumnDefinitions.Add(new ColumnDefinition()
                    {
                        Width = GridLength.Auto
                    });

                    // Three auto-width columns are declared, but the children below are placed
                    // only in column 0 across two rows.
                    gridPArtita.ColumnDefinitions.Add(new ColumnDefinition()
                    {
                        Width = GridLength.Auto
                    });

                    gridPArtita.ColumnDefinitions.Add(new ColumnDefinition()
                    {
                        Width = GridLength.Auto
                    });

                    //Button on Grid1 (view Dettaglio Partita)
                    BtnDetPartita = new ImageButton(new ImageButtonItem()
                    {
                        IconImage = "Ico_Incassi_dettagliopartita.png",
                        Text = "Det. Partita",
                        dataSource = item
                    });

                    //Menu on Grid1 (manage payment)
                    Chiamata_ControlMenu chiamataControlMenu = new Chiamata_ControlMenu(GetControlMenuItems(true));
                    // The lambda captures the loop variable, which in C# 5 and later is a fresh
                    // variable per iteration, so each menu opens the payment page for its own
                    // document.
                    chiamataControlMenu.Tapped += (object sender, Chiamata_ControlMenuEventArgs e) =>
                    {
                        var doc = item;

                        // Documents in state "5" never open the payment page; the menu itself is
                        // also left off the grid for them further down.
                        if (doc.State != "5")
                        {
                            //Go to page Incassi_Partita
                            PagePartita = new Page_Incassi_Partita(doc, this.Accounting, this.AccountingEncash);
                            // The page is kept both as PagePartita and as PageModal so the popup
                            // returned by navigation can be stored on the page's own
                            // pageModalBase.
                            PageModal = PagePartita;
                            PageModal.pageModalBase = RootPage.NavigateToPopup(PagePartita, false);
                            // The close handler must be attached after NavigateToPopup returns,
                            // since the modal object it subscribes to comes from that call.
                            PageModal.pageModalBase.OnClose += PageModalBase_OnClose4;
                        }
                    };

                    // The detail and view buttons carry the document itself as dataSource, which
                    // their handlers cast back to the statement type.
                    BtnDetPartita.Tapped += BtnDetPartita_OnTapped;

                    //Button on Grid2 (view Documnent)
                    BtnVisDoc = new ImageButton(new ImageButtonItem()
                    {
                        IconImage = "Ico_Incassi_visualizza_documento.png",
                        Text = "Vis.Doc",
                        dataSource = item
                    });

                    BtnVisDoc.Tapped += BtnVisDoc_OnTapped;


                    //Set the flag of status 
                    if (item.State == "5")
                        docFlags = "TRASMESSO";
                    else
                        docFlags = "";


                    // Net/gross code: "0" shows NETTO, "1" LORDO, "-1" an empty string; any other
                    // code leaves the previous value.
                    switch (item.Pay_Type_NetGross)
                    {
                        case "-1":
                            tipo_incasso = "";
                            break;
                        case "0":
                            tipo_incasso = "NETTO";
                            break;
                        case "1":
                            tipo_incasso = "LORDO";
                            break;
                        default:
                            break;
                    }

                    // Balance/down code: "0" shows "A saldo", "1" shows "In Acconto " followed by
                    // AmountDown_Temp, "-1" a single space; other codes keep the previous text.
                    switch (item.Pay_Type_DownBalance)
                    {
                        case "-1":
                            tipo_assolve = " ";
                            break;
                        case "0":
                            tipo_assolve = "A saldo";
                            break;
                        case "1":
                            tipo_assolve = "In Acconto " + item.AmountDown_Temp;
                            break;
                        default:
                            break;
                    }


                    //StackLayout of Documents
                    StackStatusPartita = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(7, 0, 0, 0)

                    };

                    // The state picks the background of the stack that wraps the document; states
                    // "1" and "" share the same grey, and any unlisted state keeps the default
                    // background.
                    switch (item.State)
                    {                       
                        case "1":
                            StackStatusPartita.BackgroundColor = Color.FromHex("#d5d5d5");
                            break;
                        case "2":
                            StackStatusPartita.BackgroundColor = Color.FromHex("#00fefe");
                            break;
                        case "3":
                            StackStatusPartita.BackgroundColor = Color.FromHex("#8effc4");
                            break;
                        case "5":
                            StackStatusPartita.BackgroundColor = Color.FromHex("#9eff63");
                            break;
                        case "6":
                            StackStatusPartita.BackgroundColor = Color.FromHex("#00b8fe");
                            break;
                        case "":
                            StackStatusPartita.BackgroundColor = Color.FromHex("#d5d5d5");
                            break;
                        default:
                            break;
                    }
                    
                    //Set Title of the Document
                    stackPartita = new TappedStackLayout
                    {
                        DataSource = item,
                        Padding = new Thickness(7, 0, 0, 0),
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        BackgroundColor = Color.White,

                        Children =
                        {
                            new Label { Text = "Partita " + item.NumDoc + " del " + item.DateRif + " - Scadenza " + item.ExpirationDate, FontSize = 12, BackgroundColor=Color.Transparent,VerticalOptions=LayoutOptions.FillAndExpand,TextColor = Color.Black },
                            new Label { Text = "Tot." + item.TotalAmount + " - Impon. " + item.Assessable + " - Iva. " + item.Iva + " - Gi\u00e0 versato " + item.DownPayment, FontSize = 12, BackgroundColor=Color.Transparent,VerticalOptions=LayoutOptions.FillAndExpand,TextColor = Color.Black},
                            new Label { Text = "Residuo lordo " + item.ResidualGrossAmount + " - Rit. su res. " + item.ResidualWithholdingTax + " - Residuo netto " + item.ResidualNetAmount, FontSize = 12, BackgroundColor=Color.Transparent,VerticalOptions=LayoutOptions.FillAndExpand,TextColor = Color.Black },
                            new Label { Text = tipo_incasso + " - " + tipo_assolve + " " + docFlags + "", FontSize = 12, BackgroundColor=Color.Transparent,VerticalOptions=LayoutOptions.FillAndExpand,TextColor = Color.Black },
                        }
                    };

                    //Grid on the Documents
                    Grid grigliapartita = new Grid()
                    {
                        ColumnSpacing = 1,
                        RowSpacing = 1
                    };

                    //RowDefinition
                    grigliapartita.RowDefinitions.Add(new RowDefinition()
                    {
                        Height = new GridLength(1, GridUnitType.Star)
                    });

                    //ColumnDefinition
                    grigliapartita.ColumnDefinitions.Add(new ColumnDefinition()
                    {
                        Width = new GridLength(7, GridUnitType.Star)
                    });

                    // Four equal 7-star columns, so each of the buttons placed below gets one
                    // quarter of the row width.
                    grigliapartita.ColumnDefinitions.Add(new ColumnDefinition()
                    {
                        Width = new GridLength(7, GridUnitType.Star)
                    });

                    grigliapartita.ColumnDefinitions.Add(new ColumnDefinition()
                    {
                        Width = new GridLength(7, GridUnitType.Star)
                    });

                    grigliapartita.ColumnDefinitions.Add(new ColumnDefinition()
                    {
                        Width = new GridLength(7, GridUnitType.Star)
                    });


                    // View in column 0, detail in column 1; column 2 stays empty and the payment
                    // menu takes column 3.
                    grigliapartita.Children.Add(BtnVisDoc, 0, 0);
                    grigliapartita.Children.Add(BtnDetPartita, 1, 0);
                    // Skipping the menu for state "5" mirrors the check in the menu handler, so
                    // transmitted documents offer only view and detail.
                    if (item.State != "5")
                        grigliapartita.Children.Add(chiamataControlMenu, 3, 0);
                    
                    // Rows are given by the third argument: the title stack at row 0 and the
                    // button grid at row 1 of the same column.
                    this.gridPArtita.Children.Add(this.stackPartita, 0, 0);
                    this.gridPArtita.Children.Add(grigliapartita, 0, 1);

                    //TappedStackLayout for display a taped effect
                    this.stackPartita.OnTapped += StackPartita_OnTapped;

                    //StackLayout containt the grid
                    this.StackStatusPartita.Children.Add(gridPArtita);

                    //Add border
                    var checkDoc = new Frame()
                    {
                        Padding = new Thickness(3, 3, 3, 3),
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        HasShadow = true,
                        OutlineColor = Color.Black,
                        Content = StackStatusPartita
                    };

                    // Frames are appended in StatementList order, so documents appear in the same
                    // order as the server list.
                    stackExpand.Children.Add(checkDoc);
                }
            }

            // Summary heading repeats code, description and full address on one line, and is added
            // whether or not the document blocks were built.
            var pname = new ImageLabelDetail("", "Riepilogo " + Accounting.Customer.Code + " - " + Accounting.Customer.Description + " " + Accounting.Customer.Address + " " + Accounting.Customer.Cap + " " + Accounting.Customer.Locality + " (" + Accounting.Customer.Prov + ")", 30, 14, FontAttributes.Bold, LayoutOptions.Fill);

            stackExpand.Children.Add(pname);

            // Starts hidden; the tap handlers flip it together with GridRiepilogoSmall, so exactly
            // one of the two is visible at any time.
            GridRiepilogo = new Grid()
            {
                Padding = new Thickness(1, 0, 1, 3),
                BackgroundColor =  Color.FromHex("#cecece"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false
            };

            //RowDefinition
            GridRiepilogo.RowDefinitions.Add(new RowDefinition()
            {
                Height = GridLength.Auto
            });

            //ColumnDefinition
            GridRiepilogo.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = GridLength.Auto
            });

            GridRiepilogo.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = GridLength.Auto
            });

            GridRiepilogo.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = GridLength.Auto
            });

            GridRiepilogo.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = GridLength.Auto
            });

            GridRiepilogo.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = GridLength.Auto
            });

            // Header labels for the five columns: document, balance amount, down payment, selected
            // total and selected document count.
            Label l1 = new Label() { Text = "Doc.", TextColor = Color.White, FontSize = 11 };
            Label l2 = new Label() { Text = "Sel.Saldo", TextColor = Color.White, FontSize = 11 };
            Label l3 = new Label() { Text = "Sel.Acconto", TextColor = Color.White, FontSize = 11 };
            Label l4 = new Label() { Text = "Tot. Selez.", TextColor = Color.White, FontSize = 11 };
            Label l5 = new Label() { Text = "n.Doc. Selez.", TextColor = Color.White, FontSize = 11 };



            // Starts visible, the opposite of GridRiepilogo, which is what keeps the two toggles
            // in step.
            GridRiepilogoSmall = new Grid()
            {
                Padding = new Thickness(1, 0, 1, 3),
                BackgroundColor = Color.FromHex("#cecece"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsVisible = true
            };

            //RowDefinition
            GridRiepilogoSmall.RowDefinitions.Add(new RowDefinition()
            {
                Height = GridLength.Auto
            });

            //ColumnDefinition
            GridRiepilogoSmall.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = GridLength.Auto
            });

            GridRiepilogoSmall.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = GridLength.Auto
            });

            GridRiepilogoSmall.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = GridLength.Auto
            });

            GridRiepilogoSmall.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = GridLength.Auto
            });

            GridRiepilogoSmall.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = GridLength.Auto
            });


            Label ls1 = new Label() { Text = "Doc.", TextColor = Color.White, FontSize = 11 };
            Label ls2 = new Label() { Text = "Sel.Saldo", TextColor = Color.White, FontSize = 11 };
            Label ls3 = new Label() { Text = "Sel.Acconto", TextColor = Color.White, FontSize = 11 };
            Label ls4 = new Label() { Text = "Tot. Selez.", TextColor = Color.White, FontSize = 11 };
            Label ls5 = new Label() { Text = "n.Doc. Selez.", TextColor = Color.White, FontSize = 11 };

            // Data rows start at 1 because row 0 is reserved for the header labels added after the
            // loop.
            var i = 1;
            foreach (var summary in Accounting.SummaryList)
            {

                // Entries without a document number get no label in column 0, but their amounts
                // still fill the other columns of the row.
                if (summary.NumDoc != null)
                    GridRiepilogo.Children.Add(new Label() { Text = summary.NumDoc + " del " + summary.DateDoc, TextColor = Color.Black, FontSize = 11 }, 0, i);

                // A DownBalance of 0 puts the amount in the balance column and a dash under down
                // payment; any other value does the reverse with the down payment amount.
                if (summary.DownBalance == 0) //Saldo
                {
                    GridRiepilogo.Children.Add(new Label() { Text = summary.AmountPayment_string, TextColor = Color.Black, FontSize = 11 }, 1, i);
                    GridRiepilogo.Children.Add(new Label() { Text = " - ", TextColor = Color.Black, FontSize = 11 }, 2, i);
                }
                else
                {
                    GridRiepilogo.Children.Add(new Label() { Text = "-", TextColor = Color.Black, FontSize = 11 }, 1, i);
                    GridRiepilogo.Children.Add(new Label() { Text = summary.DownPayment_string, TextColor = Color.Black, FontSize = 11 }, 2, i);
                }
                
                GridRiepilogo.Children.Add(new Label() { Text = summary.TotalAmount_string, TextColor = Color.Black, FontSize = 11 }, 3, i);

                // A zero DocCount leaves column 4 empty for that row.
                if (summary.DocCount != 0)
                    GridRiepilogo.Children.Add(new Label() { Text = summary.DocCount.ToString(), TextColor = Color.Black, FontSize = 11 }, 4, i);


                // The row index stops growing once it exceeds StatementList.Count, so later
                // entries share the last row; with 2 statements and 4 summaries the rows used are
                // 1, 2, 3 and 3.
                if (i <= Accounting.StatementList.Count)
                    i++;
            }

            // Header labels are added after the data, which is harmless because the row argument,
            // not insertion order, sets their position.
            GridRiepilogo.Children.Add(l1, 0, 0);
            GridRiepilogo.Children.Add(l2, 1, 0);
            GridRiepilogo.Children.Add(l3, 2, 0);
            GridRiepilogo.Children.Add(l4, 3, 0);
            GridRiepilogo.Children.Add(l5, 4, 0);


            GridRiepilogoSmall.Children.Add(ls1, 0, 0);
            GridRiepilogoSmall.Children.Add(ls2, 1, 0);
            GridRiepilogoSmall.Children.Add(ls3, 2, 0);
            GridRiepilogoSmall.Children.Add(ls4, 3, 0);
            GridRiepilogoSmall.Children.Add(ls5, 4, 0);

            // Separate row counter for the compact grid, since skipped entries must not leave
            // empty rows there.
            var i2 = 1;
            foreach (var summary in Accounting.SummaryList)
            {
                // Only entries with selected documents appear in the compact grid, and i2 advances
                // only for them, so the rows stay contiguous.
                if (summary.DocCount != 0)
                {
                    if (summary.NumDoc != null)
                        GridRiepilogoSmall.Children.Add(new Label() { Text = summary.NumDoc + " del " + summary.DateDoc, TextColor = Color.Black, FontSize = 11 }, 0, i2);

                    if (summary.DownBalance == 0) //Saldo
                    {
                        GridRiepilogoSmall.Children.Add(new Label() { Text = summary.AmountPayment_string, TextColor = Color.Black, FontSize = 11 }, 1, i2);
                        GridRiepilogoSmall.Children.Add(new Label() { Text = " - ", TextColor = Color.Black, FontSize = 11 }, 2, i2);
                    }
                    else
                    {
                        GridRiepilogoSmall.Children.Add(new Label() { Text = "-", TextColor = Color.Black, FontSize = 11 }, 1, i2);
                        GridRiepilogoSmall.Children.Add(new Label() { Text = summary.DownPayment_string, TextColor = Color.Black, FontSize = 11 }, 2, i2);
                    }

                    GridRiepilogoSmall.Children.Add(new Label() { Text = summary.TotalAmount_string, TextColor = Color.Black, FontSize = 11 }, 3, i2);

                    if (summary.DocCount != 0)
                        GridRiepilogoSmall.Children.Add(new Label() { Text = summary.DocCount.ToString(), TextColor = Color.Black, FontSize = 11 }, 4, i2);

                    // Same cap as the full grid: once i2 exceeds StatementList.Count, further
                    // entries are placed on the same row.
                    if (i2 <= Accounting.StatementList.Count)
                        i2++;
                }
            }
            // Each grid gets its own recognizer, but both handlers flip both grids, so a tap on
            // whichever is showing swaps to the other.
            TapGestureRecognizer Tap_Row = new TapGestureRecognizer();
            Tap_Row.Tapped += TapGridRiepilogo_Tapped;
            GridRiepilogoSmall.GestureRecognizers.Add(Tap_Row);

            TapGestureRecognizer Tap_Row2 = new TapGestureRecognizer();
            Tap_Row2.Tapped += TapGridRiepilogoLarge_Tapped;
            GridRiepilogo.GestureRecognizers.Add(Tap_Row2);

            // Both grids are added; their opposite IsVisible values decide which one the user
            // sees.
            stackExpand.Children.Add(GridRiepilogo);

            stackExpand.Children.Add(GridRiepilogoSmall);

            // Replacing Content swaps in the freshly built tree, and the old frame, buttons and
            // handlers are dropped with it.
            this.Content = f;

            #endregion
        }

        /// <summary>
        /// Pays all documents of the customer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BtnIncassaTutto_Tapped(object sender, ImageButtonEventArgs e)
        {
            // Labels come from the localisation lookup with Italian fallbacks; the confirmation
            // returns true only for the "Si" button.
            bool risp = await App.displayConfirm(App.BL.Get_LabelText(this, "lblTitle_inc", "Attenzione"), App.BL.Get_LabelText(this, "lblIncTut", "Incassare tutte le partite del Cliente?"), App.BL.Get_LabelText(this, "lblIncSI", "Si"), App.BL.Get_LabelText(this, "lblIncNo", "No"));

            List<Accounting_Encashment_Customer_Statement_Details> docsel = new List<Accounting_Encashment_Customer_Statement_Details>();

            // When the user declines, nothing is saved, but the code below still rebuilds the card
            // from the current AccountingEncash and expands it.
            if (risp)
            {
                // Only documents in state "1" are collected, and their objects in StatementList
                // are edited in place before being sent.
                foreach (Accounting_Encashment_Customer_Statement_Details doc in Accounting.StatementList)
                {
                    if (doc.State == "1")
                    {
                        // An unset net/gross choice ("-1") becomes "0" when ForceNet is true and
                        // "1" otherwise; choices already made are kept.
                        if (doc.Pay_Type_NetGross == "-1")
                        {
                            if (doc.ForceNet == true)
                                doc.Pay_Type_NetGross = "0";
                            else
                                doc.Pay_Type_NetGross = "1";
                        }

                        // An unset balance/down choice becomes "0" when ForceDownBalance is true
                        // and "1" otherwise, so every sent document has both choices filled.
                        if (doc.Pay_Type_DownBalance == "-1")
                        {
                            if (doc.ForceDownBalance == true)
                                doc.Pay_Type_DownBalance = "0";
                            else
                                doc.Pay_Type_DownBalance = "1";
                        }

                        docsel.Add(doc);
                    }
                }

                if (AccountingEncash.Administrator != null)
                {
                    // With an administrator, the customer code comes from the button's dataSource
                    // set in Refresh, and the string "null" is passed for the second argument.
                    this.AccountingEncash = App.BL.Client.client_Accounting.Save_Accounting_Encashment_Items_PayAll(e.Item.dataSource.ToString(), "null", AccountingEncash.Administrator.Code, docsel, AccountingEncash.CompanyCode);
                }
                else
                {
                    // This branch sends docsel, like the administrator branch.
                    this.AccountingEncash = App.BL.Client.client_Accounting.Save_Accounting_Encashment_Items_PayAll(this.Accounting.Customer.Code.ToString(), "null", "null", docsel, this.Accounting.CompanyCode);
                }
            }

            // The reply replaces AccountingEncash, and only the customer whose code equals the
            // button's stored code is rebuilt, with Reload true.
            foreach (Accounting_Encashment_Customer Cliente in this.AccountingEncash.Customers)
            {
                if (Cliente.Customer.Code == Convert.ToInt32(e.Item.dataSource))
                {
                    Refresh(Cliente, true);
                }
                else
                    continue;
            }

            // The rebuild left btnZoom with the plus icon, so this call flips it to the minus icon
            // and shows the expanded list and action buttons.
            BtnZoom_Tapped(btnZoom, null);
        }

        /// <summary>
        /// Opens or closes the list of documents
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnZoom_Tapped(object sender, ImageButtonEventArgs e)
        {
            // The sender must be an ImageButton; the icon name is the only record of whether the
            // card is open.
            var i = (ImageButton)sender;

            // Plus means collapsed, so the icon becomes minus and the list is shown; minus does
            // the opposite; any other icon changes nothing.
            if (i.Item.IconImage == "ico_zoom_plus.png")
            {
                i.Item.IconImage = "ico_zoom_less.png";
                stackExpand.IsVisible = true;
            }

            else if (i.Item.IconImage == "ico_zoom_less.png")
            {
                i.Item.IconImage = "ico_zoom_plus.png";
                stackExpand.IsVisible = false;
            }

            // The action buttons always end with the same visibility as the list, even when the
            // icon matched neither name.
            btnAnnullaTutto.IsVisible = stackExpand.IsVisible;
            btnIncassaTutto.IsVisible = stackExpand.IsVisible;

            (sender as ImageButton).Refresh();
        }

        /// <summary>
        /// Close handler of the payment popup: a null param means re-fetch from the server;
        /// otherwise param is cast to the customer and used directly, throwing InvalidCastException
        /// if it is another type.
        /// </summary>
        private void PageModalBase_OnClose4(object param, bool saved, Action callback)
        {
            if (param == null)
            {
                // Both flags are true so the fetched list includes documents still to be cashed
                // and those already cashed.
                bool IsDaIncassare = true;
                bool IsIncassato= true;

                if (AccountingEncash.Administrator != null)
                {
                    // With an administrator, the list is fetched by administrator code and
                    // company; the matching customer is rebuilt with Reload false, so the card
                    // comes back collapsed.
                    this.AccountingEncash = App.BL.Client.client_Accounting.Get_Encashment_List("null", AccountingEncash.Administrator.Code, "", "", IsDaIncassare, IsIncassato, AccountingEncash.CompanyCode);

                    foreach (Accounting_Encashment_Customer Cliente in this.AccountingEncash.Customers)
                    {
                        if (Cliente.Customer.Code == Accounting.Customer.Code)
                        {
                            Refresh(Cliente, false);
                        }
                    }
                } 
                else {
                    // Without an administrator, the list is fetched for this customer's code
                    // alone, passing the string "null" in the administrator slot.
                    this.AccountingEncash = App.BL.Client.client_Accounting.Get_Encashment_List(this.Accounting.Customer.Code.ToString(), "null", "", "", IsDaIncassare, IsIncassato, this.Accounting.CompanyCode);

                    foreach (Accounting_Encashment_Customer Cliente in this.AccountingEncash.Customers)
                    {
                        if (Cliente.Customer.Code == Accounting.Customer.Code)
                        {
                            Refresh(Cliente, false);
                        }
                    }
                }               
            }
            else
            {
                this.Refresh((Accounting_Encashment_Customer)param, false);
            }
        }

        private void PageModalBase_OnClose3(object param)
        {

        }

        /// <summary>
        /// Same re-fetch logic as PageModalBase_OnClose4, but the customer is rebuilt with Reload
        /// true, so the card reopens expanded.
        /// </summary>
        private void PageModalBase_OnClose2(object param)
        {
            if (param == null)
            {
                bool IsDaIncassare = true;
                bool IsIncassato = true;

                if (AccountingEncash.Administrator != null)
                {
                    // Here the company code is read from Accounting rather than from
                    // AccountingEncash.
                    this.AccountingEncash = App.BL.Client.client_Accounting.Get_Encashment_List("null", AccountingEncash.Administrator.Code, "", "", IsDaIncassare, IsIncassato, this.Accounting.CompanyCode);

                    foreach (Accounting_Encashment_Customer Cliente in this.AccountingEncash.Customers)
                    {
                        if (Cliente.Customer.Code == Accounting.Customer.Code)
                        {
                            Refresh(Cliente, true);
                        }
                    }
                }
                else
                {
                    this.AccountingEncash = App.BL.Client.client_Accounting.Get_Encashment_List(this.Accounting.Customer.Code.ToString(), "null", "", "", IsDaIncassare, IsIncassato, this.Accounting.CompanyCode);

                    foreach (Accounting_Encashment_Customer Cliente in this.AccountingEncash.Customers)
                    {
                        if (Cliente.Customer.Code == Accounting.Customer.Code)
                        {
                            Refresh(Cliente, true);
                        }
                    }
                }
            }
            else
            {
                // A non-null param must be an Accounting_Encashment_Customer, or the cast throws.
                this.Refresh((Accounting_Encashment_Customer)param, true);
            }
        }

        private void PageModalBase_OnClose1(object param)
        {

        }
        /// <summary>
        /// Event to view the "Dettaglio Partita"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDetPartita_OnTapped(object sender, ImageButtonEventArgs e)
        {
            // The dataSource set in Refresh is the statement entry itself, so the cast recovers
            // the tapped document.
            var item = (Accounting_Encashment_Customer_Statement_Details)e.Item.dataSource;
            // The detail page is opened in the Incassi mode with the whole list, the customer and
            // the document; the three nulls fill the arguments this mode does not pass.
            var p = new Page_EstrattoConto_Dettaglio(Model.EnTipo_EstrattoConto.Incassi, null, null, null, this.AccountingEncash, this.Accounting,item);
            
            // No close handler is attached, so returning from the detail page does not rebuild the
            // card.
            this.pageModalBase = RootPage.NavigateToPopup(p);
        }

        /// <summary>
        /// Event to view the Document
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnVisDoc_OnTapped(object sender, ImageButtonEventArgs e)
        {
            var item = (Accounting_Encashment_Customer_Statement_Details)e.Item.dataSource;

            // Opens the document by its DocumentId through the system utility; nothing on the card
            // changes.
            App.BL.SystemUtility.ViewDocument(item.DocumentId);
        }

        /// <summary>
        /// Cancels the payment of all documents of the customer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BtnAnnullaTutto_OnTapped(object sender, ImageButtonEventArgs e)
        {
            // The block runs only when the user confirms; declining leaves the card as it is,
            // unlike the pay-all handler.
            if (await App.displayConfirm(App.BL.Get_LabelText(this, "lblTitle", "Attenzione"), App.BL.Get_LabelText(this, "lblAnnTutt", "Annullare l'incasso di  tutte le partite del Cliente?"), App.BL.Get_LabelText(this, "lblSI", "Si"), App.BL.Get_LabelText(this, "lblNo", "No")))
            {
                Accounting_Encashment_List result;

                if (AccountingEncash.Administrator != null)
                {
                    // With an administrator, the customer code from the button's dataSource is
                    // sent together with the administrator and company codes.
                    result = App.BL.Client.client_Accounting.Delete_Accounting_Encashment_Customer(e.Item.dataSource.ToString(), AccountingEncash.Administrator.Code, AccountingEncash.CompanyCode);
                }
                else
                {
                    // Without an administrator, a C# null, not the string "null", is passed for
                    // the administrator code.
                    result = App.BL.Client.client_Accounting.Delete_Accounting_Encashment_Customer(this.Accounting.Customer.Code.ToString(), null, this.AccountingEncash.CompanyCode);
                }
                
                // The returned list is used only to find this customer by code and rebuild it with
                // Reload true; AccountingEncash keeps its previous value.
                foreach (Accounting_Encashment_Customer Cliente in result.Customers)
                {
                    if (Cliente.Customer.Code == Convert.ToInt32(e.Item.dataSource))
                    {
                        this.Refresh(Cliente, true);
                    }
                }
                // The rebuild reset the zoom icon to plus, so this call expands the freshly built
                // card again.
                BtnZoom_Tapped(btnZoom, null);
            }

        }

        #region [ GetControlMenuItems Control menu ]

        /// <summary>
        /// GetControlMenuItems Control menu for chiamateControlMenu.
        /// </summary>
        /// <param name="Reload"></param>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems(bool Reload)
        {
            // Returns a single menu entry for managing the payment; its text comes from the
            // localisation key named after EnElencoIncassi.Partita, with "Gestisci pagamento" as
            // fallback.
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>()
            {
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem()
                {
                    BackgroundColor = Color.Transparent,
                    IconImage = "Ico_incassi_gestisci_pagamento.png", Operazione = EnElencoIncassi.Partita,
                    Text = App.BL.Get_LabelText(this, EnElencoIncassi.Partita.ToString(), "Gestisci pagamento")
                },
                
            };
        }
        #endregion

        //On the Summary list (GridRiepilogo)
        private void TapGridRiepilogoLarge_Tapped(object sender, EventArgs e)
        {

            // Flipping both grids keeps them opposite, so the full summary and the compact one
            // replace each other on each tap.
            GridRiepilogoSmall.IsVisible = !GridRiepilogoSmall.IsVisible;
            GridRiepilogo.IsVisible = !GridRiepilogo.IsVisible;

        }
        //On the small Summary list (GridRiepilogoSmall)
        private void TapGridRiepilogo_Tapped(object sender, EventArgs e)
        {
            // Same swap as the large-grid handler, so a tap on whichever grid is showing brings up
            // the other one.
            GridRiepilogoSmall.IsVisible = !GridRiepilogoSmall.IsVisible;
            GridRiepilogo.IsVisible = !GridRiepilogo.IsVisible;
        }

        /// <summary>
        /// StackPartita_OnTapped
        /// </summary>
        /// <param name="dataSource">DataSource on the stacklayout</param>
        private void StackPartita_OnTapped(object dataSource)
        {
        }

        /// <summary>
        /// Has an empty body, so calling it has no effect on this control.
        /// </summary>
        public void OnInit()
        {

        }

        /// <summary>
        /// Re-fetch and rebuild logic matching PageModalBase_OnClose2, except that the company code
        /// is read from AccountingEncash in both branches; the matching customer is rebuilt with
        /// Reload true.
        /// </summary>
        private void PageModalBase_OnClose(object param,bool saved,Action callback)
        {
            if (param == null)
            {
                bool IsDaIncassare = true;
                bool IsIncassato = true;

                if (AccountingEncash.Administrator != null)
                {
                    this.AccountingEncash = App.BL.Client.client_Accounting.Get_Encashment_List("null", AccountingEncash.Administrator.Code, "", "", IsDaIncassare, IsIncassato, this.AccountingEncash.CompanyCode);

                    foreach (Accounting_Encashment_Customer Cliente in this.AccountingEncash.Customers)
                    {
                        if (Cliente.Customer.Code == Accounting.Customer.Code)
                        {
                            // Every customer in the reply with a matching code triggers a rebuild,
                            // and each rebuild replaces the whole Content.
                            Refresh(Cliente, true);
                        }
                    }
                }
                else
                {
                    this.AccountingEncash = App.BL.Client.client_Accounting.Get_Encashment_List(this.Accounting.Customer.Code.ToString(), "null", "", "", IsDaIncassare, IsIncassato, this.AccountingEncash.CompanyCode);

                    foreach (Accounting_Encashment_Customer Cliente in this.AccountingEncash.Customers)
                    {
                        if (Cliente.Customer.Code == Accounting.Customer.Code)
                        {
                            Refresh(Cliente, true);
                        }
                    }
                }
            }
            else
            {
                // A non-null param is used as the fresh customer data without a server call, so
                // the card shows exactly what the popup returned.
                this.Refresh((Accounting_Encashment_Customer)param, true);
            }
        }
    }
}
