/*
 * Collects a company code, username and password, fills them in beforehand, and signs the user in
 * either offline against the locally stored user or online through the client's Login call.
 * GetDataLogin fills the fields from the stored user or from a server login record fetched by
 * device id. The server's Https flag decides whether MasterDetail.App.BL.Client is rebuilt with
 * true or false, and an Https of 0 on an https client rebuilds it and reruns the calling method. A
 * successful login fills the shared BL state (UtenteLoggato, Ditta, ParametriMobile,
 * DeviceParameters) before Application.Current.MainPage is replaced. The button runs Login under
 * RootPage.StartLoading, and Login calls RootPage.CloseLoadingPage after whichever branch it
 * finishes.
 */
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.Control;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services.Model;
using System;
using System.Linq;
using Xamarin.Forms;

using Xamarin.Forms.Xaml;
using System.Net;
using System.IO;
using System.Net.Http;
using UserLogin = RenbeRex.ElevApp.Model.UserLogin;
using EnStatoUtente = RenbeRex.GaltaZa.Data.DataModel.EnStatoUtente;

namespace RenbeRex.GaltaZa.Pages
{
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Server login record set by GetDataLogin only on a successful online reply; it stays null
        /// when offline or when the call fails, which the constructor checks.
        /// </summary>
        UserLogin login;
        bool Loaded = false;
        RenbeRex.ElevApp.Services.Model.Results loginResult;
        internal ModalPage pageModalBase;


        public LoginPage()
        {
            InitializeComponent();

            // LoadLabels runs before the Get_LabelText calls; each label is looked up by the
            // control's name, with the Italian text passed as the last argument.
            MasterDetail.App.BL.LoadLabels(this);
            MasterDetail.App.BL.Get_LabelText(this, lblDitta, nameof(lblDitta), "Ditta");

            MasterDetail.App.BL.Get_LabelText(this, lblUser, nameof(lblUser), "Utente");
            MasterDetail.App.BL.Get_LabelText(this, lblPassword, nameof(lblPassword), "Password");
            MasterDetail.App.BL.Get_LabelText(this, lblSalvaPassword, nameof(lblSalvaPassword), "Salva Password");
            MasterDetail.App.BL.Get_LabelText(this, lblVisualizzaPassword, nameof(lblVisualizzaPassword), "Visualizza Password");
            MasterDetail.App.BL.Get_LabelText(this, btnLogin, nameof(btnLogin), "Connetti");


            // The looked-up text carries a {VERSION} token that is swapped for BL.VersionApp; for
            // example "Versione:{VERSION}" with VersionApp "2.1" shows "Versione:2.1".
            lblVersion.Text = MasterDetail.App.BL.Get_LabelText(this, nameof(lblVersion), "Versione:{VERSION}").Replace("{VERSION}", MasterDetail.App.BL.VersionApp);

            txtDitta.Style = AppStyle.TextLoginStyle;
            txtPassword.Style = AppStyle.TextLoginStyle;
            txtUser.Style = AppStyle.TextLoginStyle;



            LogoImage.Source = ImageSource.FromFile("logo.png");

            // GetDataLogin must run before the null check, because login is only assigned on a
            // successful online reply; otherwise an https client is installed here.
            GetDataLogin();
            if (this.login == null)
            {
                App.BL.Client = new BL.Client.Client(true);
            }



            btnLogin.Clicked -= new SingleClickListener(new Action<object, EventArgs>(OnLoginClicked), btnLogin).OnClick;
            // The handler is wrapped in a SingleClickListener bound to btnLogin before it is
            // attached to Clicked.
            btnLogin.Clicked += new SingleClickListener(new Action<object, EventArgs>(OnLoginClicked), btnLogin).OnClick;
        }

        private void chkSalvaPassword_Toggled(object sender, EventArgs args)
        {
        }
        private void chkVisualizzaPassword_Toggled(object sender, EventArgs args)
        {
            // The switch's value is not read; masking is inverted on each toggle, so switch and
            // field stay in step only while they start in matching states.
            txtPassword.IsPassword = !txtPassword.IsPassword;
        }

        public void GetDataLogin()
        {

            // Online, the server record decides the client protocol and prefill; offline, only the
            // locally stored user is used.
            if (MasterDetail.App.VerificaConnessioneAttiva())
            {

                ElevApp.Services.Model.Results results = MasterDetail.App.BL.Client.client_Users.GetDataLogin(MasterDetail.App.BL.DeviceId);
                if (results != null && results.ResultCode == ElevApp.Services.Model.EnResultsType.Success)
                {
                    this.login = (UserLogin)results.DataResult;
                    // An Https of 0 on an https client replaces it with a plain one and reruns the
                    // whole method over it; the return stops the outer call from filling the
                    // fields a second time.
                    if (login.Https == 0 && MasterDetail.App.BL.Client.client_Users.isHttps)
                    {
                        MasterDetail.App.BL.Client = new BL.Client.Client(false);
                        this.GetDataLogin();
                        return;
                    }
                    // An Https of 1 on a plain client swaps in an https client, but the current
                    // reply is still used without a rerun.
                    if (login.Https == 1 && !MasterDetail.App.BL.Client.client_Users.isHttps)
                    {
                        MasterDetail.App.BL.Client = new BL.Client.Client(true);
                    }

                    // A locally stored user wins over the server values for the text fields, while
                    // the save-password switch comes from the server record in both branches.
                    Data.DataModel.UserLogin userdb = MasterDetail.App.BL.DataContext.User.GetUser();
                    if (userdb != null)
                    {
                        txtDitta.Text = userdb.Ditta;
                        txtPassword.Text = userdb.Password;
                        txtUser.Text = userdb.Username;
                        chkSalvaPassword.IsToggled = login.SavePassword;
                    }
                    else
                    {
                        txtDitta.Text = login.CompanyCode;
                        txtPassword.Text = login.Password;
                        txtUser.Text = login.Username;
                        chkSalvaPassword.IsToggled = login.SavePassword;
                    }
                    // Both the dictionary language and the notification registration take their
                    // values from the server record.
                    MasterDetail.App.BL.LoadDictionary(login.IdLanguage);


                    MasterDetail.App.BL.SystemUtility.RegisterNotification(login.NotificationId);
                }
            }
            else
            {
                // Offline, the client is set to https and only the stored user fills the fields;
                // SavePassword is read through .Value, so the stored record must carry a value.
                MasterDetail.App.BL.Client = new BL.Client.Client(true);
                Data.DataModel.UserLogin userdb = MasterDetail.App.BL.DataContext.User.GetUser();
                if (userdb != null)
                {
                    txtDitta.Text = userdb.Ditta;
                    txtUser.Text = userdb.Username;
                    txtPassword.Text = userdb.Password;
                    chkSalvaPassword.IsToggled = userdb.SavePassword.Value;
                }
            }
        }

        private void OnLoginClicked(object sender, EventArgs args)
        {
            // StartLoading receives the parameterless Login overload; Login(bool) closes the
            // loading page when it finishes.
            RootPage.StartLoading(Login);


        }

        public void Login()
        {
            Login(false);
        }

        public void Login(bool autologin)
        {
            // All three fields must be non-empty; otherwise only the "Inserire le credenziali"
            // message is shown.
            if (!string.IsNullOrEmpty(txtDitta.Text) && !string.IsNullOrEmpty(txtUser.Text) && !string.IsNullOrEmpty(txtPassword.Text))
            {



                Data.DataModel.UserLogin userdb = MasterDetail.App.BL.DataContext.User.GetUser();

                // The offline path needs both a stored user and no active connection; in every
                // other case the online branch below is tried.
                if (userdb != null && ! MasterDetail.App.VerificaConnessioneAttiva(false))
                {
                    // The password must match exactly, while username and company are compared
                    // lower-cased; stored "User1"/"ACME" accepts typed "user1"/"acme", but a
                    // stored password "Abc" rejects "abc".
                    if (userdb.Password == txtPassword.Text && userdb.Username.ToLower() == txtUser.Text.ToLower() && userdb.Ditta.ToLower() == txtDitta.Text.ToLower())
                    {
                        MasterDetail.App.BL.UtenteLoggato = userdb;
                        MasterDetail.App.BL.Ditta = MasterDetail.App.BL.Client.client_Users.Get_Ditta(MasterDetail.App.BL.DeviceId);
                        MasterDetail.App.BL.ParametriMobile = MasterDetail.App.BL.Client.client_Users.Get_ParametriMobile(MasterDetail.App.BL.DeviceId);
                        MasterDetail.App.BL.DeviceParameters = MasterDetail.App.BL.Client.client_Users.GetDeviceParameters(MasterDetail.App.BL.DeviceId);
                        Xamarin.Forms.Application.Current.MainPage = App.GetMainPage();
                    }
                    else
                    {
                        App.displayMessage(this, "Errore!", "Credenziali non riconosciute", "chiudi");
                    }
                }
                else { 

                    // The connection is checked again here; when there is no stored user and no
                    // connection, only the generic "Errore" message is shown.
                    if (MasterDetail.App.VerificaConnessioneAttiva())
                    {
                        Results results = MasterDetail.App.BL.Client.client_Users.Login(MasterDetail.App.BL.DeviceId,
                          txtDitta.Text, txtUser.Text, txtPassword.Text, chkSalvaPassword.IsToggled, MasterDetail.App.BL.InfoDevice,
                          MasterDetail.App.BL.VersionApp, MasterDetail.App.BL.CurrentLanguage);

                        if (results != null)
                        {
                            switch (results.ResultCode)
                            {
                                case EnResultsType.Success:

                                    UserLogin resLogin = (UserLogin)results.DataResult;

                                    // The same protocol switch as in GetDataLogin: the client is
                                    // rebuilt as plain and Login reruns; break skips the rest of
                                    // this case, so the outer call still reaches CloseLoadingPage
                                    // after the inner call has.
                                    if (resLogin.Https == 0 && MasterDetail.App.BL.Client.client_Users.isHttps)
                                    {
                                        MasterDetail.App.BL.Client = new BL.Client.Client(false);
                                        this.Login(autologin);
                                        break;
                                    }
                                    // The logged-in user is a data-model copy built from the
                                    // service reply with ReflectionCopy.Copy.
                                    MasterDetail.App.BL.UtenteLoggato = RenbeRex.GaltaZa.BL.Control.ReflectionCopy.Copy<UserLogin, Data.DataModel.UserLogin>(resLogin);

                                    // Each copied module is matched by Codice in the reply's list;
                                    // Tipo is Codice parsed as an integer (Codice "3" gives
                                    // (EnModulo)3), and Convert.ToInt32 throws FormatException on
                                    // a non-numeric code.
                                    if (MasterDetail.App.BL.UtenteLoggato.ModuliAbilitati != null)
                                    {
                                        foreach (var modulo in MasterDetail.App.BL.UtenteLoggato.ModuliAbilitati)
                                        {
                                            var m = ((UserLogin)results.DataResult).ModuliAbilitati.Where(M => M.Codice == modulo.Codice).FirstOrDefault();
                                            modulo.Tipo = (EnModulo)Convert.ToInt32(m.Codice);
                                            modulo.TipoAbilitazione = (EnTipoAbilitazione)m.TipoModulo_int;
                                            modulo.TipoValore = m.TipoValore;
                                        }

                                    }
                                    // The numeric user state from the reply is cast to the
                                    // data-model EnStatoUtente, which drives the branch at 219.
                                    MasterDetail.App.BL.UtenteLoggato.StatoUtente = (EnStatoUtente)((UserLogin)results.DataResult).StatoUtente;
                                    if (this.chkSalvaPassword.IsToggled)
                                    {
                                        Data.DataModel.UserLogin loginUtente = new Data.DataModel.UserLogin();
                                        loginUtente.Ditta = this.txtDitta.Text;
                                        loginUtente.Password = this.txtPassword.Text;
                                        loginUtente.UserId = MasterDetail.App.BL.UtenteLoggato.UserId;
                                        loginUtente.TokenDevice = MasterDetail.App.BL.UtenteLoggato.TokenDevice;
                                        loginUtente.Username = this.txtUser.Text;
                                        loginUtente.SavePassword = this.chkSalvaPassword.IsToggled;
                                        // Ditta is set from the typed text before the save, so the
                                        // stored record holds the company code that the offline
                                        // check at 152 compares against.
                                        MasterDetail.App.BL.UtenteLoggato.Ditta = this.txtDitta.Text;

                                        // The previous stored login is cleared before
                                        // UtenteLoggato is written.
                                        MasterDetail.App.BL.DataContext.ClearDbLogin();
                                        MasterDetail.App.BL.DataContext.User.SaveItem(MasterDetail.App.BL.UtenteLoggato);
                                    }




                                    // Only a Ready user gets the company, mobile and device
                                    // parameters, the dictionary reloaded in CurrentLanguage, the
                                    // main page and GPS; a Suspended user sees the same message as
                                    // bad offline credentials, and any other state shows the
                                    // server's UserState text.
                                    if (MasterDetail.App.BL.UtenteLoggato.StatoUtente == EnStatoUtente.Ready)
                                    {
                                        MasterDetail.App.BL.Ditta = MasterDetail.App.BL.Client.client_Users.Get_Ditta(MasterDetail.App.BL.DeviceId);
                                        MasterDetail.App.BL.ParametriMobile = MasterDetail.App.BL.Client.client_Users.Get_ParametriMobile(MasterDetail.App.BL.DeviceId);
                                        MasterDetail.App.BL.DeviceParameters = MasterDetail.App.BL.Client.client_Users.GetDeviceParameters(MasterDetail.App.BL.DeviceId);

                                        MasterDetail.App.BL.LoadDictionary(MasterDetail.App.BL.CurrentLanguage);
                                        Xamarin.Forms.Application.Current.MainPage = App.GetMainPage();

                                        // MainPage has already been replaced, so a GPS start
                                        // failure is only logged and does not undo the login.
                                        try
                                        {
                                            MasterDetail.App.BL.SystemUtility.StartServiceGps();
                                        }
                                        catch (Exception ex)
                                        {
                                            MasterDetail.App.InsertLog("Login.AggiornamentoDatiCache", "", ex);
                                        }

                                    }
                                    else if (MasterDetail.App.BL.UtenteLoggato.StatoUtente == EnStatoUtente.Suspended)
                                    {
                                        App.displayMessage(this, "Errore!", "Credenziali non riconosciute", "chiudi");
                                    }
                                    else
                                    {
                                        App.displayMessage(this, "Errore!", MasterDetail.App.BL.UtenteLoggato.UserState, "chiudi");
                                    }
                                    break;
                                // Error and SessioneScaduta both show the server's MessageResult;
                                // other result codes and a null reply show nothing.
                                case EnResultsType.Error:
                                    App.displayMessage(this, "Errore!", results.MessageResult, "chiudi", false);
                                    break;
                                case EnResultsType.SessioneScaduta:

                                    App.displayMessage(this, "Errore!", results.MessageResult, "chiudi", false);
                                    break;
                                default:

                                    break;
                            }
                        }


                    }
                    else
                    {
                        App.displayMessage(this, "Errore!", "Errore", "chiudi");
                    }
                }
            }
            else
            {
                App.displayMessage(this, "Errore!", "Inserire le credenziali", "chiudi");
            }


            // Reached after every branch above, so the loading page opened by OnLoginClicked is
            // closed even when login fails.
            RootPage.CloseLoadingPage();

        }


        /// <summary>
        /// Asynchronous-pattern callback: AsyncState carries the HttpWebRequest, EndGetResponse
        /// completes it, and the body is read to the end and discarded, with the response and
        /// reader disposed by the using blocks.
        /// </summary>
        static void ReadCallback(IAsyncResult asyncResult)
        {
            HttpWebRequest request = (HttpWebRequest)asyncResult.AsyncState;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(asyncResult))
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        reader.ReadToEnd();

                    }
                }
            }

            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a WebView whose Source is set to the Android asset URL for mainMenu.html.
        /// </summary>
        public void OpenMenu()
        {


            WebView webView = new WebView();

            webView.Source = "file:///android_asset/mainMenu.html";
        }

    }
}
