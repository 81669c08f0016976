/*
 * Builds a modal page in code where the user confirms the declaration shown as the page text, or
 * declines it. The constructor sets the title and style, then builds the image, text, two buttons
 * and scroll container through OnLoad and OnInit. Accepting writes the current time to two device
 * parameters and closes the modal. Declining asks the system utility to exit the app and then
 * closes the modal. The pageModalBase property must be assigned before either button is tapped,
 * since both handlers call Close on it.
 */
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.Control;
using RenbeRex.ElevApp.Model;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.BL.Pages.Elevamobile
{
    public partial class Page_Dichiarazione_Sicurezza : ContentPage, IPage, IPageModal
    {
        /// <summary>
        /// Not set in this class; the owner of the modal must assign it, or either click handler
        /// throws a null reference.
        /// </summary>
        public RenbeRex.GaltaZa.Pages.ModalPage pageModalBase { get; set; }

        public Page_Dichiarazione_Sicurezza()
        {
            InitializeComponent();

            this.Title = MasterDetail.App.GetTitle("Dichiarazione DPI");
            this.Style = AppStyle.PageStyle;

            // The layout is built here in the constructor, so the content already exists before
            // the page is shown.
            OnLoad();
        }

        public void OnLoad()
        {
            OnInit();
        }

        public void OnInit()
        {
            Image img = new Image
            {
                Source = "ico_dpi_ok.png",
                HeightRequest = 60,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                Aspect = Aspect.AspectFit,
            };

            // The text is fetched from BL by this page and the key "lblBody", with the long
            // Italian literal passed alongside it.
            Label label = new Label
            {
                Text = MasterDetail.App.BL.Get_LabelText(this, "lblBody", "Dichiaro di utilizzare, per tutte le fasi lavorative previste dalla mia mansione, i DPI in dotazione, secondo la formazione e l’addestramento ricevuti durante i corsi aziendali."),
                TextColor = Color.Black,
                FontSize = 20,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            Button btnAccetta = new Button
            {
                BackgroundColor = Color.White,
                Text = MasterDetail.App.BL.Get_LabelText(this, "BtnAccetta", "Cliccare qui per confermare"),
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = 16,
                WidthRequest = 400,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BorderColor = Color.Black,
                BorderWidth = 2
            };
            // The handler is not attached directly: a SingleClickListener wraps it, and its
            // OnClick is what subscribes to Clicked.
            btnAccetta.Clicked += new SingleClickListener((Action<Object, EventArgs>)BtnAccetta_Clicked, btnAccetta).OnClick;

            Button btnAnnulla = new Button
            {
                BackgroundColor = Color.White,
                Text = MasterDetail.App.BL.Get_LabelText(this, "BtnAnnulla", "Cliccare qui per NON confermare ed uscire dalla procedura"),
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = 16,
                WidthRequest = 400,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BorderColor = Color.Gray,
                BorderWidth = 1
            };
            btnAnnulla.Clicked += new SingleClickListener((Action<Object, EventArgs>)BtnAnnulla_Clicked, btnAccetta).OnClick;

            StackLayout stackLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { img, label, btnAnnulla, btnAccetta }
            };

            // Wrapping in a ScrollView lets the 20-point text and the 400-wide buttons scroll on
            // short screens instead of being clipped.
            ScrollView scrollView = new ScrollView
            {
                Content = stackLayout
            };

            this.Content = scrollView;
        }
   
        private void BtnAccetta_Clicked(object sender, EventArgs e)
        {
            // Format is day/month/four-digit year with 24-hour time and no seconds. DateTime.Now
            // is read separately for each call, so the two stored values can differ by a minute if
            // the clock rolls over between them.
            MasterDetail.App.BL.Set_DeviceParameter(EnDeviceParameter.DataConferma, DateTime.Now.ToString("dd/MM/yyyy HH:mm"), EnDeviceParameterFuncion.Update);
            // Forzo la conferma del termine della ripresa lavori
            MasterDetail.App.BL.Set_DeviceParameter(EnDeviceParameter.DataTermineRipresaLavori, DateTime.Now.ToString("dd/MM/yyyy HH:mm"), EnDeviceParameterFuncion.Update);

            // Closing comes only after both parameters are written, so the modal never closes with
            // just one of them updated.
            pageModalBase.Close();
        }

        private void BtnAnnulla_Clicked(object sender, EventArgs e)
        {
            // ExitApp runs before Close, so Close is reached only if ExitApp returns.
            MasterDetail.App.BL.SystemUtility.ExitApp();

            pageModalBase.Close();
        }
    }
}
