/*
 * Edits the amount and the note of a temporary accounting payment for a customer or an
 * administrator. When aggContanti is true the text boxes start empty. The constructor stores the
 * accounting details, the prefill values and the optional id. OnLoad builds the two text boxes and
 * a cancel and save menu. Save checks that the amount is non-empty and numeric, calls
 * Save_Accounting_Payment_Temp, keeps the Accounting it returns and passes it to
 * pageModalBase.Close, so the caller receives the updated details. Cancel closes with no result,
 * and the host must set pageModalBase before the menu is used.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.Model;
using RenbeRex.ElevApp.Model;

namespace RenbeRex.GaltaZa.BL.Pages
{
    public partial class Page_Incassi_Pagamento_Modifica : ContentPage,Base.IPage,Base.IPageModal
    {
       


        /// <summary>
        /// Created in OnLoad and read by the save handler, so both are null until OnLoad has run.
        /// </summary>
        TextBox TxtImporto;
        TextBox TxtNote;
        


        public RenbeRex.GaltaZa.Pages.ModalPage pageModalBase{ get; set; }

        /// <summary>
        /// Id of the payment to update. It stays 0 when the constructor gets a null id, and that 0
        /// is then sent to the save call as it is.
        /// </summary>
        public int  ID { get; set; }

        

        public string BankCheck_Date { get; set; }

        public string BankCheck_Number { get; set; }

        public int PaymentType { get; set; }

        /// <summary>
        /// Replaced by the result of each save call, and handed to Close as the page's result.
        /// </summary>
        public Accounting_Payments_Temp_Details Accounting { get; set; }

        public string Ammount { get; set; }

        /// <summary>
        /// Raw prefill values. OnLoad calls ToString on them when AggContanti is false, so they
        /// must be non-null in that case.
        /// </summary>
        private object Importo { get; set; }

        private object Note { get; set; }

        private bool AggContanti { get; set; }

   

		public Page_Incassi_Pagamento_Modifica(Accounting_Payments_Temp_Details accounting, bool aggContanti, object importo,  object note,object id )
		{
			InitializeComponent();
            AggContanti = aggContanti;
            Accounting = accounting;
            Importo = importo;
            Note = note;
            if (id != null)
            {
                // Convert.ToInt32 takes boxed numbers or numeric strings, so "12" becomes 12; a
                // value it cannot convert throws here, inside the constructor.
                ID = Convert.ToInt32(id);
            }


            

		}

		public void OnInit() {
            base.Style = RenbeRex.GaltaZa.Control.AppStyle.Incassi_PageStyle;
            scrollContent.BackgroundColor = RenbeRex.GaltaZa.Control.AppStyle.PageBG_color;
        }

        public void OnLoad(bool reload)
        {

            if ((scrollContent.Content as StackLayout) != null)
            {
                (scrollContent.Content as StackLayout).Children.Clear();
            }


            StackLayout Contenuto = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(5, 0, 5, 0)
            };

            TxtImporto = new RenbeRex.GaltaZa.Control.TextBox(MasterDetail.App.BL.Get_LabelText(this, "TxtImporto", "Importo"),
                        "",
                        MasterDetail.App.BL.Get_LabelText(this, "TxtImporto", ""), Color.Gray);


            TxtNote = new TextBox(MasterDetail.App.BL.Get_LabelText(this, "TxtNotes", "Note"),
                        "",
                        MasterDetail.App.BL.Get_LabelText(this, "TxtNote", ""), Color.Gray);

            // Only an edit fills the boxes with the stored amount and note; the other case leaves
            // them empty for new input.
            if (AggContanti == false)
            {
                TxtImporto.Text = Importo.ToString();
                TxtNote.Text = Note.ToString();
            }


            Contenuto.Children.Add(TxtImporto);
            Contenuto.Children.Add(TxtNote);

           

            scrollContent.Content = new StackLayout()
            {
                BackgroundColor = RenbeRex.GaltaZa.Control.AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children = { Contenuto }
            };





            Chiamata_ControlMenu _ControlMenu = new Chiamata_ControlMenu(GetControlMenuItems());
            // Builds a new handler on every OnLoad; it reads the text boxes at the moment of the
            // tap, not when the page loaded.
            _ControlMenu.Tapped += async (object sender, Chiamata_ControlMenuEventArgs e) =>
            {
                switch ((EnMenuIncassi_Note)e.Item.Operazione)
                {

                    case EnMenuIncassi_Note.Annulla:
                        pageModalBase.Close();
                        break;
                    case EnMenuIncassi_Note.Salva:

                        // An empty amount does nothing at all: no message, no save, and the page
                        // stays open.
                        if (TxtImporto.Text != "")
                        {
                            // When BoolIsNumeric rejects the text, no save is made and the alert
                            // below is shown.
                            if (Control.IsNumeric.BoolIsNumeric(TxtImporto.Text))
                            {
                                // With existing payments and an id, only a payment whose Id
                                // matches ID is saved; if none matches, nothing is sent and the
                                // page still closes.
                                if (Accounting.Payments.Count != 0 && ID != 0)
                                {
                                    // foreach reads Accounting.Payments once at the start, so
                                    // replacing Accounting inside the loop does not change the
                                    // list being walked.
                                    foreach (Accounting_Payment_Temp payment in Accounting.Payments)
                                    {
                                        if (payment.Id == ID)
                                        {

                                            ID = payment.Id;
                                            if (Accounting.Administrator != null)
                                            {
                                                // The amount and note are sent as they were typed.
                                                // The administrator code goes with the text "null"
                                                // in place of a customer code, while the customer
                                                // branch passes a real null instead.
                                                Accounting = MasterDetail.App.BL.Client.client_Accounting.Save_Accounting_Payment_Temp("null", Accounting.Administrator.Code, ID, TxtImporto.Text, TxtNote.Text, "", "", "", 2, Accounting.CompanyCode);
                                            }
                                            else
                                            {
                                                Accounting = MasterDetail.App.BL.Client.client_Accounting.Save_Accounting_Payment_Temp(Accounting.Customer.Code.ToString(), null, ID, TxtImporto.Text, TxtNote.Text, "", "", "", 2, Accounting.CompanyCode);
                                            }
                                        }
                                    }


                                    // The handler attached here has an empty body; Close receives
                                    // the Accounting returned by the last matching save.
                                    pageModalBase.OnClose += PageModalBase_OnClose;
                                    pageModalBase.Close(Accounting);


                                }
                                else
                                {
                                    // When there are no payments or no id, the save runs with the
                                    // current ID, which is 0 when the page was opened without an id.
                                    if (Accounting.Administrator != null)
                                    {
                                        // Same call as in the matching loop above, but it runs
                                        // once, with no search for a matching payment.
                                        Accounting = MasterDetail.App.BL.Client.client_Accounting.Save_Accounting_Payment_Temp("null", Accounting.Administrator.Code, ID, TxtImporto.Text, TxtNote.Text, "", "", "", 2, Accounting.CompanyCode);
                                    }
                                    else
                                    {
                                        Accounting = MasterDetail.App.BL.Client.client_Accounting.Save_Accounting_Payment_Temp(Accounting.Customer.Code.ToString(), null, ID, TxtImporto.Text, TxtNote.Text, "", "", "", 2, Accounting.CompanyCode);
                                    }



                                    pageModalBase.OnClose += PageModalBase_OnClose;
                                    pageModalBase.Close(Accounting);

                                }

                            }
                            else
                            {
                                // Only one button label is given. The page stays open afterwards,
                                // so the amount can be corrected and saved again.
                                await MasterDetail.App.displayConfirm(MasterDetail.App.BL.Get_LabelText(this, "MsgAlertImp", "Attenzione"), MasterDetail.App.BL.Get_LabelText(this, "MsgContAcc", "Inserire un importo valido"), "Cancel");
                            }
                        }
                        break;
                }
            };

            ControlBar.Children.Add(_ControlMenu);

            // Set last, this makes the text-box column the page's whole content.
            Content = Contenuto;



        }

        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
        }



        /// <summary>
        /// Offers only cancel and save, reusing the enum values of the note page; labels are looked
        /// up by the enum name with Italian defaults.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {

            List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> ListChiamata_ControlMenuItem = new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>();




            ListChiamata_ControlMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem() { Operazione = EnMenuIncassi_Note.Annulla, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuIncassi_Note.Annulla.ToString(), "Annulla"), IconImage = "Ico_Annulla.png", BackgroundColor = Color.Transparent }); ;
            ListChiamata_ControlMenuItem.Add(new Chiamata_ControlMenu.Chiamata_ControlMenuItem() { Operazione = EnMenuIncassi_Note.Salva, Text = MasterDetail.App.BL.Get_LabelText(this, EnMenuIncassi_Note.Salva.ToString(), "Salva"), IconImage = "ico_menu_salva.png", BackgroundColor = Color.Transparent });

            return ListChiamata_ControlMenuItem;
        }

        /// <summary>
        /// Entry used when no reload flag is given; it always rebuilds with reload set to true.
        /// </summary>
        public void OnLoad()
        {
            this.OnLoad(true);
        }
    }
}
