/*
 * Shows the NFC tag writing page for one installation and links the written tag to that
 * installation on the backend. The constructor stores the installation code, description and
 * company. OnInit sets styles and texts and shows a loading placeholder, which OnLoad replaces
 * with the installation's code and address once the detail is fetched. The write button prompts
 * the user and starts the writer with the installation code. The public ScritturaNFC_ methods
 * report each outcome on the title label, and only the success path saves the tag link.
 */
using RenbeRex.GaltaZa.Base;
using System;
using Xamarin.Forms;
using RenbeRex.GaltaZa.Control;

using Xamarin.Forms.Xaml;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.ElevApp.Model;



namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_NFC_Scrittura : ContentPage, IPageModal, IPage
    {
        public event PageEvent ConfermatoNFC;
        public event PageEvent NonConfermatoNFC;

        /// <summary>
        /// Installation code: OnLoad uses it to fetch the detail, and the write button passes it to
        /// the NFC writer.
        /// </summary>
        public string progImpianto { get; set; }
        public string DescrizioneImpianto { get; set; }
        public string Ditta { get; set; }
      

        /// <summary>
        /// Only stores the three values used by OnInit, OnLoad and the write button; no loading
        /// happens here.
        /// </summary>
        public Page_NFC_Scrittura(string codeImpianto, string descrizioneImpianto, string ditta)
        {
            progImpianto = codeImpianto;
            DescrizioneImpianto = descrizioneImpianto;
            Ditta = ditta;
            this.InitializeComponent();
        }

        public ZenteniaMobile.Model.Impianto_Detail ImpiantoDetail { get; set; }

        /// <summary>
        /// Must be assigned before OnInit runs, because OnInit writes subTitlePage on it and would
        /// throw a NullReferenceException on null.
        /// </summary>
        public ModalPage pageModalBase { get; set; }

        public void OnInit()
        {
            Style = AppStyle.PageStyle;

            Title = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Title", "Scrivi NFC Impianto");

            RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, lblTitle_, "lblTitle1", "SCRITTURA DEL TAG IMPIANTO.");
            pageModalBase.subTitlePage = DescrizioneImpianto;

            imgNfc.Source = "ico_nfc_confirm.png";
            RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, btnScriviNFC, "btnScriviNFCClicked", "SCRIVI NFC");
            lblTitle_.Style = AppStyle.List_Font_Bold_Style;

            // Any error while building the placeholder is swallowed, so the page still opens with
            // its XAML content.
            try
            {
                scrollContent.BackgroundColor = AppStyle.PageBG_color;

                // Temporary content holding only the loading indicator, until OnLoad or its error
                // path replaces it.
                scrollContent.Content = new StackLayout
                {
                    BackgroundColor = Color.Transparent,
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(5, 0, 5, 0),
                    Children = {
                       RootPage.InitLoading(),
                    }
                };
            }
            catch { }


        }

        /// <summary>
        /// Handles the write button. Only progImpianto goes to the writer; the tag's hardware id
        /// arrives later through ScritturaNFC_Eseguita.
        /// </summary>
        private void btnScriviNFCClicked(object sender, EventArgs args)
        {
            RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, lblTitle_, "lblTitle_Scrivi", "SI PREGA DI AVVICINARE LO SMARTPHONE AL TAG NFC PER LA SCRITTURA DEL TAG IMPIANTO.");

            // Changes the label colour for the waiting prompt; none of the outcome methods below
            // resets it.
            lblTitle_.TextColor = AppStyle.List_LabelValue_Font_Color;

            //Facciamo la chiamata ai servizi NFC
            App.Call_NfcWriter(this, progImpianto);

        }

       

        public void OnLoad()
        {
            try
            {
                // A failure here replaces the loading indicator from OnInit with an error message
                // and leaves ImpiantoDetail null for the later tag link.
                ImpiantoDetail = RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Impianti.Get_ImpiantoDetail(RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, progImpianto, Ditta);

                // Inner layout with two localized rows, the installation code and the full
                // address, both read from ImpiantoDetail.
                StackLayout stackLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children = {

                                new LabelValue_Detail("Codice:", ImpiantoDetail.Codice, "lblImpianto_Codice", this),
                                new LabelValue_Detail("Indirizzo:",  ImpiantoDetail.IndirizzoCompleto, "lblImpianto_IndirizzoCompleto", this),
                             
                         },
                };
                // Replaces the loading placeholder from OnInit with the detail rows.
                scrollContent.Content = new StackLayout
                {
                    BackgroundColor = AppStyle.PageBG_color,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(5, 0, 5, 0),
                    Children = {
                       stackLayout,
                      
                    }
                };
            }
            catch (Exception ex)
            {
                // Removing the content also removes the loading indicator. The message is the
                // localized prefix, a space and the exception text, e.g. "Errore caricamento
                // impianto: Timeout".
                scrollContent.Content = null;
                lblTitle_.Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "lblTitle_ErroreCaricamento", "Errore caricamento impianto:") + " " + ex.Message;
            }

        }

       
        public void ScritturaNFC_Eseguita(TagNFC tagLetto)
        {
            // Links the hardware tag id to the installation; ImpiantoDetail must already be loaded
            // by OnLoad, otherwise an error is shown and nothing is linked.
            if (ImpiantoDetail == null)
            {
                ScritturaNFC_Errore("dettaglio impianto non caricato");
                return;
            }
            // Code holds the physical tag id, and ExternalCode with ExternalType says which object
            // the tag belongs to, here an installation. Customer and company come from the loaded
            // detail, not from the constructor's Ditta.
            TagNfc tagNfc = new ElevApp.Model.TagNfc
            {
                CodCliente = ImpiantoDetail.CustomerCode,
                Ditta = ImpiantoDetail.CompanyCode,
                Code = tagLetto.Id,
                ExternalCode = ImpiantoDetail.Codice,
                ExternalType = (int)EnumTipoOggettoLettoNfc.Impianto,
              
            };
            // The success text is set only after the backend call returns; a failing service
            // call shows an error message instead.
            try
            {
                // Saves the link on the backend.
                RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Impianti.Set_Tag_Impianto(tagNfc);
            }
            catch (Exception ex)
            {
                ScritturaNFC_Errore(ex.Message);
                return;
            }
            
            // Reached only when Set_Tag_Impianto returned without throwing.
            RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, lblTitle_, "lblTitle_Eseguita", "Scrittura NFC avvenuta con successo");
        }
        /// <summary>
        /// The message is appended with no space, e.g. "Errore scrittura NFC:dettaglio impianto non
        /// caricato". It shares the lblTitle_ReadOnly key with the two methods below, which pass
        /// only a different default text.
        /// </summary>
        public void ScritturaNFC_Errore(string message)
        {
            RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, lblTitle_, "lblTitle_ReadOnly", "Errore scrittura NFC:" + message);
        }
        /// <summary>
        /// Outcome when the tag cannot be written; nothing is sent to the backend.
        /// </summary>
        public void ScritturaNFC_TagReadOnly()
        {
            RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, lblTitle_, "lblTitle_ReadOnly", "Scrittura NFC annullata, tag solo lettura");
        }
        /// <summary>
        /// Outcome when the tag has no room left for the data; as with a read-only tag, no link is
        /// saved.
        /// </summary>
        public void ScritturaNFC_MemoriaTerminata()
        {
            RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, lblTitle_, "lblTitle_ReadOnly", "Scrittura NFC annullata, memoria esaurita");
        }
    }
}
