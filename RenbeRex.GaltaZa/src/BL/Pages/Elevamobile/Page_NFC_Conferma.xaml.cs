#region

using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.ElevApp.Model;
using RenbeRex.Global.Model;

#endregion


namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_NFC_Conferma : ContentPage, IPageModal, IPage
    {
        /// <summary>
        /// Static, so the confirmed plant outlives this page and NFCValido can check it from
        /// anywhere; every new instance overwrites it.
        /// </summary>
        public static string progImpianto { get; set; }
        public string DescrizioneImpianto { get; set; }
        public static string Ditta { get; set; }

        /// <summary>
        /// Validity window of a confirmation in seconds: 180 s is the three minutes checked by
        /// NFCValido.
        /// </summary>
        public static int timerImpiantoLetto
        {
            get
            {
                return 180;
            }

        }
        /// <summary>
        /// La data dell'ultima lettura dell'NFC dell'impianto confermato
        /// serve per il timer durante il quale è possibile accedere ad un impianto
        /// blocca lettura nfc di impianti diversi dopo la prima conferma
        /// </summary>
        public static DateTime? dataUltimaLettura { get; set; }

        public event PageEvent ConfermatoNFC;
        public event PageEvent NonConfermatoNFC;
        public event PageEvent SaltaConfermaNFC;
        public Page_NFC_Conferma(string codeImpianto, string descrizioneImpianto, string ditta)
        {
            // Plant and company are stored statically before the page is shown, so the expected
            // tag code is already set when NFC_Letto runs.
            if (progImpianto != codeImpianto || Ditta != ditta) dataUltimaLettura = null;
            progImpianto = codeImpianto;
            DescrizioneImpianto = descrizioneImpianto;
            Ditta = ditta;
            InitializeComponent();
        }

        public Impianto_Detail ImpiantoDetail { get; set; }

        public ModalPage pageModalBase { get; set; }
        ///<summary>
        ///<para>Ritorna TRUE se la lettura dell'NFC è valida perchè impianto e ditta sono quelli confermati e la conferma è avvenuta entro 3 minuti</para>
        /// </summary>        
        public static bool NFCValido(string codImpianto, string codDitta)
        {
            // All three must match: same plant, same company, and a reading still inside the
            // window. A null dataUltimaLettura (never read, or cleared by a wrong tag) always
            // gives false.
            if (Page_NFC_Conferma.progImpianto == codImpianto)
            {
                if (Page_NFC_Conferma.dataUltimaLettura.HasValue && codDitta == Page_NFC_Conferma.Ditta)
                {
                    // Seconds are rounded to the nearest whole number, so 179.6 s becomes 180 and
                    // already counts as expired.
                    int s = Convert.ToInt32((DateTime.Now - Page_NFC_Conferma.dataUltimaLettura.Value).TotalSeconds);
                    if (s < Page_NFC_Conferma.timerImpiantoLetto) return true;
                }
            }
            return false;

        }
        public void OnInit()
        {
            this.Style = AppStyle.PageStyle;
            this.Title = App.BL.Get_LabelText(this, "Title", "Conferma Impianto");
            pageModalBase.subTitlePage = this.DescrizioneImpianto;
            App.BL.Get_LabelText(this, this.lblTitle1, nameof(this.lblTitle1), "SI PREGA DI AVVICINARE LO SMARTPHONE AL TAG NFC PER CONFERMARE L'IMPIANTO.");
            this.imgNfc.Source = "ico_nfc_confirm.png";
            App.BL.Get_LabelText(this, this.btnNotConfirm, nameof(btnNotConfirmClicked), "Salta conferma");
            lblTitle1.Style = AppStyle.List_Font_Bold_Style;
            try
            {
                scrollContent.BackgroundColor = AppStyle.PageBG_color;
                scrollContent.Content = new StackLayout
                {
                    BackgroundColor = Color.Transparent,
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(5, 0, 5, 0),
                    Children =
                {
                    RootPage.InitLoading()
                }
                };
            }
            catch { }

        }
        private void btnNotConfirmClicked(object sender, EventArgs args)
        {
            // Skipping passes a null code and leaves dataUltimaLettura untouched, so no new
            // validity window starts. As on a reading, the page is closed before the handler runs.
            this.Close();
            if (this.SaltaConfermaNFC != null) this.SaltaConfermaNFC(null, false, Close);
        }
        public void OnLoad()
        {
            try
            {
                lblTitle1.IsVisible = true;
                imgNfc.IsVisible = true;
                btnNotConfirm.IsVisible = true;
                // The plant detail is loaded before the reader is started, so it is ready when a
                // tag comes back.
                this.ImpiantoDetail = App.BL.Client.client_Impianti.Get_ImpiantoDetail(App.BL.UtenteLoggato.CodeUser, Page_NFC_Conferma.progImpianto, Page_NFC_Conferma.Ditta);
                var main = new StackLayout() { VerticalOptions = LayoutOptions.FillAndExpand,HorizontalOptions=LayoutOptions.FillAndExpand};
                scrollContent.Content = new StackLayout
                {
                    BackgroundColor = AppStyle.PageBG_color,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(5, 0, 5, 0),
                    Children =
                {
                    main,
                }
                };
                // Reading starts only after the page content is built; NFC_Letto receives the
                // result.
                App.Call_NfcReader(this);
            }
            catch
            {
            }
        }
        public void NFC_Letto(string code_NFC)
        {
            // The tag code is compared directly with the plant code: a tag is valid only if it
            // carries exactly that code.
            if (code_NFC == Page_NFC_Conferma.progImpianto)
            {
                // The reading time starts the three-minute window in which NFCValido returns true
                // for this plant and company.
                Page_NFC_Conferma.dataUltimaLettura = DateTime.Now;
                if (this.ConfermatoNFC != null)
                {
                    // The page is closed before the handler is raised, so the handler can open a
                    // new page without this one still open.
                    this.Close();
                    this.ConfermatoNFC(code_NFC, false, Close);
                }

            }
            else
            {
                // A wrong tag clears the last reading, which ends any earlier confirmation at
                // once.
                Page_NFC_Conferma.dataUltimaLettura = null;
                if (this.NonConfermatoNFC != null)
                {
                    this.Close(); this.NonConfermatoNFC(code_NFC, false, Close);

                }
            }

        }

        public void Close()
        {
            // Clearing the app-wide reference comes first, so App no longer forwards NFC readings
            // to a page being closed. It closes at once, before the handler opens the next popup,
            // and only once: closing again would close the popup opened after it.
            if (App.Page_Confirm_NFC != this) return;
            App.Page_Confirm_NFC = null;
            pageModalBase.CloseNoLoading();
        }

    }

}
