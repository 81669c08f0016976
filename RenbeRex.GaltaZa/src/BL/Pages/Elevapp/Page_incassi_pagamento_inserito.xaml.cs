/*
 * Builds and refreshes a Xamarin.Forms page where a payment being collected for either an
 * administrator or a customer is entered and reviewed. OnInit sets the title and shows a loading
 * placeholder. OnLoad then takes or fetches an Accounting_Payments_Temp_Details object and
 * rebuilds the whole scroll content from it: expected totals, the cash and cheque entries with
 * their edit and add buttons, the paid totals and two summary tables. Each button opens another
 * page through RootPage.NavigateToPopup, and that popup's OnClose handler calls OnLoad again with
 * reload set, so the page is redrawn from fresh data after every edit. The bottom control menu
 * offers the notes and the final summary, whose checks run in RiepilogoFinale.
 */
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ElevApp.Model;
using System;
using System.Collections.Generic;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using App = RenbeRex.GaltaZa.MasterDetail.App;
using RenbeRex.GaltaZa.Base;
using ImageButton = RenbeRex.GaltaZa.BL.Control.ImageButton;

namespace RenbeRex.GaltaZa.BL.Pages.Elevapp
{
    public partial class Page_incassi_pagamento_inserito : ContentPage, IPage, IPageModal
    {
        /// <summary>
        /// Set from outside before OnInit, which writes the subtitle into it. Each popup opened
        /// from this page later replaces it with that popup's wrapper.
        /// </summary>
        public ModalPage pageModalBase { get; set; }
        /// <summary>
        /// Amministratore and Cliente select whose temporary payment and notes are fetched. Where
        /// both are set, the customer's fetch runs second and its result wins.
        /// </summary>
        public Amministrator_ListItem Amministratore { get; set; }

        /// <summary>
        /// Note text fetched by GetControlMenuItems and handed to the notes page. It also decides
        /// which notes icon the menu shows.
        /// </summary>
        public string Note { get; set; }

        /// <summary>
        /// Working copy of the temporary payment. OnLoad draws it and every edit page receives it.
        /// OnLoad reads it without a null check, so it must be set before any draw.
        /// </summary>
        public Accounting_Payments_Temp_Details AccountingPayTemp { get; set; }
        public Customer_Details Cliente { get; set; }

        /// <summary>
        /// This starts true and is set to false once any cash or cheque entry is drawn.
        /// BtnModif_Tapped reads it to choose between adding a new cash entry and editing an
        /// existing one. OnLoad sets it back to true before drawing the entries, so after a reload
        /// that removes every entry the cash button opens the add form.
        /// </summary>
        private bool AggContanti = true;

        /// <summary>
        /// Null arguments are skipped and the matching property stays null. A page built with only
        /// a customer therefore takes the customer path everywhere.
        /// </summary>
        public Page_incassi_pagamento_inserito(Amministrator_ListItem amministratore, Customer_Details cliente)
        {
            InitializeComponent();

            if (amministratore != null)
            {
                Amministratore = amministratore;
            }

            if (cliente != null)
            {
                Cliente = cliente;
            }
        }

        /// <summary>
        /// Styles the page, sets the title and puts only the loading indicator in the scroll area.
        /// OnLoad later replaces that area in one assignment.
        /// </summary>
        public void OnInit()
        {
            Style = AppStyle.Incassi_PageStyle;
            Title = App.BL.Get_LabelText(this, "Title", "Inserimento dati pagamento");

            if (Amministratore != null)
            {
                // The subtitle is code, a spaced dash, then description; for example, code A12 and
                // description Main give "A12 - Main".
                pageModalBase.subTitlePage = Amministratore.Code + " - " + Amministratore.Description;
            }

            scrollContent.BackgroundColor = AppStyle.PageBG_color;

            scrollContent.Content = new StackLayout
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

        /// <summary>
        /// Redraws the entire page from AccountingPayTemp. With reload false, the passed object, or
        /// the one already held, is drawn as it is. With reload true, the server copy replaces it,
        /// so an AccountingEdit argument only survives when neither party is set. Every popup close
        /// handler on this page ends here.
        /// </summary>
        public void OnLoad(Accounting_Payments_Temp_Details AccountingEdit, bool reload)
        {
            if (AccountingEdit != null)
            {
                AccountingPayTemp = AccountingEdit;
            }

            if (reload == true)
            {
                if (Amministratore != null)
                {
                    AccountingPayTemp = App.BL.Client.client_Accounting.Get_Accounting_Payments_Temp(null, Amministratore.Code, Amministratore.CompanyCode);
                }

                if (Cliente != null)
                {
                    // The customer code is converted to a string for this fetch. Because it runs
                    // after the administrator fetch, it overwrites that result if both parties are
                    // set.
                    AccountingPayTemp = App.BL.Client.client_Accounting.Get_Accounting_Payments_Temp(Cliente.Code.ToString(), null, Cliente.CompanyCode);

                }
                // Clears the menu bar only on reload. OnLoad adds a new control menu at its end,
                // so without this each reload would stack another menu. A first call with reload
                // false does not clear the bar.
                ControlBar.Children.Clear();
            }

            // Top block: expected payment and taxable total, followed by the framed balance box
            // and then the part-payment box, added below in that order.
            var stackTotale = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                Children = {
                    new LabelValue_Detail("Pagamento atteso", AccountingPayTemp.TotalPaymentExpected_ToString, "lblPagAttesso" , this),
                    new LabelValue_Detail("Totale imponibile",AccountingPayTemp.TotalAssessable_ToString, "lblTotImpo", this)
                }
            };

            StackLayout stackdettagliDue = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Children = {
                    new LabelValue_Detail("A saldo ",AccountingPayTemp.PaymentBalanceExpected_ToString, "lblAsaldo",this )
                }
            };

            Frame sdettagliDue = new Frame
            {
                Content = stackdettagliDue,
                Padding = new Thickness(3, 3, 3, 3),
                HasShadow = true,
                OutlineColor = Color.Black,
            };
            stackTotale.Children.Add(sdettagliDue);


            StackLayout stackdettagliUno = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Children = {
                    new LabelValue_Detail("In Acconto ",AccountingPayTemp.PaymentPartExpected_ToString, "lblAccon", this)
                }
            };

            Frame sdettagliUno = new Frame
            {
                Content = stackdettagliUno,
                Padding = new Thickness(3, 3, 3, 3),
                HasShadow = true,
                OutlineColor = Color.Black
            };
            stackTotale.Children.Add(sdettagliUno);

            //colori per i pagamenti.
            if (AccountingPayTemp.PaymentPartExpected_ToString == "0,00")
            {
                // Only the exact text "0,00" counts as no part payment and turns the frame silver.
                // Any other text, including an empty one, falls to the else branch and gets the
                // fixed hex colour.
                sdettagliUno.BackgroundColor = Color.Silver;
            }
            else
            {
                sdettagliUno.BackgroundColor = Color.FromHex("#68ec7e");
            }

            // The balance box uses the same string test; for example, "12,50" gives the coloured
            // frame and "0,00" gives silver.
            if (AccountingPayTemp.PaymentBalanceExpected_ToString == "0,00")
            {
                sdettagliDue.BackgroundColor = Color.Silver;
            }
            else
            {
                sdettagliDue.BackgroundColor = Color.FromHex("#68ec7e");
            }


            // Middle block: the grid of payment entries, the add-cheque button and the paid,
            // discount and withholding totals, all in one framed stack.
            var stackElementi = new StackLayout
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(3, 3, 3, 3),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
            };


            Grid grdElementi = new Grid()
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                ColumnSpacing = 10
            };

            // Three row definitions are declared, but entries are placed by the riga counter, one
            // row per cash or cheque entry.
            grdElementi.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grdElementi.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            grdElementi.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            grdElementi.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
            grdElementi.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });

            // Reset before drawing so the flag reflects only the entries in this load. The loop
            // below clears it again if it finds any cash or cheque entry.
            AggContanti = true;
            //viene visualizzato se presente pagamento in contanti in fase temporanea
            if (AccountingPayTemp.Payments.Count != 0)
            {

                // riga advances only for cash and cheque entries, so entries of other types leave
                // no gap; for example, the sequence cash, other, cheque lands on rows 0 and 1.
                int riga = 0;
                foreach (var item in AccountingPayTemp.Payments)
                {
                    if (item.Type == EnPaymentType.Cash)
                    {
                        AggContanti = false;
                        var contanti = new LabelValue_Detail("Contanti", item.Amount_ToString, "lblCont", this);

                        // The edit button carries the entry's amount, note and Id in its three
                        // data slots. BtnModif_Tapped passes these on to the edit page.
                        var celKey = new ImageButton(new ImageButtonItem()
                        {
                            Text = App.BL.Get_LabelText(this, "lblMod", "Modifica"),
                            IconImage = "Ico_modifica_contanti.png",
                            dataSource = item.Amount,
                            dataSource2 = item.Note,
                            dataSource3 = item.Id
                        });


                        Label lblNote = new Label()
                        {
                            Text = item.Note,
                            TextColor = Color.Black
                        };

                        celKey.Tapped += BtnModif_Tapped;

                        // Cash row layout: amount in column 0, note in column 1, edit button in
                        // column 3.
                        grdElementi.Children.Add(celKey, 3, riga);
                        grdElementi.Children.Add(lblNote, 1, riga);

                        grdElementi.Children.Add(contanti, 0, riga);
                        riga++;
                    }

                    if (item.Type == EnPaymentType.Check)
                    {
                        AggContanti = false;
                        var assegno = new LabelValue_Detail("Assegno: ", item.Amount_ToString, "lblAssegno", this);

                        // Number and date are joined as number, " del ", date; for example, number
                        // 123 and date D give "123 del D".
                        LabelValue_Detail assegnonr = new LabelValue_Detail("N. ", item.BankCheck_Number + " del " + item.BankCheck_Date, "lblnAssegno", this);

                        // Cheque buttons carry only the entry Id. BtnModifAss_OnTapped hands this
                        // Id to the cheque page as the entry to edit.
                        var cellGrd = new ImageButton(new ImageButtonItem()
                        {
                            IconImage = "Ico_modifica_assegno.png",
                            Text = App.BL.Get_LabelText(this, "lblModiAss", "Modifica Assegno"),
                            dataSource = item.Id
                        });

                        Label lblNote = new Label();
                        lblNote.Text = item.Note;
                        lblNote.TextColor = Color.Black;

                        Image img = new Image()
                        {
                            HeightRequest = 10,
                            Aspect = Aspect.AspectFit,
                        };

                        //gestione di visualizzazione della foto.
                        if (item.PhotoToBase != "")
                        {
                            // A drawn cheque needs a string here: a null PhotoToBase passes the
                            // empty-string test, Convert.FromBase64String throws on null, and a
                            // non-Base64 string throws FormatException.
                            var imageBytes = Convert.FromBase64String(item.PhotoToBase);
                            // The bytes are decoded once. The factory wraps them in a new
                            // MemoryStream on each call, so the image can be read again after an
                            // earlier stream is used up.
                            img.Source = ImageSource.FromStream(() => new MemoryStream(imageBytes));
                        }

                        cellGrd.Tapped += BtnModifAss_OnTapped;

                        // Cheque row layout: amount in column 0, number and date in column 1,
                        // photo in column 2, edit button in column 3.
                        grdElementi.Children.Add(cellGrd, 3, riga);
                        grdElementi.Children.Add(img, 2, riga);
                        grdElementi.Children.Add(assegnonr, 1, riga);
                        grdElementi.Children.Add(assegno, 0, riga);

                        riga++;


                    }
                }
            }
            //vuol dire che non ha contanti.
            else
            {
                // With no payment entries at all, row 0 shows an empty cash label and an add
                // button in column 2. AggContanti stays true, so a tap opens the add form.
                var contanti = new LabelValue_Detail("Contanti", "", "lblCont", this);

                var celKey = new ImageButton(new ImageButtonItem()
                {
                    IconImage = "Ico_aggiungi_contanti.png",
                    Text = App.BL.Get_LabelText(this, "LblAdd", "Aggiungi")
                });

                celKey.Tapped += BtnModif_Tapped;

                grdElementi.Children.Add(celKey, 2, 0);
                grdElementi.Children.Add(contanti, 0, 0);
            }




            stackElementi.Children.Add(grdElementi);

            // The add-cheque button is drawn on every load, whatever entries exist. Its item sets
            // no dataSource.
            var btnAgg = new ImageButton(new ImageButtonItem()
            {
                IconImage = "Ico_aggiungi_assegno.png",
                Text = App.BL.Get_LabelText(this, "lblAddAss", "Aggiungi assegno")
            });

            btnAgg.Tapped += BtnAggAsse_OnTapped;

            stackElementi.Children.Add(btnAgg);



            // Paid total, administrator discount and withholding tax are shown as the preformatted
            // strings of the payment object.
            var TotPagato = new LabelValue_Detail("Totale pagato", AccountingPayTemp.TotalPayment_ToString, "lblTotPag", this);
            stackElementi.Children.Add(TotPagato);

            var ScontoAmm = new LabelValue_Detail("Sconto Amministratore", AccountingPayTemp.AdministratorDiscount_ToString, "lblScontoAmmi", this);
            stackElementi.Children.Add(ScontoAmm);

            var RitAccVers = new LabelValue_Detail("Ritenuta d'acconto da versare ", AccountingPayTemp.WithholdingTax_ToString, "lblRitDAccVers", this);
            stackElementi.Children.Add(RitAccVers);


            Frame fElementi = new Frame
            {
                Padding = new Thickness(3, 3, 3, 3),
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HasShadow = true,
                OutlineColor = Color.Black,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = stackElementi
            };

            stackTotale.Children.Add(fElementi);

            // Summary table: header captions on row 0 in columns 1 to 4, then one row per
            // Summary.Payments entry starting at row 1, with the entry type in column 0.
            Grid grdTabella = new Grid()
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                ColumnSpacing = 0,
                RowSpacing = 0
            };

            grdTabella.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grdTabella.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grdTabella.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            grdTabella.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grdTabella.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grdTabella.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grdTabella.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grdTabella.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100, GridUnitType.Star) });
            grdTabella.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grdTabella.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grdTabella.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grdTabella.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grdTabella.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grdTabella.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grdTabella.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });


            // Each caption goes through App.BL.Get_LabelText with this page, a key and an Italian
            // default text.
            grdTabella.Children.Add(new Frame { Content = new Label { Text = App.BL.Get_LabelText(this, "lblTot", "TOTALE"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 1, 0);
            grdTabella.Children.Add(new Frame { Content = new Label { Text = App.BL.Get_LabelText(this, "lblASaldo", " A SALDO"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 2, 0);
            grdTabella.Children.Add(new Frame { Content = new Label { Text = App.BL.Get_LabelText(this, "lblInAcc", " IN ACCONTO"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 3, 0);
            grdTabella.Children.Add(new Frame { Content = new Label { Text = App.BL.Get_LabelText(this, "lblNDocu", "N. DOCUMENTO"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 4, 0);

            // riga2 is both the grid row and the position counter used for the red rows below. It
            // starts at 1 because row 0 holds the headers.
            int riga2 = 1;
            foreach (var item in AccountingPayTemp.Summary.Payments)
            {
                Label lblTotale = new Label()
                {
                    Text = item.Type,
                    LineBreakMode = LineBreakMode.HeadTruncation,
                    TextColor = Color.Black
                };

                grdTabella.Children.Add(new Frame { Content = lblTotale, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 0, riga2);

                // Go by the property each label shows, not its variable name: column 1 shows
                // Amount_Total_ToString, column 2 Amount_Balance_ToString, column 3
                // Amount_Part_ToString and column 4 NDocument_ToString.
                Label lblASaldo = new Label()
                {
                    Text = item.Amount_Total_ToString,
                    LineBreakMode = LineBreakMode.HeadTruncation,
                    TextColor = Color.Black
                };

                grdTabella.Children.Add(new Frame { Content = lblASaldo, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 1, riga2);

                Label lblInAccon = new Label()
                {
                    Text = item.Amount_Balance_ToString,
                    LineBreakMode = LineBreakMode.HeadTruncation,
                    TextColor = Color.Black
                };

                grdTabella.Children.Add(new Frame { Content = lblInAccon, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 2, riga2);

                Label lblNDoc = new Label()
                {
                    Text = item.Amount_Part_ToString,
                    TextColor = Color.Black
                };

                grdTabella.Children.Add(new Frame { Content = lblNDoc, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 3, riga2);

                Label lblInA = new Label()
                {
                    Text = item.NDocument_ToString,
                    TextColor = Color.Black

                };

                grdTabella.Children.Add(new Frame { Content = lblInA, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 4, riga2);

                // The first two summary entries, on rows 1 and 2, are drawn in red.
                if (riga2 == 1 || riga2 == 2)
                {
                    lblTotale.TextColor = Color.Red;
                    lblASaldo.TextColor = Color.Red;
                    lblInAccon.TextColor = Color.Red;
                    lblNDoc.TextColor = Color.Red;
                    lblInA.TextColor = Color.Red;
                }

                // Because riga2 starts at 1, this matches the second-to-last entry. With five
                // entries riga2 runs 1 to 5 and Count - 1 is 4, the fourth entry. With three
                // entries it hits row 2, which is already red.
                if (riga2 == AccountingPayTemp.Summary.Payments.Count - 1)
                {
                    lblTotale.TextColor = Color.Red;
                    lblASaldo.TextColor = Color.Red;
                    lblInAccon.TextColor = Color.Red;
                    lblNDoc.TextColor = Color.Red;
                    lblInA.TextColor = Color.Red;
                }


                riga2++;

            }



            Frame frmTabella = new Frame
            {
                Padding = new Thickness(3, 3, 3, 3),
                OutlineColor = Color.Black,
                HasShadow = true,
                Content = grdTabella
            };


            // Withholding tax table, laid out like the summary table but with captions starting at
            // column 0 and no red rows.
            Grid grdTabellaR = new Grid()
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                ColumnSpacing = 0,
                RowSpacing = 0
            };

            grdTabellaR.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grdTabellaR.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grdTabellaR.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            grdTabellaR.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grdTabellaR.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grdTabellaR.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grdTabellaR.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            grdTabellaR.Children.Add(new Frame { Content = new Label { Text = App.BL.Get_LabelText(this, "lblRitAcc", "RITENUTA D'ACCONTO"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 0, 0);
            grdTabellaR.Children.Add(new Frame { Content = new Label { Text = App.BL.Get_LabelText(this, "LblCalc", "CALCOLATA"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 1, 0);
            grdTabellaR.Children.Add(new Frame { Content = new Label { Text = App.BL.Get_LabelText(this, "LblRes", " RESIDUA"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 2, 0);
            grdTabellaR.Children.Add(new Frame { Content = new Label { Text = App.BL.Get_LabelText(this, "lblElPagLor", "ELIMINATA PAG. LORDO"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 3, 0);
            grdTabellaR.Children.Add(new Frame { Content = new Label { Text = App.BL.Get_LabelText(this, "lblInsForz", "INS.FORZATO"), TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 4, 0);

            // One row per Summary.WithholdingTaxs entry from row 1: type, calculated, residual,
            // deleted and forced amounts in columns 0 to 4, all shown as given.
            int riga3 = 1;
            foreach (var item in AccountingPayTemp.Summary.WithholdingTaxs)
            {
                Label lblzero = new Label()
                {
                    Text = item.Type,
                    LineBreakMode = LineBreakMode.HeadTruncation,
                    TextColor = Color.Black
                };

                grdTabellaR.Children.Add(new Frame { Content = lblzero, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 0, riga3);

                Label lblone = new Label()
                {
                    Text = item.Amount_Calculated,
                    LineBreakMode = LineBreakMode.HeadTruncation,
                    TextColor = Color.Black
                };

                grdTabellaR.Children.Add(new Frame { Content = lblone, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 1, riga3);

                Label lbltwo = new Label()
                {
                    Text = item.Amount_Residual,
                    LineBreakMode = LineBreakMode.HeadTruncation,
                    TextColor = Color.Black
                };

                grdTabellaR.Children.Add(new Frame { Content = lbltwo, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 2, riga3);

                Label lblthree = new Label()
                {
                    Text = item.Amount_Deleted,
                    TextColor = Color.Black
                };

                grdTabellaR.Children.Add(new Frame { Content = lblthree, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 3, riga3);

                Label lblfour = new Label()
                {
                    Text = item.Amount_Forced,
                    TextColor = Color.Black
                };

                grdTabellaR.Children.Add(new Frame { Content = lblfour, Padding = new Thickness(3, 3, 3, 3), HasShadow = true, OutlineColor = Color.Black }, 4, riga3);

                riga3++;

            }

            Frame frmTabellaR = new Frame
            {
                Padding = new Thickness(3, 3, 3, 3),
                OutlineColor = Color.Black,
                HasShadow = true,
                Content = grdTabellaR
            };

            // GetControlMenuItems builds the menu items and also refetches the notes, so every
            // load makes a notes call to the server as well.
            var _ControlMenu = new Chiamata_ControlMenu(GetControlMenuItems());
            _ControlMenu.Tapped -= _ControlMenu_Tapped_;
            _ControlMenu.Tapped += _ControlMenu_Tapped_;

            stackTotale.Children.Add(frmTabella);
            stackTotale.Children.Add(frmTabellaR);
            // The new menu goes into ControlBar, which is cleared above only on reload.
            ControlBar.Children.Add(_ControlMenu);

            // Replacing the content in one assignment swaps out the loading indicator from OnInit
            // or the layout of the previous load.
            scrollContent.Content = new StackLayout
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(2, 2, 2, 2),
                Children =
                {
                    stackTotale
                }
            };
        }

        /// <summary>
        /// Dispatches control menu taps by the Operazione value of the tapped item, cast to
        /// EnMenuIncassi. Any other value does nothing.
        /// </summary>
        private void _ControlMenu_Tapped_(object sender, Chiamata_ControlMenuEventArgs e)
        {
            var operazione = (EnMenuIncassi)e.Item.Operazione;

            switch (operazione)
            {
              
                case EnMenuIncassi.Note:

                    Page_Incassi_Note pageNote = null;

                    // A null Note becomes "" before it reaches the notes page.
                    if (Note == null)
                    {
                        Note = "";
                    }

                    if (Amministratore != null)
                    {
                        Amministrator_ListItem am = (Amministrator_ListItem)Amministratore;

                        pageNote = new Page_Incassi_Note(null, am, Note);
                    }

                    if (Cliente != null)
                    {
                        // If both parties are set, this customer page replaces the administrator
                        // page built above.
                        pageNote = new Page_Incassi_Note(Cliente, null, Note);
                    }
                    pageModalBase = RootPage.NavigateToPopup(pageNote, false);

                    // The notes close handler reloads from the server and ignores what the notes
                    // page returns.
                    pageModalBase.OnClose += PageModalBase_OnClose1;

                    break;

                case EnMenuIncassi.RiepilogoFinale:
                    RiepilogoFinale();
                    break;

                default:
                    break;

            }
        }

        /// <summary>
        /// Ignores param, saved and callback and rebuilds the page. The rebuild refetches the notes
        /// through GetControlMenuItems, which refreshes the notes icon.
        /// </summary>
        private void PageModalBase_OnClose1(object param, bool saved, Action callback)
        {
            OnLoad(null, true);
        }

        /// <summary>
        /// Passes the object returned by the closing edit page to OnLoad, where the reload refetch
        /// overwrites it when a party is set. The saved flag is not read, so the reload happens
        /// whatever its value.
        /// </summary>
        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            OnLoad((Accounting_Payments_Temp_Details)param, true);
        }

        /// <summary>
        /// Opens the cheque page in edit mode (true) with the Id carried by the tapped button.
        /// </summary>
        private void BtnModifAss_OnTapped(object sender, ImageButtonEventArgs e)
        {

            Page_Incassi_Pagamento_Modifica_Assegno pageEStamp = new Page_Incassi_Pagamento_Modifica_Assegno(AccountingPayTemp, true, e.Item.dataSource);

            pageModalBase = RootPage.NavigateToPopup(pageEStamp, false);
            pageModalBase.OnClose += PageModalBase_OnClose;
        }


        /// <summary>
        /// AggContanti picks the form. True opens the add form with null amount, note and Id. False
        /// opens the edit form with the three values the tapped cash button carries.
        /// </summary>
        private void BtnModif_Tapped(object sender, ImageButtonEventArgs e)
        {
            if (AggContanti == true)
            {
                // The add form opens only when payment data is loaded. If there is none, the tap
                // does nothing.
                if (AccountingPayTemp != null)
                {
                    Page_Incassi_Pagamento_Modifica pageEStamp = new Page_Incassi_Pagamento_Modifica(AccountingPayTemp, true, null, null, null);

                    pageModalBase = RootPage.NavigateToPopup(pageEStamp, false);
                    pageModalBase.OnClose += PageModalBase_OnClose;
                }
            }
            else
            {
                // The flag is also false when only cheques exist. No cash button is drawn in that
                // case, so this branch is reached from cash edit buttons, which carry the three
                // values.
                Page_Incassi_Pagamento_Modifica pageEStamp = new Page_Incassi_Pagamento_Modifica(AccountingPayTemp, false, e.Item.dataSource, e.Item.dataSource2, e.Item.dataSource3);

                pageModalBase = RootPage.NavigateToPopup(pageEStamp, false);
                pageModalBase.OnClose += PageModalBase_OnClose;
            }



        }

        /// <summary>
        /// Opens the cheque page in add mode (false), passing the add button's dataSource, which
        /// that button never sets.
        /// </summary>
        private void BtnAggAsse_OnTapped(object sender, ImageButtonEventArgs e)
        {

            Page_Incassi_Pagamento_Modifica_Assegno pageEStamp = new Page_Incassi_Pagamento_Modifica_Assegno(AccountingPayTemp, false, e.Item.dataSource);

            pageModalBase = RootPage.NavigateToPopup(pageEStamp, false);
            pageModalBase.OnClose += PageModalBase_OnClose;


        }

        /// <summary>
        /// Builds the two control menu items: notes, then final summary. Fetching the notes here
        /// stores them in Note as a side effect, and that text picks the notes icon.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> returnvalue = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();

            //recupero le note
            if (Amministratore != null)
            {
                Note = App.BL.Client.client_Accounting.Get_Accounting_Notes("null", Amministratore.Code, Amministratore.CompanyCode);
            }

            if (Cliente != null)
            {
                Note = App.BL.Client.client_Accounting.Get_Accounting_Notes(Cliente.Code.ToString(), null, Cliente.CompanyCode);
            }

            string immagine = "";
            //gestione delle icone di notofica per le note
            if (Note != "")
            {
                // Any value other than "" picks the notification icon, null included. If neither
                // party is set, Note keeps its earlier value.
                immagine = "Ico_incassi_Notes_Notific.png";
            }
            else
            {
                immagine = "Ico_incassi_Notes.png";
            }


            // The item captions use the enum member names as label keys.
            returnvalue.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem() { BackgroundColor = Color.Transparent, IconImage = immagine, Operazione = EnMenuIncassi.Note, Text = App.BL.Get_LabelText(this, EnMenuIncassi.Note.ToString(), "Note") });
            returnvalue.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem() { BackgroundColor = Color.Transparent, IconImage = "Ico_incassi_RiepilogoFinale.png", Operazione = EnMenuIncassi.RiepilogoFinale, Text = App.BL.Get_LabelText(this, EnMenuIncassi.RiepilogoFinale.ToString(), "Riepilogo Finale") });


            return returnvalue;
        }

        /// <summary>
        /// Reloads with the current object, which the refetch in OnLoad replaces when a party is
        /// set.
        /// </summary>
        public void OnLoad()
        {
            OnLoad(AccountingPayTemp, true);
        }

        /// <summary>
        /// The checks run in a fixed order: administrator discount, then no amount collected, then
        /// overpayment. A confirmed discount prompt goes on to the zero and excess checks.
        /// </summary>
        public async void RiepilogoFinale()
        {
            // An empty discount string skips the prompt. Any other text, "0,00" included, asks for
            // confirmation.
            if (AccountingPayTemp.AdministratorDiscount_ToString != "")
            {
                if (await App.displayConfirm(App.BL.Get_LabelText(this, "lblTitleAtt", "Attenzione"), App.BL.Get_LabelText(this, "lblAlert", "Attenzione è presente lo sconto amministratore di ") + AccountingPayTemp.AdministratorDiscount_ToString + App.BL.Get_LabelText(this, "lblAlertA", " si vuol proseguire?"), App.BL.Get_LabelText(this, "LblAlertSi", "Si"), App.BL.Get_LabelText(this, "LblAlertNo", "No")))
                {
                    // Confirmed: the checks below still run before the summary opens.
                }
                else
                {
                    return;
                }
            }

            // A total of zero or less shows only a message with a single close button and stops,
            // even after the discount was confirmed.
            if (AccountingPayTemp.TotalPayment <= 0)
            {
                //messaggio per il pagamento =0
                await App.displayConfirm(App.BL.Get_LabelText(this, "lblTitleAler", "Attenzione"), App.BL.Get_LabelText(this, "MsgTotZeropInca", "Attenzione nessun importo incassato!"), App.BL.Get_LabelText(this, "MsgTotZeropInclose", "Chiudi"));
                return;
            }
            else if (AccountingPayTemp.TotalPaymentExpected < AccountingPayTemp.TotalPayment)
            {
                //ulteriore verifica il pagaeto atteso è inferiore a quello incassto siamo pronti per il pagaemtno finale
                if (await App.displayConfirm(App.BL.Get_LabelText(this, "lblTitleAler", "Attenzione"), App.BL.Get_LabelText(this, "MsgTotInca", "Attenzione il totale incassato è superiore all'incasso atteso, si vuol proseguire?"), App.BL.Get_LabelText(this, "MsgTotIncaSI", "Si"), App.BL.Get_LabelText(this, "MsgTotIncaNo", "No")))
                {
                    // Reached when the amount paid exceeds the amount expected and the user
                    // confirms; for example, expected 100 and paid 120.
                    Page_incassi_Sintesi_Pagamento pagesin = new Page_incassi_Sintesi_Pagamento(AccountingPayTemp);
                    // The summary popups get no OnClose handler, so closing them does not reload
                    // this page.
                    pageModalBase = RootPage.NavigateToPopup(pagesin);
                }
                else
                {
                    return;
                }

            }
            else
            {
                //qui si va in sitesi diretto senza alcun problema di blocco.
                Page_incassi_Sintesi_Pagamento pagesin = new Page_incassi_Sintesi_Pagamento(AccountingPayTemp);
                // Reached when 0 < TotalPayment <= TotalPaymentExpected; for example, expected 100
                // and paid 80 or 100.
                pageModalBase = RootPage.NavigateToPopup(pagesin);
            }
        }
    }
}
