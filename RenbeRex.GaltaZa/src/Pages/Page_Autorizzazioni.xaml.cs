/*
 * Asks the user to grant device permissions before the app continues, then hands over to a splash
 * page. Texts come from Get_LabelText with Italian defaults. Exactly one of the two buttons is
 * shown, chosen by GetAutorizzazioniEnabled: the manage button while permissions are off, the
 * continue button once they are on. Manage calls SetAutorizzazioni and swaps the buttons only if
 * permissions are then enabled, and continue calls NewBusiness and makes the splash page the main
 * page.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeRex.GaltaZa.Pages
{
    public partial class Page_Autorizzazioni : ContentPage
    {
        private TimeSpan elapsedTime;
        private LoginPage pageLogin;
        private Page_Splash pageSplash;
        private RenbeRex.GaltaZa.BL.Control.SingleClickListener gestisciListener;
        private RenbeRex.GaltaZa.BL.Control.SingleClickListener continuaListener;

        public Page_Autorizzazioni()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // Listeners are created on the first appearance only; removing each handler before
            // adding it keeps a single subscription when the page appears again.
            if (this.gestisciListener == null)
                this.gestisciListener = new RenbeRex.GaltaZa.BL.Control.SingleClickListener((args, cc) => OnbtnGestisciClicked(args, cc), this.btnGestisci);
            if (this.continuaListener == null)
                this.continuaListener = new RenbeRex.GaltaZa.BL.Control.SingleClickListener((args, cc) => OnbtnContinuaClicked(args, cc), this.btnContinua);
            this.btnGestisci.Clicked -= this.gestisciListener.OnClick;
            this.btnGestisci.Clicked += this.gestisciListener.OnClick;
            this.btnContinua.Clicked -= this.continuaListener.OnClick;
            this.btnContinua.Clicked += this.continuaListener.OnClick;
            this.lblTitle.Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Title", "Richiesta autorizzazioni");
            this.lblMessage.Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Message", "Per continuare ad utilizzare l'app è necessario autorizzare l'accesso ai seguenti contenuti sul telefono:" +
                        "Acquisizione foto e video/Localizzazione GPS/Lettura contenuti SD/Ricevere notifiche push o sms");
            this.lblAlert.Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Alert", "Attenzione: l'app gestirà la ricezione di SMS o Notifiche push");
            this.btnGestisci.IsVisible = !RenbeRex.GaltaZa.MasterDetail.App.BL.SystemUtility.GetAutorizzazioniEnabled();
            this.btnContinua.IsVisible = RenbeRex.GaltaZa.MasterDetail.App.BL.SystemUtility.GetAutorizzazioniEnabled();
            base.OnAppearing();
        }

        private void OnbtnGestisciClicked(object sender, EventArgs args)
        {
            RenbeRex.GaltaZa.MasterDetail.App.BL.SystemUtility.SetAutorizzazioni();
            // If permissions are still disabled afterwards nothing changes, and the manage button
            // stays visible for another try.
            if (RenbeRex.GaltaZa.MasterDetail.App.BL.SystemUtility.GetAutorizzazioniEnabled())
            {
                this.btnContinua.IsVisible = true;
                this.btnGestisci.IsVisible = false;
            }
        }
        private void OnbtnContinuaClicked(object sender, EventArgs args)
        {
            this.Close();
        }
        /// <summary>
        /// The splash page is created once and reused across calls, and setting it as MainPage
        /// replaces this page on screen. The click handler ignores the false return value.
        /// </summary>
        private bool Close()
        {
            MasterDetail.App.BL.NewBusiness();
            if (this.pageSplash == null)
                this.pageSplash = new Page_Splash();
            MasterDetail.App.app.MainPage = this.pageSplash;
            return false;
        }
    }
}
