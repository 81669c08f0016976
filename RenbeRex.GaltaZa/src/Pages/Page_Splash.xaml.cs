using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeRex.GaltaZa.BL.Pages;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Control;

namespace RenbeRex.GaltaZa.Pages
{
	public partial class Page_Splash : ContentPage
	{
		#region Declaration
		private TimeSpan elapsedTime;
		private LoginPage pageLogin;
		private Page_VersionUpdate pageVersionUpdate;
		private Page_Autorizzazioni pagePage_Autorizzazioni;

        #endregion

        #region Methods

        /// <summary>
        /// constructor
        /// </summary>
        public Page_Splash()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Handle dell'evento
        /// </summary>
		protected override void OnAppearing()
        {
			// get the user and set the language
			try
			{
				// The stored user's language is applied before the title lookup below, so the
				// splash text uses that language. If reading the user fails, the current language
				// is kept.
				var user = App.BL.DataContext.User.GetUser();

				if (user != null)
				{
					App.BL.CurrentLanguage = user.IdLanguage;
				}
			}
			catch
			{
				
			}

			lblTitle.Text = App.BL.Get_LabelText(this, "Title", "Caricamento in corso");

			base.OnAppearing();

            if (Navigation.NavigationStack.Count > 0)
                Navigation.RemovePage(Navigation.NavigationStack[0]);

            loading.Color = AppStyle.loadingColor_page;
            lblTitle.TextColor = AppStyle.loadingColor_page;

            // isLoading keeps Close from running twice at once; a failed Close clears it so the
            // next tick tries again.
            var isLoading = false;
            // The one-second delay lets the splash render before the permission and version checks
            // run. The callback returns false once Close completes, so the timer stops. An exception
            // in Close clears isLoading and returns true, so the checks are tried again a second later.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (!isLoading)
                {
                    isLoading = true;
                    try
                    {
                        return Close();
                    }
                    catch
                    {
                        isLoading = false;
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// Chiude la pagina
        /// </summary>
        /// <returns></returns>
        private bool Close()
        {
            // Permissions are checked first. While they are not granted, the version check and
            // login are skipped.
            if (!App.BL.SystemUtility.GetAutorizzazioniEnabled())
            {
                pagePage_Autorizzazioni = new Page_Autorizzazioni();
                MasterDetail.App.app.MainPage = pagePage_Autorizzazioni;
            }
            else
            {
                // Verifica versione
                {
                    var ret = App.BL.Client.client_System.VerifyUpdateVersion();
                    // A nonzero result means an update is required, and that value is passed to
                    // the update page.
                    if (ret != 0)
                    {
                        if (pageVersionUpdate == null)
                        {
                            pageVersionUpdate = new Page_VersionUpdate(ret);
                        }

                        MasterDetail.App.app.MainPage = pageVersionUpdate;
                    }
                    else
                    {
                        if (pageLogin == null)
                        {
                            pageLogin = new LoginPage();
                        }

                        MasterDetail.App.app.MainPage = pageLogin;
                    }
                }
            }

            // Returning false stops the Device.StartTimer loop.
            return false;
        }

        #endregion
	}
}
