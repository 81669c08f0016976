/*
 * Shows a full-page loading indicator whose label and spinner use the app's loading colour and a
 * label text looked up through App.BL. The constructor starts the spinner. Stop closes a loading
 * page shown modally, and Back triggers the page's back-button handling.
 */
using System.Linq;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.Global.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Application = Xamarin.Forms.Application;

namespace RenbeRex.GaltaZa.Pages
{
    public partial class LoadingPage : ContentPage
    {

        public LoadingPage()
        {
            InitializeComponent();
            lblLoading.TextColor = AppStyle.loadingColor_page;
            // Falls back to the given Italian text when App.BL has no entry for this page and
            // label.
            lblLoading.Text = App.BL.Get_LabelText(this, "lblLoading", "Caricamento in corso...");
            indicator.Color = AppStyle.loadingColor_page;
            Start();
        }

        public void Start()
        {
            IsVisible = true;
            indicator.IsRunning = true;
            indicator.IsVisible = true;
        }
        public void Stop()
        {

            // This matches any LoadingPage on the modal stack, not only this instance. In that
            // case closing is left to RootPage.CloseLoadingPage.
            if (Application.Current.MainPage.Navigation.ModalStack.Where(M => M is LoadingPage).FirstOrDefault() != null)
            {
                try
                {
                    RootPage.CloseLoadingPage();
                }
                catch { }
            }
            else
            {
                try
                {
                    // Pops whatever page is on top of the modal stack. The call is not awaited.
                    Application.Current.MainPage.Navigation.PopModalAsync();
                }
                catch { }
            }
        }

        public void Back()
        {
            try
            {
                // Runs the page's back-button handling directly, and its result is discarded.
                OnBackButtonPressed();
            }
            catch { }
        }
    }

}
