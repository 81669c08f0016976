/*
 * Builds an information screen entirely in code. The constructor sets a localized title and the
 * shared page style, then OnLoad calls OnInit. OnInit creates labels, images and buttons, stacks
 * them in a white StackLayout, wraps that in a ScrollView and assigns it as the page content.
 * Label and button captions come from App.BL.Get_LabelText, which is given a key and a default
 * text. Each clickable button's handler passes a fixed URI to Device.OpenUri, so the system opens
 * a browser, mail client or dialer. Because OnInit replaces Content, calling it again rebuilds the
 * whole screen.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Base;



namespace RenbeRex.GaltaZa.Pages
{
    public partial class Page_Info : ContentPage, IPage, IPageModal

    {
        /// <summary>
        /// Holds the modal host for this page; nothing in this class reads or sets it, so its value
        /// comes only from callers.
        /// </summary>
        public ModalPage pageModalBase { set; get; }

        public Page_Info()
        {

            // Runs first so that any XAML-defined state exists before Title and Style are set;
            // whatever Content the XAML sets is later replaced by OnInit.
            InitializeComponent();

            this.Title = App.GetTitle("Informazioni");
            this.Style = AppStyle.PageStyle;
            // The layout is built once, during construction, rather than each time the page
            // appears.
            OnLoad();
        }

        public void OnLoad()
        {
            OnInit();
        }

        public void OnInit()
        {
            // The version is inserted by replacing the "{VERSION}" token in the localized text, so
            // a translation that drops the token shows no version. With the default text and
            // VersionApp "X", the label reads "Versione:X".
            var lblVersion = new Label
            {
                Text = App.BL.Get_LabelText(this, "lblVersion", "Versione:{VERSION}").Replace("{VERSION}", App.BL.VersionApp),
                TextColor = Color.Black,
                HeightRequest = 50,
                WidthRequest = 100,
                FontSize = 20,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            // Reuses the same "{VERSION}" token but fills it with the client's base URL. The
            // smaller font and wider request give long URLs more room than the version label has.
            var lblServer = new Label
            {
                Text = App.BL.Get_LabelText(this, "lblServer", "Server:{VERSION}").Replace("{VERSION}", App.BL.Client.UrlBase),
                TextColor = Color.Black,
                HeightRequest = 50,
                WidthRequest = 500,
                FontSize = 10,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };


            var lblApp = new Label
            {
                Text = App.BL.Get_LabelText(this, "lblApp", "By:"),
                TextColor = Color.Black,
                HeightRequest = 50,
                WidthRequest = 100,
                FontSize = 20,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };

            // Despite the label-style name, this is an Image showing the info logo at a fixed
            // height.
            var lblRenbeRex = new Image
            {
                Source = "Ico_Info_Logo.png",
                Aspect = Aspect.AspectFit,
                HeightRequest = 150,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start
            };

            // Unlike the captions above, this text is hard-coded and not looked up through
            // Get_LabelText.
            var lblIndirizzo = new Label
            {
                Text = "Via Esempio 1, 00000 Città - ITALY",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                FontSize = 20
            };

            // A transparent background with blue italic text makes this Button look like a link.
            // Its caption and the address opened by its handler are separate literals, so editing
            // one does not change the other.
            var lblEmailGenera = new Button
            {
                BackgroundColor = Color.Transparent,
                Text = "Email: segreteria@vendor.example",
                TextColor = Color.Blue,
                FontAttributes = FontAttributes.Italic,
                FontSize = 20,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start
            };

            lblEmailGenera.Clicked += BtnEmailGenera_Clicked;

            var lblTelGenera = new Button
            {
                BackgroundColor = Color.Transparent,
                Text = "Tel. 000/0000000",
                FontAttributes = FontAttributes.Italic,
                TextColor = Color.Blue,
                FontSize = 20,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start
            };

            lblTelGenera.Clicked += LblTelGenera_Clicked;

            var lblTelNulla = new Label
            {
                Text = " ",
                TextColor = Color.Black,
                FontSize = 20,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
            };




            // The three bordered buttons share size, font and border settings; their Clicked
            // handlers are attached after all three are created.
            var btnSitoWeb = new Button
            {
                BackgroundColor = Color.White,
                Text = App.BL.Get_LabelText(this, "Btnsito", "Sito Web"),
                TextColor = Color.Black,
                BorderColor = Color.Black,
                BorderWidth = 2,
                FontAttributes = FontAttributes.Bold,
                FontSize = 20,
                WidthRequest = 200,
                HeightRequest = 100,
                Image = "ico_info_web_site.png",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };


            var btnSupporto = new Button
            {
                BackgroundColor = Color.White,
                Text = App.BL.Get_LabelText(this, "BtnSupporto", "Supporto"),
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = 20,
                Image = "ico_info_support.png",
                WidthRequest = 200,
                HeightRequest = 100,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BorderColor = Color.Black,
                BorderWidth = 2,
            };

            var btnPrivacy = new Button
            {
                BackgroundColor = Color.White,
                Text = App.BL.Get_LabelText(this, "BtnPrivacy", "Privacy"),
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = 20,
                Image = "ico_info_privacy.png",
                WidthRequest = 200,
                HeightRequest = 100,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BorderColor = Color.Black,
                BorderWidth = 2,
            };

            btnPrivacy.Clicked += BtnPrivacy_Clicked;
            btnSupporto.Clicked += BtnSupporto_Clicked;
            btnSitoWeb.Clicked += Btnsito_Clicked;

            var logo = new Image
            {
                Source = "logo.png",
                Aspect = Aspect.AspectFill,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 150
            };

            // The order of Children is the top-to-bottom order on screen.
            var layout = new StackLayout
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    logo,
                    lblVersion,
                    lblServer,
                    lblApp,
                    lblRenbeRex,
                    lblIndirizzo,
                    lblEmailGenera,
                    lblTelGenera,
                    btnSitoWeb,
                    btnSupporto,
                    btnPrivacy,

                }
            };

            // Wrapping the stack in a ScrollView lets the content scroll when it is taller than
            // the screen.
            var content = new ScrollView { Content = layout };

            Content = content;

        }
        /// <summary>
        /// Device.OpenUri hands the URI to the platform and returns without waiting; the app leaves
        /// the foreground to the external handler.
        /// </summary>
        void BtnPrivacy_Clicked(object sender, EventArgs e)
        {

            Device.OpenUri(new Uri("http://www.vendor.example/it/privacy-e-cookies-policy"));
        }

        void LblTelGenera_Clicked(object sender, System.EventArgs e)
        {

            // The tel: scheme asks the platform to open the phone dialer with this number; the URI
            // is rebuilt on every click.
            Device.OpenUri(new Uri("tel:000/0000000 "));
        }
        void BtnEmailGenera_Clicked(object sender, System.EventArgs e)
        {
            // The mailto: scheme opens the device's mail composer with the recipient prefilled.
            Device.OpenUri(new Uri("mailto:info@vendor.example"));
        }

        void BtnSupporto_Clicked(object sender, System.EventArgs e)
        {
            // The query string carries an encoded return path, so the site can redirect to its
            // support area after login.
            Device.OpenUri(new Uri("http://www.product.example/assistenza/Account/Login?ReturnUrl=%2fassistenza"));
        }

        void Btnsito_Clicked(object sender, System.EventArgs e)
        {

            // Opens the site's home page in the system browser.
            Device.OpenUri(new Uri("http://www.vendor.example/it/"));

        }
    }
}
