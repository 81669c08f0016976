/*
 * Hosts another ContentPage's content inside a modal frame with a coloured header, a back button
 * and an optional dimmed backdrop, and reports closing through the OnClose event. A caller sets
 * ContentModalPage, and optionally the subtitle, and then calls Init. Init starts page tracking,
 * applies styling and moves the wrapped page's Content into popupContent. On first appearance a
 * half-second timer calls the wrapped page's OnLoad and ends the tracking started in Init. Every
 * close path ends with the base back-button handling followed by OnClose, and when Loading is true
 * the back button, back key and backdrop go through a waiting dialog first.
 */
using System;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Control;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.Pages
{
    public partial class ModalPage : ContentPage
    {
        public event PageEvent OnClose;
        /// <summary>
        /// Backed directly by the subtitle label, so it reads and writes lblSubTitle.Text; a
        /// non-empty value set before Init makes the label visible there.
        /// </summary>
        public string subTitlePage
        {
            set { lblSubTitle.Text = value; }
            get { return lblSubTitle.Text; }
        }

        public event RenbeRex.GaltaZa.Base.ChangeData changeData;
        public ContentPage ContentModalPage { set; get; }

        /// <summary>
        /// Set in Init and read by OnAppearing's timer, so Init must run before the page appears.
        /// </summary>
        public string idTrack;
        /// <summary>
        /// When true, the back button, back key and backdrop tap close through the waiting dialog
        /// in Close() instead of closing at once.
        /// </summary>
        public bool Loading { set; get; }
        /// <summary>
        /// Set on the first OnAppearing so the delayed load is scheduled only once, even if the
        /// page appears again.
        /// </summary>
        public bool Loaded { set; get; }

        public bool ShowHeader { set; get; }
        public bool Collapse { set; get; }

        /// <summary>
        /// With ShowHeader false, Init turns the page into a dimmed overlay, and Collapse then pins
        /// the frame to the top; the parameterless constructor gives a header and no collapse.
        /// </summary>
        public ModalPage(bool showHeader, bool collapse)
        {
            this.ShowHeader = showHeader;
            this.Collapse = collapse;
            InitializeComponent();
        }
        public ModalPage() : this(true, false)
        {
        }

        /// <summary>
        /// Requires ContentModalPage to be set, since its name, Title, Icon and Content are all
        /// read here. Each call adds another back-button tap handler and adds the wrapped Content
        /// again.
        /// </summary>
        public void Init()
        {


            // Tracciamento informazioni pagina
            idTrack = RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_System.TrackPage(this.ContentModalPage.ToString());

            lblPageTitle.TextColor = RenbeRex.GaltaZa.Control.AppStyle.Page_Title_Font_Color;
            // The colour scheme depends on whether a supervised user is set: with none, one
            // background and a white title, otherwise another background and a black title. Either
            // branch overrides the title colour set on the line above.
            if (RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSupervisionato == null)
            {
                pageContent.BackgroundColor = Color.FromHex("#da4336");
                headerPanel.BackgroundColor = Color.FromHex("#da4336");
                lblPageTitle.TextColor = Color.FromHex("#ffffff");

            }
            else
            {
                pageContent.BackgroundColor = Color.FromHex("#feb70e");
                headerPanel.BackgroundColor = Color.FromHex("#feb70e");
                lblPageTitle.TextColor = Color.FromHex("#000000");
            }

            this.headerPanel.IsVisible = this.ShowHeader;

            //Impostazioni pagina
            this.Title = this.ContentModalPage.Title;
            lblPageTitle.Text = this.Title;

            this.lblPageTitle.FontSize = RenbeRex.GaltaZa.Control.AppStyle.Page_Title_Font_Size;
            this.lblPageTitle.FontAttributes = RenbeRex.GaltaZa.Control.AppStyle.Page_Title_Font_Bold;
            this.Icon = this.ContentModalPage.Icon;
            this.Style = RenbeRex.GaltaZa.Control.AppStyle.PageStyle;
            lblSubTitle.Text = subTitlePage;
            this.lblSubTitle.IsVisible = !String.IsNullOrEmpty(subTitlePage);
            this.lblSubTitle.Style = RenbeRex.GaltaZa.Control.AppStyle.Page_Title_Style;

            // Indicatore d'attenzione
            ActivityIndicator aI = new ActivityIndicator { HorizontalOptions = LayoutOptions.CenterAndExpand, Color = Color.Black, IsVisible = true };

            this.popup.BackgroundColor = RenbeRex.GaltaZa.Control.AppStyle.PageBG_color;
            // The wrapped page's Content view is placed in this page's layout, while the wrapped
            // page itself supplies the title, the icon, the load step and the tracking name.
            this.popupContent.Children.Add(ContentModalPage.Content);
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;
            this.btnBack.GestureRecognizers.Add(tapGestureRecognizer);
            // Without a header the page becomes an overlay: a transparent page, a semi-transparent
            // black backdrop with padding, and taps on the backdrop or page content calling
            // Close(), which follows the Loading rule.
            if (!ShowHeader)
            {
                this.BackgroundColor = Color.Transparent;
                this.masterContent.BackgroundColor = Color.Transparent;
                this.masterContent.BackgroundColor = Color.FromHex("#80000000");
                this.pageBorder.Padding = 3;
                this.masterContent.Padding = new Thickness(20, 20, 20, 10);
                TapGestureRecognizer tapGestureRecognizerBack = new TapGestureRecognizer();
                tapGestureRecognizerBack.Tapped += (object s, EventArgs e) => { Close(); };
                this.masterContent.GestureRecognizers.Add(tapGestureRecognizerBack);
                this.Content.GestureRecognizers.Add(tapGestureRecognizerBack);
                if (Collapse)
                {
                    this.pageBorder.VerticalOptions = LayoutOptions.Start;
                }
            }
        }
        protected override void OnAppearing()
        {
            try
            {
                if (!Loaded)
                {
                    Loaded = true;
                    bool isLoading = false;
                    // Loading is delayed half a second and runs once, because the callback returns
                    // false; isLoading is a further guard so OnLoad is entered at most once.
                    Device.StartTimer(TimeSpan.FromSeconds(.5), () =>
                    {
                        if (!isLoading)
                        {
                            isLoading = true;
                            // The wrapped page must implement IPage; a failed cast or an OnLoad
                            // error is logged under the page's name, and TrackPage_End is then
                            // skipped.
                            try
                            {
                                ((IPage)ContentModalPage).OnLoad();
                                RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_System.TrackPage_End(idTrack);
                            }
                            catch (Exception ex)
                            {
                                RenbeRex.GaltaZa.MasterDetail.App.InsertLog(this.ContentModalPage.ToString(), ex.ToString());
                            }
                        }
                        return false; //non admetere timer
                    });
                }
            }
            catch (Exception ex)
            {
                RenbeRex.GaltaZa.MasterDetail.App.InsertLog(this.ContentModalPage.ToString(), ex.ToString());
            }
            base.OnAppearing();
        }
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            if (Loading)
            {
                this.Close();
            }
            else
            {
                this.CloseNoLoading();
            }
        }

        /// <summary>
        /// Unlike the other close paths, this one reports saved as true and closes without a
        /// waiting dialog.
        /// </summary>
        private void OnCloseClicked(object sender, EventArgs args)
        {
            base.OnBackButtonPressed();
            if (OnClose != null)
            {
                OnClose(null, true, null);
            }
        }

        /// <summary>
        /// Returning true suppresses the default back handling; the close is queued on the main
        /// thread and follows the same Loading rule as the back button.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (Loading)
                {
                    this.Close();
                }
                else
                {
                    this.CloseNoLoading();
                }
            });
            return true;
        }

        public void CloseNoLoading()
        {
            this.Close(null, false);
        }

        /// <summary>
        /// Shows a waiting dialog and then calls Closing when Loading is true; otherwise closes at
        /// once, as the back key and the backdrop do.
        /// </summary>
        public void Close()
        {
            if (Loading)
            {
                RenbeRex.GaltaZa.MasterDetail.App.BL.SystemUtility.LoadingDialog(RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "AttendereChiusuraPopup", "Attendere"), new BL.Dependency.threadCallbackDelegate(Closing), null);
            }
            else
                this.CloseNoLoading();
        }
        /// <summary>
        /// Callback for the waiting dialog started by Close(): it closes with saved false and then
        /// ends the root page's loading state.
        /// </summary>
        public void Closing()
        {
            Close(null, false);
            RenbeRex.GaltaZa.MasterDetail.RootPage.EndLoading();
        }

        /// <summary>
        /// Always shows the waiting dialog, whatever Loading is, and only inside its callback
        /// leaves the page and raises OnClose with param and saved false.
        /// </summary>
        public void Close(object param)
        {
            RenbeRex.GaltaZa.MasterDetail.App.BL.SystemUtility.LoadingDialog(RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "AttendereChiusuraPopup", "Attendere"), new RenbeRex.GaltaZa.BL.Dependency.threadCallbackDelegate(() =>
            {
                base.OnBackButtonPressed();
                if (OnClose != null)
                {
                    OnClose(param, false, null);
                }
            }), null);
        }

        /// <summary>
        /// The page is left through the base back-button handling before OnClose is raised, so
        /// handlers run after the dismissal is requested; param and saved pass through unchanged
        /// and the third argument is always null.
        /// </summary>
        public void Close(object param, bool saved)
        {

            base.OnBackButtonPressed();
            if (OnClose != null)
            {
                OnClose(param, saved, null);
            }
        }
    }
}
