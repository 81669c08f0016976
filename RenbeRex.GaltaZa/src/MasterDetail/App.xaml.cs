/*
 * Keeps app-wide static state: the Business instance created in the constructor, screen size,
 * caches for icon and document page images, and events that other code subscribes to for NFC,
 * signature and photo work. The static helpers for alerts, confirmations, logging and connectivity
 * checks read BL and Application.Current.MainPage, so a main page must be set before alerts can
 * show. The NFC, signature and photo calls raise their event only when something is subscribed,
 * and otherwise do nothing. The constructor builds BL first, then sets the splash page only when
 * asked to.
 */
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace RenbeRex.GaltaZa.MasterDetail
{
    public class App : Application
    {
        public static Page Page_Confirm_NFC;

        public static Application app { get; set; }

        public static Page GetMainPage()
        {
            return new RootPage(null);
        }

        #region Proprietà

        public static String AppName
        {
            get
            {
                return "GaltaZa";
            }
        }

        public static int ScreenHeight { get; set; }

        public static int ScreenWidth { get; set; }

        #endregion

        #region Pages
        public static Page GetLoginPage()
        {
            return new LoginPage();
        }

        #endregion

        /// <summary>
        /// BL is built outside the try, so an exception from Business escapes to the caller, while
        /// errors from setting the splash page are swallowed. The static app field and MainPage are
        /// set only when setStartPage is true.
        /// </summary>
        public App(string CurrentLanguageString, string versionApp, bool setStartPage)
        {
            {
                BL = new Business(CurrentLanguageString, versionApp);
                try
                {
                    if (setStartPage)
                    {
                        app = this;

                        this.MainPage = new Page_Splash();
                    }
                }
                catch (Exception ex) { }
            }
        }

        public static Dictionary<string, FileImageSource> FileImagesSource { get; set; }

        /// <summary>
        /// Caches one FileImageSource per file name, so asking twice for the same icon returns the
        /// same instance. A null name gets a new instance that is not cached. The dictionary is
        /// created on first use.
        /// </summary>
        internal static FileImageSource FileImageSource(string iconImage)
        {
            if (iconImage == null) return new FileImageSource();

            if (FileImagesSource == null) FileImagesSource = new Dictionary<string, FileImageSource>();

            if (!FileImagesSource.ContainsKey(iconImage))
            {
                FileImagesSource.Add(iconImage, new FileImageSource()
                {
                    File = iconImage,
                });
            }
            return FileImagesSource[iconImage];
        }


        public static Dictionary<string, byte[]> FileViewDocumentImagesSource { get; set; }

        /// <summary>
        /// A null id returns null and caches nothing.
        /// </summary>
        public static byte[] FileViewDocumentImageSource(string id, int pageIndex, byte[] image)
        {

            if (id == null) return null;

            if (FileViewDocumentImagesSource == null) FileViewDocumentImagesSource = new Dictionary<string, byte[]>();

            // The key joins id and page index, so id "doc" with page 2 gives "doc_2".
            id = id + "_" + pageIndex;

            // The first image stored under a key is kept, and later calls with that key return the
            // cached bytes and ignore the image they pass.
            if (!FileViewDocumentImagesSource.ContainsKey(id))
            {
                FileViewDocumentImagesSource.Add(id, image);
            }
            return FileViewDocumentImagesSource[id];
        }

        /// <summary>
        /// Any failure while logging, such as BL not yet being set, is swallowed, so logging never
        /// throws to the caller.
        /// </summary>
        public static void InsertLog(string Source, string Message, Exception Ex = null)
        {
            try
            {
                BL.Client.client_System.InsertLog(Source, Message, Ex);
            }
            catch
            {
            }
        }

        public static Business BL { get; set; }

        /// <summary>
        /// True when more than one modal page is open, or when exactly one is and it is a
        /// notification splash, login or root page. False otherwise, including when the modal stack
        /// is empty.
        /// </summary>
        public bool DoBack
        {
            get
            {
                if (this.MainPage.Navigation.ModalStack.Count > 1)
                {
                    return true;
                }
                else
                {
                    if (this.MainPage.Navigation.ModalStack.Count == 1 && this.MainPage.Navigation.ModalStack[0] is Page_NotificationSplash)
                    {
                        return true;
                    }
                    if (this.MainPage.Navigation.ModalStack.Count == 1 && this.MainPage.Navigation.ModalStack[0] is LoginPage)
                    {
                        return true;
                    }
                    else
                    {
                        if (this.MainPage.Navigation.ModalStack.Count == 1 && this.MainPage.Navigation.ModalStack[0] is RootPage)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
        }

        internal static bool VerificaConnessioneAttiva()
        {
            return VerificaConnessioneAttiva(true);
        }

        /// <summary>
        /// Uses BL's SystemUtility when BL exists and otherwise makes a new one, so the check also
        /// works before the constructor has run.
        /// </summary>
        internal static bool VerificaConnessioneAttiva(bool ViewAlert)
        {
            // recupero le info di rete per capire se la macchina è connessa
            RenbeRex.GaltaZa.BL.Model.NetworkInfo NetInfo = null;
            Boolean CheckConnectionReturn = false;

            if (BL != null)
            {
                NetInfo = BL.SystemUtility.GetConnectivityInfo();
            }
            else
            {
                var Utility = new RenbeRex.GaltaZa.BL.Dependency.SystemUtility();
                NetInfo = Utility.GetConnectivityInfo();
            }

            // Missing network info counts as disconnected.
            if (NetInfo != null)
            {
                CheckConnectionReturn = NetInfo.IsConnected;
            }

            // The alert shows only when the device is offline and ViewAlert is true, and the
            // result is returned either way.
            if (!CheckConnectionReturn && ViewAlert)
            {
                // messagebox "Errore!"
                displayMessage(null, "Errore!", "verificare la connessione internet", "chiudi");
            }
            return CheckConnectionReturn;
        }

        internal static string GetTitle(string Title)
        {
            return App.AppName + " " + Title;
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }

        #region Global
        public static event NfcWriteDelegate NfcWriter;
        #endregion

        #region Global
        public static event NfcReadDelegate NfcReader;
        #endregion


        /// <summary>
        /// With no subscriber to NfcWriter the call does nothing. The same holds for the reader,
        /// signature and photo calls below.
        /// </summary>
        public static void Call_NfcWriter(Page_NFC_Scrittura page, string CODE)
        {
            if (App.NfcWriter != null)
                App.NfcWriter(page, CODE);


        }

        public static void Call_NfcReader(Page_NFC_Conferma page)
        {
            if (App.NfcReader != null)
                App.NfcReader(page);
        }

        public static event SignatureDelegate _importSignature;
        public static void ImportSignature(callbackDelegate callback, RenbeRex.GaltaZa.BL.Model.Firma firma)
        {
            if (App._importSignature != null)
                App._importSignature(callback, firma);
        }

        public static event PhotoDelegate _importPhoto;
        public static void ImportPhoto(callbackDelegate callback, RenbeRex.ZenteniaMobile.Model.DocumentoAllegato foto)
        {
            if (App._importPhoto != null)
                App._importPhoto(callback, foto);
        }

        public static void displayMessage(Page page, string title, string body, string button)
        {
            displayMessage(page, title, body, button, true);
        }

        public static void displayMessage(Page page, string title, string body, string button, bool speak)
        {

            // The body is read aloud only when BL exists, the device's TTS parameter is above zero
            // and the body is longer than 200 characters.
            if (BL != null && Convert.ToDouble(BL.Client.client_Users.Get_DeviceParameter(RenbeRex.ElevApp.Model.EnDeviceParameter.Local_TTS_Active, RenbeRex.ElevApp.Model.EnDeviceParameterFuncion.userParamValue)) > 0 && body.Length > 200)
            {
                var TTS_Action = Plugin.TextToSpeech.CrossTextToSpeech.Current;
                TTS_Action.Speak(body);
            }

            // The page argument is replaced here, so the alert always appears on the current main
            // page, whatever page was passed in.
            page = Application.Current.MainPage;
            // The returned task is not awaited, so this method returns before the user closes the
            // alert.
            page.DisplayAlert(title, body, button);
        }

        public static void displayAlert(string title, string message, string cancel)
        {
            Application.Current.MainPage.DisplayAlert(title, message, cancel);
        }

        public static async System.Threading.Tasks.Task<bool> displayConfirm(string title, string message, string cancel)
        {
            // Passes an empty accept label and returns whatever the four-argument overload
            // returns.
            return await displayConfirm(title, message, "", cancel);
        }

        public static async System.Threading.Tasks.Task<bool> displayConfirm(string title, string message, string accept, string cancel)
        {
            // DisplayAlert gives true when the accept button is chosen and false when cancel is
            // chosen.
            bool messagebox = await Application.Current.MainPage.DisplayAlert(title, message, accept, cancel);

            if (messagebox)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
