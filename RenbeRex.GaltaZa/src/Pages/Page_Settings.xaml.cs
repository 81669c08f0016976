/*
 * Builds and runs a settings form for the app: a language picker, switches for the voice,
 * offline-cache and "disconnected for calls" device parameters, and links to empty the cache or
 * change the password. OnInit fills the scroll area with a loading indicator, which OnLoad later
 * replaces with the finished form. OnLoad reads the current values through App.BL, and the event
 * handlers write changes back as device parameters stored as "1" or "-1". Changing the offline
 * setting also clears the cached data. Picking a language saves it remotely and locally, reloads
 * the dictionary and rebuilds the root page, so every label is fetched again in the new language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using ImageButton = RenbeRex.GaltaZa.BL.Control.ImageButton;
using Xamarin.Forms.Xaml;
using RenbeRex.GaltaZa.Base;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.BL.Pages;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.ElevApp.Model;

namespace RenbeRex.GaltaZa.Pages
{
	public partial class Page_Settings : ContentPage, IPageModal, IPage
    {
        #region Declaration

        private bool isNew = false;

        /// <summary>
        /// Language picker, created again on each OnLoad; its list comes from DdlLingue_binding and
        /// its choice is handled by DdlLingue_selectedItem.
        /// </summary>
        private TextBoxSearch ddlLingue;

        /// <summary>
        /// Image-button checkbox for the voice parameter, created in OnLoad and toggled by
        /// ChkVoce_Tapped.
        /// </summary>
        private ImageButton chkVoce;

        /// <summary>
        /// Image-button checkbox for the offline/cache parameter, created in OnLoad and toggled by
        /// ChkCache_Tapped.
        /// </summary>
        private ImageButton chkCache;

        private ImageButton chkDisconnessoChiamate;

        private RenbeRex.GaltaZa.Control.LabelValue_Detail_link lnkChangePassword;

        private RenbeRex.GaltaZa.Control.LabelValue_Detail_link lnkSvuotaCache;
        #endregion

        #region Methods

        /// <summary>
        /// constructor
        /// </summary>
        public Page_Settings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// riferimento alla pagina modale attiva
        /// </summary>
		public ModalPage pageModalBase { get; set; }

        /// <summary>
        /// Inizializzazione delle proprietà di stile
        /// </summary>
        public void OnInit()
        {
            Style = AppStyle.PageStyle;
            Title = App.BL.Get_LabelText(this, "Title", "Settings");
            Content.BackgroundColor = AppStyle.PageBG_color;

            // The padded stack holds only the loading indicator from RootPage.InitLoading until
            // OnLoad swaps in the real content.
            scrollContent.BackgroundColor = AppStyle.PageBG_color;
			scrollContent.Content = new StackLayout
			{
				Padding = new Thickness(5, 0, 5, 0),
				Children =
				{
					MasterDetail.RootPage.InitLoading()
				}
			};
		}

		/// <summary>
		/// Handle dell'evento
		/// </summary>
		public void OnLoad()
        {
            OnLoad(true);
        }

        /// <summary>
        /// Handle dell'evento
        /// </summary>
		public void OnLoad(bool reload)
        {
            // Each call builds every control from scratch, so the language and all device
            // parameters are read again from App.BL.
            var title = App.BL.Get_LabelText(this, "ddlLingue", "Lingue");
            this.ddlLingue = new TextBoxSearch(true, title, "", "SearchPage_lingue", "Lingue", false);
            ddlLingue.binding += DdlLingue_binding;
            ddlLingue.selectedItem += DdlLingue_selectedItem;

            // Matches the current language id against the system language list; if nothing
            // matches, FirstOrDefault returns null and the picker text stays empty.
            var itemLingua = App.BL.Client.client_System.Get_ListLanguage().Where(M => M.Id.Equals(App.BL.CurrentLanguage)).FirstOrDefault();
            if (itemLingua != null)
            {
                ddlLingue.Text = itemLingua.Descrizione;
            }

			var chiVoce = new ImageButtonItem();
            chiVoce.IconImageOff = "ico_checkbutton_off.png";
			chiVoce.IconImage = "ico_checkbutton_on.png";
            chiVoce.Text = App.BL.Get_LabelText(this, "chkVoce", "Voce:");
			
			// Device parameters are converted to double and any value above zero counts as on: the
			// stored "1" gives 1.0 and checks the box, while "-1" or "0" leaves it unchecked.
			var valVoce = Convert.ToDouble(App.BL.Client.client_Users.Get_DeviceParameter(
				EnDeviceParameter.Dispositivo_VOCE_1ON_0OFF, EnDeviceParameterFuncion.Attivazione));

			chkVoce = new ImageButton(chiVoce, true);
            chkVoce.Checked = (valVoce > 0);
            chkVoce.Tapped += ChkVoce_Tapped;

            var chiCache = new ImageButtonItem();
			chiCache.IconImageOff = "ico_checkbutton_off.png";
            chiCache.IconImage = "ico_checkbutton_on.png";
            chiCache.Text = App.BL.Get_LabelText(this, "chkCache", "Usa cache:");

			var valCache = Convert.ToDouble(App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.Dispositivo_OFFLINE, EnDeviceParameterFuncion.Attivazione));
			
			chkCache = new ImageButton(chiCache, true);
			chkCache.Checked = (valCache > 0);
            chkCache.Tapped += ChkCache_Tapped;
		
            lnkChangePassword = new LabelValue_Detail_link(App.BL.Get_LabelText(this, "lnkChangePassword", "Cambia password"), "", "lnkChangePassword",  this, null);
            lnkChangePassword.onClick += LnkChangePassword_onClick;
			
			lnkSvuotaCache = new LabelValue_Detail_link(App.BL.Get_LabelText(this, "lnkSvuotaCache", "Svuota cache"), "", "lnkSvuotaCache", this, null);
            lnkSvuotaCache.onClick += LnkSvuotaCache_onClick;

			// The switch takes its initial state from the same greater-than-zero test on the
			// offline parameter.
			var valCacheSwitch = Convert.ToDouble(App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.Dispositivo_OFFLINE, EnDeviceParameterFuncion.Attivazione)) > 0;

			var chkCacheSwitch = new Switch_Info(this, App.BL.Get_LabelText(this, "chkCache", "Usa cache:"), App.BL.Get_LabelText(this, "chkCache_info", ""),valCacheSwitch);
			chkCacheSwitch.OpenInfo += Prova_OpenInfo;
            chkCacheSwitch.changedvalue += SwitchCache_changedvalue;


			var valVoceSwitch = Convert.ToDouble(App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.Dispositivo_VOCE_1ON_0OFF, EnDeviceParameterFuncion.Attivazione)) > 0;
			var item2 = new Switch_Info(this, App.BL.Get_LabelText(this, "chkVoce", "Voce:"), App.BL.Get_LabelText(this, "chkVoce_info", ""),valVoceSwitch);
			item2.OpenInfo += SwitchVoce_OpenInfo;
            item2.changedvalue += SwitchVoce_changedvalue;

			var valDisconnessoSwitch = Convert.ToDouble(App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.IMPIANTO_DISCONNESSO_PER_CHIAMATE, EnDeviceParameterFuncion.Attivazione)) > 0;

			var chkDisconnessoChiamateSwitch = new Switch_Info(this, App.BL.Get_LabelText(this, "SwitchDisconnessoChiamate", "Disconnesso Chiamate:"), App.BL.Get_LabelText(this, "SwitchDisconnessoChiamate_info", ""),valDisconnessoSwitch);

			chkDisconnessoChiamateSwitch.OpenInfo += SwitchDisconnessoChiamate_OpenInfo;
			chkDisconnessoChiamateSwitch.changedvalue += SwitchDisconnessoChiamate_changedvalue;

			// These switches are always built and wired, but they stay hidden unless App.BL
			// reports that the matching module is enabled.
			chkDisconnessoChiamateSwitch.IsVisible = App.BL.GetModule_Enable(Data.DataModel.EnModulo.MOBILE_PUNTOMONITORAGGIO_DISCONNESSO_PER_CHIAMATE);
			chkCacheSwitch.IsVisible = App.BL.GetModule_Enable(Data.DataModel.EnModulo.OFFLINE);

			// Display order is language, voice, cache, disconnected-for-calls, empty-cache link,
			// then change-password link.
			var mainLayout = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Children =
                {
                    ddlLingue,
					item2,
					chkCacheSwitch,
					chkDisconnessoChiamateSwitch,
					lnkSvuotaCache,
					lnkChangePassword
                }
			};
			var stack = mainLayout;
			stack.Children.Add(chkCacheSwitch);
			stack.Children.Add(item2);

			// Replaces the loading placeholder set in OnInit with the finished form.
			scrollContent.Content = new StackLayout
			{
				BackgroundColor = AppStyle.PageBG_color,
				Padding = new Thickness(5, 0, 5, 0),
				Children =
                {
					stack
                }
			};
		}

		private void SwitchDisconnessoChiamate_changedvalue(bool ResultSwitch, string ControlID)
		{
			// On is stored as "1" and off as "-1", so OnLoad's greater-than-zero test reads the
			// value back correctly.
			var newValStr = ResultSwitch ? "1" : "-1";
			App.BL.Set_DeviceParameter(EnDeviceParameter.IMPIANTO_DISCONNESSO_PER_CHIAMATE, newValStr, EnDeviceParameterFuncion.Attivazione);
		}
		private void SwitchDisconnessoChiamate_OpenInfo()
		{

		}

		private void ChkDisconnessoChiamate_Tapped(object sender, ImageButtonEventArgs e)
		{
			// The checked state is flipped first, so the value written below reflects the new
			// state.
			chkDisconnessoChiamate.Checked = !chkDisconnessoChiamate.Checked;

			var newValStr = chkDisconnessoChiamate.Checked ? "1" : "-1";
			App.BL.Set_DeviceParameter(
				EnDeviceParameter.IMPIANTO_DISCONNESSO_PER_CHIAMATE,
				newValStr,
				EnDeviceParameterFuncion.Attivazione);

			// Cached data is cleared after this parameter changes.
			App.BL.SvuotaDatiCache();
		}

		private void SwitchVoce_changedvalue(bool ResultSwitch, string IdControl)
		{
			// Writes "1" or "-1" for the voice parameter, matching how OnLoad reads it.
			var newValStr = ResultSwitch ? "1" : "-1";
			App.BL.Set_DeviceParameter(
				EnDeviceParameter.Dispositivo_VOCE_1ON_0OFF,
				newValStr,
				EnDeviceParameterFuncion.Attivazione);
		}
		private void SwitchVoce_OpenInfo()
		{

		}

		private void SwitchCache_changedvalue(bool ResultSwitch, string IdControl)
		{
			// Writes "1" or "-1" for the offline parameter.
			var newValStr = ResultSwitch ? "1" : "-1";
			App.BL.Set_DeviceParameter(
				EnDeviceParameter.Dispositivo_OFFLINE,
				newValStr,
				EnDeviceParameterFuncion.Attivazione);
			// Cached data is cleared whichever way the offline switch moves.
			App.BL.SvuotaDatiCache();
		}

		private void Prova_OpenInfo()
		{

		}
		/// <summary>
		/// Empties the cached data without changing the offline parameter.
		/// </summary>
		private void LnkSvuotaCache_onClick(object source)
        {
            // Svuoto i dati cache
            App.BL.SvuotaDatiCache();
        }

        private void ChkCache_Tapped(object sender, ImageButtonEventArgs e)
        {
            chkCache.Checked = !chkCache.Checked;

			var newValStr = chkCache.Checked ? "1" : "-1";
			App.BL.Set_DeviceParameter(
				EnDeviceParameter.Dispositivo_OFFLINE,
				newValStr,
				EnDeviceParameterFuncion.Attivazione);

            // Svuoto i dati cache
            App.BL.SvuotaDatiCache();
        }

        private void LnkChangePassword_onClick(object source)
        {
			// Opens the password change page as a popup over the root page.
			MasterDetail.RootPage.NavigateToPopup(new Page_PasswordChange());
        }

        private void ChkVoce_Tapped(object sender, ImageButtonEventArgs e)
        {
            chkVoce.Checked = !chkVoce.Checked;

			var newValStr = chkVoce.Checked ? "1" : "-1";
			App.BL.Set_DeviceParameter(
				EnDeviceParameter.Dispositivo_VOCE_1ON_0OFF,
				newValStr,
				EnDeviceParameterFuncion.Attivazione);
        }

        /// <summary>
        /// item.Value holds the language Id as a string, set by DdlLingue_binding; Convert.ToInt32
        /// turns it back into the numeric id.
        /// </summary>
        private void DdlLingue_selectedItem(PageSearch_ListItem item, object source)
        {
            ddlLingue.Text = item.Text;

            // Salvo le lingue sul DB
            App.BL.Client.client_Users.Set_LanguageUser(App.BL.DeviceId, Convert.ToInt32(item.Value));

            // Imposto la lingua dell'utente e la imposto come attuale lingua
            App.BL.DataContext.User.Set_LanguageId(Convert.ToInt32(item.Value));
            // The language is saved for this device through the client, stored on the local user,
            // and made current, in that order. This happens before the dictionary reload, so
            // Get_LabelText then returns text in the new language.
            App.BL.CurrentLanguage = Convert.ToInt32(item.Value);

            // Ricarico il dizionario
            App.BL.LoadDictionary();

            // Il Main
            try
            {
                // A new RootPage wrapping a fresh settings page replaces the main page, so every
                // label is built again in the new language. Any exception during this rebuild is
                // swallowed, and the language already saved stays in place.
                Application.Current.MainPage = new RootPage(new Page_Settings());

                RootPage.NavigateTo(new Page_Settings());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns every language regardless of the typed text; each item's Value is the language
        /// Id as a string and its Text is the description shown in the picker.
        /// </summary>
        private List<PageSearch_ListItem> DdlLingue_binding(string text)
        {
            var records = App.BL.Client.client_System.Get_ListLanguage();

            var retVal = new List<PageSearch_ListItem>();

            foreach (var record in records)
            {
                retVal.Add(new PageSearch_ListItem
                {
                    Value = record.Id.ToString(),
                    Text = record.Descrizione,
                });
            }

            return retVal;
        }
		#endregion
	}
}
