/*
 * Builds and runs a modal form for entering or editing one bank cheque in a temporary set of
 * accounting payments: amount, cheque number, date and an optional photo. OnLoad rebuilds the
 * whole layout each time it runs. In edit mode it fills the fields from the payment whose Id
 * matches ID, and it attaches a control menu. The menu handles cancel, save, camera and delete.
 * Save and delete call the accounting client keyed by administrator code when there is one,
 * otherwise by customer code, then close the modal and hand an accounting object back. The
 * date-picker handler and the photo callback fill BankCheck_Date and Photo, which save then reads.
 */
using System;
using System.Collections.Generic;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;
using ImageCircle.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeRex.GaltaZa.Base;

namespace RenbeRex.GaltaZa.BL.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page_Incassi_Pagamento_Modifica_Assegno : ContentPage, IPage, IPageModal
    {
        /// <summary>
        /// Preview of the cheque photo. A new instance is created on every OnLoad, and SavePhoto
        /// writes into whichever instance is current.
        /// </summary>
        private Image image;
        /// <summary>
        /// Set to SavePhoto by Apri_Fotocamera and passed to App.ImportPhoto, which returns the
        /// chosen picture through it.
        /// </summary>
        public callbackDelegate callbackPhoto;
        private DatePicker datePicker;
        private TextBox TxtImporto;
        private TextBox TxtNumero;
        public ModalPage pageModalBase { get; set; }
        public int ID { get; set; }
        /// <summary>
        /// Date string sent on save. It starts as today's date at midnight in DateTime.ToString
        /// form, then DatePicker_DateSelected replaces it with an unpadded day/month/year string.
        /// </summary>
        public string BankCheck_Date { get; set; }
        public string BankCheck_Number { get; set; }
        public int PaymentType { get; set; }
        public Accounting_Payments_Temp_Details Accounting { get; set; }
        public string Ammount { get; set; }
        /// <summary>
        /// Base64 text of the cheque image. It stays null until an existing photo is loaded or a
        /// new one is imported, and it becomes an empty string just before saving.
        /// </summary>
        public string Photo { get; set; }

        private object Importo { get; set; }
        private object Note { get; set; }
        /// <summary>
        /// When true, OnLoad fills the fields from the existing payment matching ID.
        /// </summary>
        private bool Modifica { get; set; }

        public Page_Incassi_Pagamento_Modifica_Assegno(Accounting_Payments_Temp_Details accounting, bool modifica, object id)
        {
            InitializeComponent();
            Modifica = modifica;
            Accounting = accounting;
            // A null id converts to 0 here.
            ID = Convert.ToInt32(id);
        }

        public void OnInit()
        {
            this.Style = AppStyle.Incassi_PageStyle;
            scrollContent.BackgroundColor = AppStyle.PageBG_color;
        }

        public void OnLoad(bool reload)
        {
            // Empties a previously built stack so that a reload does not add a second copy of the
            // controls.
            if (scrollContent.Content is StackLayout)
            {
                (scrollContent.Content as StackLayout).Children.Clear();
            }

            StackLayout stckInterno = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(5, 0, 5, 0)
            };

            datePicker = new DatePicker()
            {
                Format = "D",
                BackgroundColor = Color.FromHex("#037cd6"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Date = DateTime.Now
            };
            datePicker.DateSelected += DatePicker_DateSelected;
            // Texts come from Get_LabelText, keyed by this page and a control name, with the last
            // text argument used as the default.
            TxtImporto = new TextBox(App.BL.Get_LabelText(this, "TxtImporto", "Importo"), "", App.BL.Get_LabelText(this, "TxtImporto", ""), Color.Gray);
            TxtNumero = new TextBox(App.BL.Get_LabelText(this, "TxtNumber", "Numero"), "", App.BL.Get_LabelText(this, "TxtNumero", ""), Color.Gray);

            StackLayout stckcalendar = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Children =
                {
                    new Label()
                    {
                        Text="Data: ",
                        TextColor=Color.Black
                    },
                    datePicker
                }
            };

            Frame frame = new Frame()
            {
                Content = stckcalendar,
                BackgroundColor = Color.White,
                HasShadow = true,
                OutlineColor = Color.White,
                Padding = new Thickness(3, 3, 3, 3)
            };
            // Seeded from today's date so that a save without touching the picker still sends a
            // date.
            BankCheck_Date = datePicker.Date.Date.ToString();

            image = new Image() { HeightRequest = App.ScreenHeight - App.ScreenHeight / 3, Aspect = Aspect.AspectFill, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };

            if (Modifica)
            {
                // Every payment whose Id equals ID is applied in turn, so if several match, the
                // last one wins.
                foreach (Accounting_Payment_Temp a in Accounting.Payments)
                {
                    if (a.Id == ID)
                    {
                        TxtImporto.Text = a.Amount_ToString;
                        TxtNumero.Text = a.BankCheck_Number;
                        if (a.PhotoToBase != null)
                        {
                            // The stored photo is base64. It is decoded once, and each read of the
                            // image source wraps those bytes in a new MemoryStream.
                            byte[] imageByteArray = System.Convert.FromBase64String(a.PhotoToBase);
                            image.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(imageByteArray));
                            Photo = a.PhotoToBase;
                        }
                        datePicker.Date = Convert.ToDateTime(a.BankCheck_Date);
                        // Writes the picker's date, at midnight and in ToString form, back onto
                        // the payment object itself.
                        a.BankCheck_Date = datePicker.Date.Date.ToString();
                    }
                }
            }

            stckInterno.Children.Add(TxtImporto);
            stckInterno.Children.Add(TxtNumero);
            stckInterno.Children.Add(frame);
            stckInterno.Children.Add(image);
            scrollContent.Content = new StackLayout
            {
                BackgroundColor = AppStyle.PageBG_color,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                    stckInterno
                }

            };

            Chiamata_ControlMenu chiamata_ControlMenu = new Chiamata_ControlMenu(GetControlMenuItems());
            chiamata_ControlMenu.Tapped += async (object sender, Chiamata_ControlMenuEventArgs e) =>
            {
                // Each menu item carries an Operazione value, which is cast back to
                // EnMenuIncassi_Note. The four cases match the items built in GetControlMenuItems.
                switch ((EnMenuIncassi_Note)e.Item.Operazione)
                {
                    case EnMenuIncassi_Note.Annulla:
                        pageModalBase.Close();
                        break;
                    case EnMenuIncassi_Note.Salva:

                        // An empty amount blocks the save and shows an alert instead. The cheque
                        // number and photo may be empty.
                        if (!string.IsNullOrEmpty(TxtImporto.Text))
                        {
                            if (Photo == null)
                                Photo = "";

                            BankCheck_Number = TxtNumero.Text;
                            PaymentType = 1;
                            string ammount = TxtImporto.Text;
                            // Every dot is stripped, so an amount typed as "1.250,50" is sent as
                            // "1250,50".
                            if (ammount.IndexOf('.') != -1)
                            {
                                ammount = ammount.Replace(".", "");
                            }
                            // With an administrator, the customer argument is the literal string
                            // "null"; otherwise the customer code is sent and the administrator
                            // code is null. The object the client returns replaces Accounting and
                            // goes back to the caller through Close.
                            if (Accounting.Administrator != null)
                            {
                                Accounting = App.BL.Client.client_Accounting.Save_Accounting_Payment_Temp("null", Accounting.Administrator.Code, ID, ammount, "", this.BankCheck_Number, this.BankCheck_Date, Photo, PaymentType, Accounting.CompanyCode);
                            }
                            else
                            {
                                Accounting = App.BL.Client.client_Accounting.Save_Accounting_Payment_Temp(Accounting.Customer.Code.ToString(), null, ID, ammount, "", this.BankCheck_Number, this.BankCheck_Date, Photo, PaymentType, Accounting.CompanyCode);
                            }
                            pageModalBase.Close(Accounting);

                        }
                        else
                        {
                            await App.displayConfirm(App.BL.Get_LabelText(this, "MsbAlertTitle", "Attenzione"), App.BL.Get_LabelText(this, "MsgAlert", "Inserire l'importo"), "Ok");
                        }

                        break;
                    case EnMenuIncassi_Note.Fotocamera:
                        Apri_Fotocamera();
                        break;
                    case EnMenuIncassi_Note.Elimina:
                        Deletecheck();
                        break;
                }
            };
            ControlBar.Children.Add(chiamata_ControlMenu);
            this.Content = stckInterno;
        }

        /// <summary>
        /// Starts a photo import with an empty DocumentoAllegato. The result arrives later in
        /// SavePhoto via callbackPhoto.
        /// </summary>
        private void Apri_Fotocamera()
        {
            callbackPhoto = new callbackDelegate(SavePhoto);
            DocumentoAllegato documentoAllegato = new DocumentoAllegato();
            App.ImportPhoto(callbackPhoto, documentoAllegato);
        }

        /// <summary>
        /// Stores the returned bytes as base64 in Photo for the next save, then decodes them again
        /// to refresh the preview.
        /// </summary>
        private void SavePhoto(object data)
        {
            DocumentoAllegato documentoAllegato = (DocumentoAllegato)data;
            Photo = Convert.ToBase64String(documentoAllegato.Data);

            byte[] imageByteArray = System.Convert.FromBase64String(Photo);
            image.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(imageByteArray));
        }

        /// <summary>
        /// Being async void, this runs from the menu handler without being awaited. Deletion
        /// happens only after the user confirms, and it uses the same administrator-or-customer
        /// keying as save. The delete call's result is not kept, so Close receives Accounting as it
        /// was before the delete.
        /// </summary>
        public async void Deletecheck()
        {
            if (await App.displayConfirm(App.BL.Get_LabelText(this, "MsgAlertDelete", "Attenzione"), App.BL.Get_LabelText(this, "MsgDelete", "Eliminare l'assegno?"), App.BL.Get_LabelText(this, "MsgDeleteSi", "Si"), App.BL.Get_LabelText(this, "MsgDelete", "No")))
            {
                if (Accounting.Administrator != null)
                {
                    App.BL.Client.client_Accounting.Delete_Accounting_Payment_Temp("null", Accounting.Administrator.Code, ID, Accounting.CompanyCode);
                }
                else
                {
                    App.BL.Client.client_Accounting.Delete_Accounting_Payment_Temp(Accounting.Customer.Code.ToString(), null, ID, Accounting.CompanyCode);
                }
                pageModalBase.Close(Accounting);
            }
        }


        private void DatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            // No zero padding: day 5 of month 3 gives "5/3/" followed by the year.
            BankCheck_Date = e.NewDate.Day.ToString() + "/" + e.NewDate.Month.ToString() + "/" + e.NewDate.Year;
        }

        /// <summary>
        /// The list order sets the order of the menu buttons. The texts are looked up by enum name,
        /// with Italian defaults.
        /// </summary>
        public List<Chiamata_ControlMenu.Chiamata_ControlMenuItem> GetControlMenuItems()
        {
            return new List<Chiamata_ControlMenu.Chiamata_ControlMenuItem>()
            {
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem { BackgroundColor=Color.Transparent, IconImage= "Ico_Annulla.png", Operazione = GaltaZa.Model.EnMenuIncassi_Note.Annulla,Text= App.BL.Get_LabelText(this, EnMenuIncassi_Note.Annulla.ToString(), "Annulla") },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem { BackgroundColor=Color.Transparent, IconImage= "ico_menu_salva.png", Operazione = GaltaZa.Model.EnMenuIncassi_Note.Salva,Text= App.BL.Get_LabelText(this, EnMenuIncassi_Note.Salva.ToString(), "Salva") },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem { BackgroundColor=Color.Transparent, IconImage= "ico_menu_fotocamera.png", Operazione = GaltaZa.Model.EnMenuIncassi_Note.Fotocamera,Text= App.BL.Get_LabelText(this, EnMenuIncassi_Note.Fotocamera.ToString(), "Foto Assegno") },
                new Chiamata_ControlMenu.Chiamata_ControlMenuItem { BackgroundColor=Color.Transparent, IconImage= "ico_menu_elimina.png", Operazione = GaltaZa.Model.EnMenuIncassi_Note.Elimina,Text= App.BL.Get_LabelText(this, EnMenuIncassi_Note.Elimina.ToString(), "Elimina Assegno") }
            };
        }


        /// <summary>
        /// Delegates to OnLoad with reload set to true; that overload does not read the flag.
        /// </summary>
        public void OnLoad()
        {
            OnLoad(true);
        }
    }
}
