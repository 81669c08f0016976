/*
 * Builds in code a page that tells the user the installed version is out of date, with a title, an
 * icon, a message, the installed version and a download button. The constructor stores the update
 * level and calls OnLoad, which calls OnInit to lay out the controls. A button to keep the current
 * version, which replaces the main page with a login page, is added only for update level 2. The
 * download button either opens the Play Store or runs Download inside a loading dialog.
 */
using System;
using RenbeRex.GaltaZa.BL.Dependency;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.Pages
{
    public partial class Page_VersionUpdate : ContentPage, Base.IPage, Base.IPageModal
    {
        /// <summary>
        /// Set once from the constructor argument and read by OnInit to decide whether the continue
        /// button is shown.
        /// </summary>
        int UpdateValue { get; set; }
        string LastVersion { get; set; }
        public ModalPage pageModalBase { get; set; }

        /// <summary>
        /// OnInit assigns Content after InitializeComponent, so the controls built in code replace
        /// whatever content InitializeComponent set.
        /// </summary>
        public Page_VersionUpdate(int updateValue)
        {
            InitializeComponent();
            UpdateValue = updateValue;
            Title = App.GetTitle("Aggiornamento versione");
            Style = AppStyle.PageStyle;
            OnLoad();
        }

        public void OnLoad()
        {
            OnInit();
        }

        public void OnInit()
        {
            Label lblTitle = new Label()
            {
                Text = App.BL.Get_LabelText(this, "Title", "Aggiorna GaltaZa"),
                TextColor = Color.Black,
                FontSize = 20,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start
            };
            Image myImage = new Image
            {
                Source = "ico_download.png",
                Aspect = Aspect.AspectFit,
                HeightRequest = 150,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            Label lblBody = new Label()
            {
                Text = App.BL.Get_LabelText(this, "Body", "Questa versione è diventata obsoleta.\r\n                Vai su Google Play Store per scaricare l'ultima versione"),
                TextColor = Color.Black,
                FontSize = 16,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // The localized text is expected to hold the placeholder [VERSIONE_INSTALLATA_NUM],
            // which is swapped for App.BL.VersionApp; a translation without the placeholder shows
            // no version number.
            Label lblSubBody = new Label()
            {
                Text = App.BL.Get_LabelText(this, "lblSubBody", "Versione installata: [VERSIONE_INSTALLATA_NUM]").Replace("[VERSIONE_INSTALLATA_NUM]", App.BL.VersionApp),
                TextColor = Color.Black,
                FontSize = 10,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End
            };
            Button btnInstalla = new Button
            {
                BackgroundColor = Color.FromHex("#3c8dbc"),
                Text = App.BL.Get_LabelText(this, "BtnScarica", "Scarica"),
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                FontSize = 14,
                Image = "",
                WidthRequest = 200,
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End
            };
            Button btnContinua = new Button
            {
                BackgroundColor = Color.Transparent,
                Text = App.BL.Get_LabelText(this, "BtnContinua", "Continua con questa versione"),
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = 14,
                Image = "",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End
            };
            // Both handlers are attached here, though btnContinua only reaches the screen when the
            // check below adds it.
            btnInstalla.Clicked += BtnInstalla_Clicked;
            btnContinua.Clicked += BtnContinua_Clicked;

            StackLayout mainStack = new StackLayout
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = {
                    lblTitle,
                    myImage,
                    lblBody,
                    lblSubBody,
                    btnInstalla
                }
            };

            // Any other value, for example 1, leaves the download button as the only action on the
            // page.
            if (UpdateValue == 2)
            {
                mainStack.Children.Add(btnContinua);
            }
            // The ScrollView lets the stack scroll when the title, the 150-high image, the text
            // and the buttons are taller than the screen.
            ScrollView idScrollView = new ScrollView
            {
                Content = mainStack
            };

            Content = idScrollView;
        }

        /// <summary>
        /// Assigning MainPage replaces the application's root page instead of pushing onto it, so
        /// the login page does not sit on top of this page.
        /// </summary>
        void BtnContinua_Clicked(object sender, EventArgs e)
        {
            LoginPage page = new LoginPage();
            App.app.MainPage = page;
        }

        void BtnInstalla_Clicked(object sender, EventArgs e)
        {
            // Both conditions must hold to open the Play Store; a major version of 7, or any other
            // package name, takes the else branch.
            if (App.BL.version.Major >= 8 && App.BL.Client.PackageName == "GALTAZA")
            {
                App.BL.SystemUtility.OpenPlayStore();
            }
            else
            {
                App.BL.SystemUtility.LoadingDialog(App.BL.Get_LabelText(this, "versioneInDownload", "Scaricamento nuova versione in corso..."), Download, null);
            }

        }

        /// <summary>
        /// Passed to LoadingDialog as its callback; the alert call comes after OpenDownloadAPK and
        /// runs once that call returns.
        /// </summary>
        public void Download()
        {
            App.BL.SystemUtility.OpenDownloadAPK();
            App.BL.SystemUtility.Alert(App.BL.Get_LabelText(this, "versioneScaricata", "Nuova versione scaricata"));
        }

    }
}
