/*
 * Shows a final summary of a pending payment set inside a modal popup: a table of payments and a
 * table of withholding taxes, plus a control bar with a notes item and a send-data item. The
 * caller assigns pageModalBase, then OnInit sets the title and a loading placeholder, then OnLoad
 * builds the real content from AccountingPayTemp and subscribes to the modal's close event. Every
 * branch chooses between administrator and customer by whether AccountingPayTemp.Administrator is
 * null. Closing a popup opened from the menu calls OnLoad again, which rebuilds the tables and
 * re-reads the notes so the notes icon stays current.
 */
using RenbeRex.GaltaZa.MasterDetail;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using RenbeRex.ElevApp.Model;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.Control;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_incassi_Sintesi_Pagamento : ContentPage, GaltaZa.Base.IPage, GaltaZa.Base.IPageModal
    {

        #region Property
        /// <summary>
        /// Modal host of this page; OnInit and OnLoad both dereference it, so it must be assigned
        /// before either runs, and the menu handler replaces it with the popup it opens.
        /// </summary>
        public GaltaZa.Pages.ModalPage pageModalBase { get; set; }
        /// <summary>
        /// Cached notes text, refreshed from the service by GetControlMenuItems each time the menu
        /// is rebuilt and handed to the notes page when it is opened.
        /// </summary>
        public string Note { get; set; }

        /// <summary>
        /// Source data for every table and service call; its Summary supplies Payments and
        /// WithholdingTaxs, and a non-null Administrator switches every branch to the administrator
        /// path.
        /// </summary>
        public Accounting_Payments_Temp_Details AccountingPayTemp { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Only stores the data; no content or menu is built here, since OnInit and OnLoad do that
        /// once pageModalBase is available.
        /// </summary>
        public Page_incassi_Sintesi_Pagamento(Accounting_Payments_Temp_Details accountingEdit)
        {
            InitializeComponent();

            this.AccountingPayTemp = accountingEdit;
        }


        /// <summary>
        /// Prepares the page shell before data is shown, putting only the loading indicator in the
        /// scroll area until OnLoad replaces it.
        /// </summary>
        public void OnInit()
        {
            this.Style = AppStyle.Incassi_PageStyle;
            this.Title = MasterDetail.App.BL.Get_LabelText(this, "Title", "Sintesi finale pagamento");
            // The subtitle is set only for an administrator; in the customer case it keeps
            // whatever the modal host already shows.
            if (this.AccountingPayTemp.Administrator != null)
            {
                this.pageModalBase.subTitlePage = this.AccountingPayTemp.Administrator.Code + " - " + this.AccountingPayTemp.Administrator.Description;
            }

            this.scrollContent.BackgroundColor = AppStyle.PageBG_color;
            var viewScrollContent = this.scrollContent;
            viewScrollContent.Content = new StackLayout()
            {
                BackgroundColor = AppStyle.PageBG_color,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Children = {
                        MasterDetail.RootPage.InitLoading()
                    }
            };
        }
        
        #endregion


        #region Private methods


        #endregion

        #region Public methods-
        /// <summary>
        /// Rebuilds the whole scroll content; a null AccountingEdit keeps the current data, which
        /// is how the popup close handler reloads without new data, and reload true also rebuilds
        /// the control bar.
        /// </summary>
        public void OnLoad(Accounting_Payments_Temp_Details AccountingEdit,bool reload)
        {
            if (AccountingEdit != null)
            {
                this.AccountingPayTemp = AccountingEdit;
            }
            // This adds the handler on each call, and the handler itself calls OnLoad again with
            // the data passed back by the closing modal.
            this.pageModalBase.OnClose += this.PageModalBase_OnClose;
            var StackContent = new StackLayout() { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand ,Orientation= StackOrientation.Vertical};
            // Rebuilding the menu is the step that re-reads the notes through GetControlMenuItems,
            // so a reload with true also refreshes the notes icon.
            if (reload)
            {
                this.ControlBar.Children.Clear();
                var _ControlMenu = new Chiamata_ControlMenu(this.GetControlMenuItems());
                // The menu is new here, so removing first only keeps a single Tapped subscription
                // on it.
                _ControlMenu.Tapped -= _ControlMenu_Tapped_;
                _ControlMenu.Tapped += _ControlMenu_Tapped_;
                this.ControlBar.Children.Add(_ControlMenu);
            }
            // Payment table: row 0 holds headers and each payment gets the next row; only columns
            // 0 to 4 receive cells.
            var grid = new Grid
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                ColumnSpacing = 0,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition () { Height=GridLength.Auto } ,
                    new RowDefinition () { Height=GridLength.Auto },
                    new RowDefinition () { Height=GridLength.Auto }

                },

                ColumnDefinitions = {
                        new ColumnDefinition (){ Width=GridLength.Auto } ,
                        new ColumnDefinition (){ Width=GridLength.Auto } ,
                        new ColumnDefinition (){ Width=GridLength.Auto },
                        new ColumnDefinition (){ Width=GridLength.Auto },
                        new ColumnDefinition (){ Width=GridLength.Auto },
                        new ColumnDefinition (){ Width=GridLength.Auto },
                        new ColumnDefinition (){ Width=GridLength.Auto },
                        new ColumnDefinition (){ Width=GridLength.Auto },
                        new ColumnDefinition (){ Width=GridLength.Auto },
                        new ColumnDefinition (){ Width=GridLength.Auto },
                        new ColumnDefinition (){ Width=GridLength.Auto },
                        new ColumnDefinition (){ Width=GridLength.Auto },



                   }
            };
            // Column 0 gets no header, since the payment type shown below it needs none; the
            // headers start at column 1.
            grid.Children.Add(new Frame() { Content = new Label() { Text = MasterDetail.App.BL.Get_LabelText(this, "Lbltot", "TOTALE"), TextColor = Color.Black, FontAttributes=FontAttributes.Bold}, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 1, 0);
            
            grid.Children.Add(new Frame() { Content = new Label() { Text = MasterDetail.App.BL.Get_LabelText(this, "LblaSaldo", " A SALDO"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 2, 0);
            
            grid.Children.Add(new Frame() { Content = new Label() { Text = MasterDetail.App.BL.Get_LabelText(this, "LblInAcc", " IN ACCONTO"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 3, 0);
            
            grid.Children.Add(new Frame() { Content = new Label() { Text = MasterDetail.App.BL.Get_LabelText(this, "LblInDocu", "N.DOCUMENTO"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 4, 0);
            // Grid row counter for payments, starting at 1 because row 0 holds the headers.
            var tot = 1;
            // The payment at index i lands in grid row i + 1, with its type in column 0 and the
            // amounts and document number in columns 1 to 4.
            foreach (var Pay in this.AccountingPayTemp.Summary.Payments)
            {
                var lblType = new Label { Text = Pay.Type, LineBreakMode = LineBreakMode.TailTruncation, TextColor = Color.Black};
                grid.Children.Add(new Frame() { Content = lblType, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 0, tot);

                var lblAmount_Total = new Label { Text = Pay.Amount_Total_ToString, LineBreakMode = LineBreakMode.TailTruncation, TextColor = Color.Black };
                grid.Children.Add(new Frame() { Content = lblAmount_Total, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 1, tot);

                var lblAmount_Balance = new Label { Text = Pay.Amount_Balance_ToString, LineBreakMode = LineBreakMode.TailTruncation, TextColor = Color.Black };
                grid.Children.Add(new Frame() { Content = lblAmount_Balance, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 2, tot);

                // The partial-amount and document-number cells set no truncation, unlike the first
                // three cells in the row.
                var lblAmount_Part = new Label { Text = Pay.Amount_Part_ToString, TextColor = Color.Black };
                grid.Children.Add(new Frame() { Content = lblAmount_Part, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 3, tot);

                var lblNDocument = new Label { Text = Pay.NDocument_ToString, TextColor = Color.Black};
                grid.Children.Add(new Frame() { Content = lblNDocument, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 4, tot);
                // Rows 1 and 2, the first two payments, are drawn in red; the non-short-circuit |
                // gives the same result as || here since both sides are plain comparisons.
                if(tot == 1 | tot == 2)
                {
                    lblType.TextColor = Color.Red;
                    lblAmount_Total.TextColor = Color.Red;
                    lblAmount_Balance.TextColor = Color.Red;
                    lblAmount_Part.TextColor = Color.Red;
                    lblNDocument.TextColor = Color.Red;
                }
                // Also turns red the row whose number equals Count - 1; for example with 5
                // payments the rows are 1 to 5, so rows 1, 2 and 4 are red and row 5 stays black,
                // while with 2 payments Count - 1 is 1, a row already red.
                if (tot == this.AccountingPayTemp.Summary.Payments.Count - 1)
                {
                    lblType.TextColor = Color.Red;
                    lblAmount_Total.TextColor = Color.Red;
                    lblAmount_Balance.TextColor = Color.Red;
                    lblAmount_Part.TextColor = Color.Red;
                    lblNDocument.TextColor = Color.Red;
                }
                tot = tot + 1;
            }
            var FrameGridPay = new Frame() {Content=grid,Padding = new Thickness(3, 3, 3, 3), OutlineColor = Color.Black, HasShadow = true};

            // Withholding tax table with the same layout rules: headers in row 0 and one row per
            // tax from row 1, filling columns 0 to 4.
            var tax2 = new Grid
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                ColumnSpacing = 0,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition () { Height=GridLength.Auto } ,
                    new RowDefinition () { Height=GridLength.Auto },
                    new RowDefinition () { Height=GridLength.Auto }

                },

                ColumnDefinitions = {
                        new ColumnDefinition (){ Width=GridLength.Auto } ,
                        new ColumnDefinition (){ Width=GridLength.Auto } ,
                        new ColumnDefinition (){ Width=GridLength.Auto },
                        new ColumnDefinition (){ Width=GridLength.Auto }



                   }
            };
            // Unlike the payment table, column 0 here has a header, placed above each tax's type.
            tax2.Children.Add(new Frame() { Content = new Label() { Text = MasterDetail.App.BL.Get_LabelText(this, "LbRitacc", "RITENUTA D'ACCONTO"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 0, 0);
            
            tax2.Children.Add(new Frame() { Content = new Label() { Text = MasterDetail.App.BL.Get_LabelText(this, "LblCalc", "CALCOLATA"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 1, 0);
            
            tax2.Children.Add(new Frame() { Content = new Label() { Text = MasterDetail.App.BL.Get_LabelText(this, "LblRes", " RESIDUA"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 2, 0);
            
            tax2.Children.Add(new Frame() { Content = new Label() { Text = MasterDetail.App.BL.Get_LabelText(this, "LblEliLord", "ELIMINATA PAG. LORDO"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 3, 0);
            
            tax2.Children.Add(new Frame() { Content = new Label() { Text = MasterDetail.App.BL.Get_LabelText(this, "LblInsF", "INS.FORZATO"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 4, 0);

            // Grid row counter for taxes, starting below the header row.
            var pos = 1;
            foreach (var tax in this.AccountingPayTemp.Summary.WithholdingTaxs)
            {
                var lblTypetax = new Label { Text = tax.Type, LineBreakMode = LineBreakMode.TailTruncation, TextColor = Color.Black};
                tax2.Children.Add(new Frame() { Content = lblTypetax, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 0, pos);

                // The tax amounts are assigned straight to Label.Text, so they are already strings
                // on the model.
                var lblAmount_Calculated = new Label { Text = tax.Amount_Calculated, LineBreakMode = LineBreakMode.TailTruncation, TextColor = Color.Black};
                tax2.Children.Add(new Frame() { Content = lblAmount_Calculated, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 1, pos);

                var lblAmount_Residual = new Label { Text = tax.Amount_Residual, LineBreakMode = LineBreakMode.TailTruncation, TextColor = Color.Black };
                tax2.Children.Add(new Frame() { Content = lblAmount_Residual, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 2, pos);

                var lblAmount_Deleted = new Label { Text = tax.Amount_Deleted, TextColor = Color.Black };
                tax2.Children.Add(new Frame() { Content = lblAmount_Deleted, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 3, pos);

                var lblAmount_Forced = new Label { Text = tax.Amount_Forced, TextColor = Color.Black };
                tax2.Children.Add(new Frame() { Content = lblAmount_Forced, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 4, pos);
                pos++;
            }

            var FrameGridtax = new Frame() { Content =tax2, Padding = new Thickness(3, 3, 3, 3), OutlineColor = Color.Black, HasShadow = true };

            // Clears the children of the previous content (loading indicator or earlier tables)
            // before the new layout replaces it.
            if (this.scrollContent.Content is StackLayout)
            {
                ((StackLayout)this.scrollContent.Content).Children.Clear();
            }

            // Payments frame first, taxes frame second, stacked vertically inside one wrapper.
            StackContent.Children.Add(FrameGridPay);
            StackContent.Children.Add(FrameGridtax);

            var viewScrollContent = this.scrollContent;
            viewScrollContent.Content = new StackLayout()
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(2, 2, 2, 2),
                Children = {
                    StackContent

                }
            };

        }

        /// <summary>
        /// Handles taps on the control bar; the tapped item's Operazione is cast to EnMenuIncassi,
        /// and values with no case fall through without action.
        /// </summary>
        private void _ControlMenu_Tapped_(object sender, Chiamata_ControlMenuEventArgs e)
        {
            GaltaZa.Model.EnMenuIncassi operazione = (GaltaZa.Model.EnMenuIncassi)e.Item.Operazione;
            switch (operazione)
            {
                case GaltaZa.Model.EnMenuIncassi.Note:
                    // Gives the notes page an empty string instead of null when the notes have not
                    // been loaded.
                    if (this.Note == null)
                    {
                        this.Note = "";
                    }
                    Page_Incassi_Note pib;
                    if (this.AccountingPayTemp.Administrator != null)
                    {
                        // The notes page takes an administrator as a list item, so the details
                        // object is copied by reflection into that type; the customer is passed as
                        // is with a null administrator.
                        var am = ReflectionCopy.Copy<Amministrator_Details, Amministrator_ListItem>(this.AccountingPayTemp.Administrator);
                        pib = new Page_Incassi_Note(null, am, this.Note);
                    }
                    else
                    {
                        pib = new Page_Incassi_Note(this.AccountingPayTemp.Customer, null, this.Note);
                    }
                    // The popup becomes the new modal host; its close handler reloads with the
                    // current data and a rebuilt menu, so the notes icon reflects any change.
                    this.pageModalBase = MasterDetail.RootPage.NavigateToPopup(pib, false);
                    this.pageModalBase.OnClose += this.PageModalBase_OnClose1;
                    break;
                case GaltaZa.Model.EnMenuIncassi.inviaAdQuanelix:

                    // Users without accounting enabled get an alert and the handler stops before
                    // any save.
                    if (!GaltaZa.MasterDetail.App.BL.UtenteLoggato.Enable_Accounting)
                    {
                        App.displayAlert(App.BL.Get_LabelText(this, "MsgAlert", @"Attenzione"), MasterDetail.App.BL.Get_LabelText(this, "MsgEnAccount", @"Utente non abilitato alla gestione incassi!"), @"Cancel");
                        return;
                    }
                    Accounting_Encashment_List resultSave;
                    if (this.AccountingPayTemp.Administrator != null)
                    {
                        // The party code that does not apply is sent as the literal string "null";
                        // the administrator path passes the administrator code, and the customer
                        // path passes the customer code converted to a string.
                        resultSave = App.BL.Client.client_Accounting.Save_Accounting_Payments_Temp("null", this.AccountingPayTemp.Administrator.Code,this.AccountingPayTemp.CompanyCode);
                    }
                    else
                    {
                        resultSave = App.BL.Client.client_Accounting.Save_Accounting_Payments_Temp(this.AccountingPayTemp.Customer.Code.ToString(),"null", this.AccountingPayTemp.CompanyCode);
                    }
                    // A null result shows nothing and keeps this page as it is; a non-null result
                    // confirms the send and opens the collections page for the same party.
                    if (resultSave != null)
                    {
                        App.displayAlert(@"Quanelix ",MasterDetail.App.BL.Get_LabelText(this,"MsgQuanelix", @"Dati inviati ad quanelix"), @"OK");
                        Page_Incassi pi = null;
                        if (this.AccountingPayTemp.Administrator != null)
                        {
                            var am = ReflectionCopy.Copy<Amministrator_Details, Amministrator_ListItem>(this.AccountingPayTemp.Administrator);
                            pi = new Page_Incassi(GaltaZa.Model.EnIncassi.Amministratore, am, null);
                        }
                        else
                        {
                            // The customer is copied into a new Customer_Details object of the
                            // same type before being handed to the collections page.
                            var cust = ReflectionCopy.Copy<Customer_Details, Customer_Details>(this.AccountingPayTemp.Customer);
                            pi = new Page_Incassi(GaltaZa.Model.EnIncassi.Cliente, null, cust);
                        }
                        // Opens the collections page as the new modal host; closing it reloads
                        // this page with its current data.
                        this.pageModalBase = MasterDetail.RootPage.NavigateToPopup(pi);
                        this.pageModalBase.OnClose += this.PageModalBase_OnClose1;
                    }
                    break;
            }
        }

        /// <summary>
        /// Close handler for popups opened from the menu; it ignores the returned parameter and
        /// reloads with the current data and a rebuilt control bar.
        /// </summary>
        private void PageModalBase_OnClose1(object param, bool saved, Action callback)
        {
            this.OnLoad(null, true);
        }

        /// <summary>
        /// Close handler for this page's own modal host; the returned parameter is cast to the
        /// payment data and passed to OnLoad, where null keeps the current data, while a value of
        /// another type makes the cast throw.
        /// </summary>
        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            this.OnLoad(((Accounting_Payments_Temp_Details)param), true);
        }
        /// <summary>
        /// Builds the two control-bar items, notes and send data; it first fetches the notes from
        /// the service, so every call makes a service round trip and overwrites Note.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            var items = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            if (this.AccountingPayTemp.Administrator != null)
            {
                // Here the customer argument is the string "null", while the customer branch below
                // passes a real null for the administrator.
                this.Note=App.BL.Client.client_Accounting.Get_Accounting_Notes("null", this.AccountingPayTemp.Administrator.Code, this.AccountingPayTemp.CompanyCode);
            }
            else
            {
                this.Note= App.BL.Client.client_Accounting.Get_Accounting_Notes(this.AccountingPayTemp.Customer.Code.ToString(), null, this.AccountingPayTemp.CompanyCode);
            }
            var img = "";
            // Any notes text other than the empty string selects the notification icon; a null
            // returned by the service also differs from "" and selects it.
            if (this.Note != "")
            {
                img = "Ico_incassi_Notes_Notific.png";
            }
            else
            {
                img = "Ico_incassi_Notes.png";
            }
            items.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem
            {
                BackgroundColor = Color.Transparent,
                IconImage = img,
                Operazione = GaltaZa.Model.EnMenuIncassi.Note,
                Text = MasterDetail.App.BL.Get_LabelText(this, GaltaZa.Model.EnMenuIncassi.Note.ToString(), "Note")
            });

            items.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem
            {
                BackgroundColor = Color.Transparent,
                IconImage = "Ico_Incassi_inviadati.png",
                Operazione = GaltaZa.Model.EnMenuIncassi.inviaAdQuanelix,
                Text = MasterDetail.App.BL.Get_LabelText(this, GaltaZa.Model.EnMenuIncassi.inviaAdQuanelix.ToString(), "Invia dati")
            });

            return items;
        }

        /// <summary>
        /// Reloads with the data already held and rebuilds the control bar, equivalent to
        /// OnLoad(null, true) when AccountingPayTemp is set.
        /// </summary>
        public void OnLoad()
        {
            this.OnLoad(this.AccountingPayTemp, true);
        }
        #endregion
    }
}
