/*
 * Holds one app-wide session object for a Xamarin.Forms client: device identity, the logged-in
 * user, the UI language and its label dictionary, per-device parameters, and any NFC tag or
 * notification payload waiting to be handled. The constructor reads device info, then NewBusiness
 * builds the local database context, utility and service client, publishes the instance as App.BL
 * and loads the labels. The Capture_* methods store an incoming tag or payload and route the app
 * to the main page or an auto-login; the matching Execute_* methods read that stored value, clear
 * it, and open a detail page, a popup or an external browser. Most behaviour is gated by module
 * values read from the logged-in user's enabled modules, so those paths need UtenteLoggato to be
 * set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.GaltaZa.BL.Client;
using RenbeRex.GaltaZa.BL.Data;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Dependency;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using Xamarin.Forms;
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.Global.Model;
using DeviceParameter = RenbeRex.GaltaZa.Data.DataModel.DeviceParameter;
using DictionaryLabel = RenbeRex.GaltaZa.BL.DataModel.DictionaryLabel;
using Ditta = RenbeRex.GaltaZa.Data.DataModel.Ditta;
using MobileSettings = RenbeRex.GaltaZa.Data.DataModel.MobileSettings;
using UserLogin = RenbeRex.GaltaZa.Data.DataModel.UserLogin;
using Lista_Chiamate_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_Chiamate_Item;
using Lista_VisitaManutenzione_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_VisitaManutenzione_Item;
using Modulo = RenbeRex.GaltaZa.Data.DataModel.Modulo;

namespace RenbeRex.GaltaZa.MasterDetail
{
    public class Business
    {
        /// <summary>
        /// Device fields are read inside a try so a failing device-info plugin is only logged and
        /// construction still reaches NewBusiness.
        /// </summary>
        public Business(string currentLanguageString, string versionApp)
        {
			try
			{
				// With no device-info implementation DeviceId becomes an empty string while
				// version and InfoDevice stay null.
				DeviceId = Plugin.DeviceInfo.CrossDeviceInfo.Current != null ? Plugin.DeviceInfo.CrossDeviceInfo.Current.Id : "";
				version = Plugin.DeviceInfo.CrossDeviceInfo.Current != null ? Plugin.DeviceInfo.CrossDeviceInfo.Current.VersionNumber : null;
				VersionApp = versionApp;
				// InfoDevice is a pipe-separated list of KEY:value pairs, e.g. model X, platform
				// Android and version 10 give "MODEL:X|PLATFORM:Android|VERSION:10".
				InfoDevice = Plugin.DeviceInfo.CrossDeviceInfo.Current != null ? "MODEL:" +
									  Plugin.DeviceInfo.CrossDeviceInfo.Current.Model + "|" +
									  "PLATFORM:" +
									  Plugin.DeviceInfo.CrossDeviceInfo.Current.Platform + "|" +
									  "VERSION:" +
									  Plugin.DeviceInfo.CrossDeviceInfo.Current.Version : null;
			}
			catch (Exception ex)
			{
				App.InsertLog(this.ToString(), "appVersion;", ex);
			}

            // Must be assigned before NewBusiness, because GetDeviceLanguageId calls ToLower on
            // it; a null language string would throw there.
            CurrentLanguageString = currentLanguageString;
           
            NewBusiness();
        }

        /// <summary>
        /// Order matters: Client must exist before LoadDictionary, which fetches labels through
        /// Client.client_System. The first GetDeviceLanguageId runs before App.BL points at this
        /// instance, so its database read goes through whatever App.BL held (any exception is
        /// swallowed); the second runs against this instance. Calling NewBusiness again replaces
        /// the context and client but keeps DictionaryLabels, so LoadDictionary then only fetches
        /// when the current language has no labels yet.
        /// </summary>
        public void NewBusiness()
        {
            DataContext = new AWM_DataBase();
            SystemUtility = new SystemUtility();
            Client = new BL.Client.Client(true);
            GetDeviceLanguageId();
            App.BL = this;
            GetDeviceLanguageId();
            // Loads labels for the CurrentLanguage just set by GetDeviceLanguageId.
            LoadDictionary();
        }
        public SystemUtility SystemUtility { get; set; }
        public AWM_DataBase DataContext { get; set; }

        /// <summary>
        /// Contiene il Tag NFC direttamente letto dalla utility
        /// </summary>
        public TagNFC TagNFCLetto { get; set; }
        /// <summary>
        /// Pending notification payload; Execute_NotificationIntent copies it and resets it to an
        /// empty string so each payload is handled once.
        /// </summary>
        public string NotificationString { get; set; }
        /// <summary>
        /// Pending splash-notification payload, consumed and cleared the same way by
        /// Execute_NotificationSplashIntent.
        /// </summary>
        public string NotificationSplashString { get; set; }
        /// <summary>
        /// Key used to reload the device parameter list from the backend in Set_DeviceParameter.
        /// </summary>
        public string DeviceId { get; set; }
        public LocationGPS LastLocationGPS { get; set; }
        public Version version { get; set; }
        public string VersionApp { get; set; }
        public string InfoDevice { get; set; }
        /// <summary>
        /// Numeric language id used to filter DictionaryLabels: 1 for "italiano", 2 for "english"
        /// or any other language string.
        /// </summary>
        public int CurrentLanguage { get; set; }
        public string CurrentLanguageString { get; set; }
        /// <summary>
        /// Null until login; GetModule_Enable, UtenteSelezionato, LoadImpianto and
        /// AggiornamentoDatiCache dereference it without a null check, so they must only run after
        /// login.
        /// </summary>
        public UserLogin UtenteLoggato { get; set; }
        /// <summary>
        /// When set, UtenteSelezionato returns this resource's Id instead of the logged-in user's
        /// code.
        /// </summary>
        public Lista_Risorse_Supervisore UtenteSupervisionato { get; set; }
        public Lista_Risorse_Supervisore UltimoUtenteSupervisionato { get; set; }
        public Ditta Ditta { get; set; }
        /// <summary>
        /// May hold labels for several languages at once, since LoadDictionary appends; lookups
        /// filter by idLanguage.
        /// </summary>
        public List<DictionaryLabel> DictionaryLabels { get; set; }
        /// <summary>
        /// Does nothing until DeviceParameters has been loaded. The value is saved to the backend
        /// first, then the local copy is kept in step: an existing entry, matched by the enum names
        /// as strings, is updated in place; a new entry is picked up by reloading the whole list
        /// for this DeviceId.
        /// </summary>
        public void Set_DeviceParameter(EnDeviceParameter parameter, string value, EnDeviceParameterFuncion function = EnDeviceParameterFuncion.MagazzinoImpostazioniRicercaArticolo)
        {
            if (DeviceParameters != null)
            {
                // SALVATAGGIO IN DATABASE BACKEND
                App.BL.Client.client_Users.Set_DeviceParameter(parameter, value, function);

                // AGGIORNAMENTO O INSERIMENTO IN LOCALE
                var par = DeviceParameters.Where(M => M.Funcion == function.ToString() &&
                                                      M.Name == parameter.ToString()).FirstOrDefault();
                if (par != null)
                {
                    par.Value = value;
                }
                else
                {
                    App.BL.DeviceParameters = App.BL.Client.client_Users.GetDeviceParameters(App.BL.DeviceId);
                }
            }
        }
        /// <summary>
        /// Returns an empty string when the list is not loaded or no entry matches, which callers
        /// such as Execute_DPI_Call treat as "not set".
        /// </summary>
        internal string Get_DeviceParameter(EnDeviceParameter parameter, EnDeviceParameterFuncion function)
        {
            if (DeviceParameters != null)
            {
                var par = DeviceParameters.Where(M => M.Funcion == function.ToString() &&
                                                      M.Name == parameter.ToString()).FirstOrDefault();
                if (par != null)
                {
                    return par.Value;
                }
            }
            return "";
        }
        /// <summary>
        /// Decision: paperless module not "1" gives Disabilitato; paperless "1" plus the all-users
        /// confirm module "1" gives DaConfermare; paperless "1", NFC hardware present and
        /// IsPresentNFC "1" also gives DaConfermare; any other combination gives nothing. A missing
        /// module reads as "" and so counts as off.
        /// </summary>
        public EnConfermaNFC ConfirmNFC()
        {
            if (App.BL.GetModule_Value(EnModulo.EnablePaperlessApp) == "1")
            {
                
                if (App.BL.GetModule_Value(EnModulo.Elevamobile_AllUsers_ConfirmNFC) == "1")
                {
                    return EnConfermaNFC.DaConfermare;
                }
                else
                {
                    if (NFC_present && App.BL.GetModule_Value(EnModulo.IsPresentNFC) == "1")
                    {
                        return EnConfermaNFC.DaConfermare;
                    }
                }
            }
            else
            { 
                return EnConfermaNFC.Disabilitato;
            }
            return EnConfermaNFC.nothing;
        }
        /// <summary>
        /// Modules are matched by the enum's integer value as a decimal string, e.g. a member with
        /// value 25 matches Codice "25". No matching module means disabled.
        /// </summary>
        public bool GetModule_Enable(EnModulo tipo)
        {
            Modulo modulo;
            var ModuloId = ((int)tipo).ToString();
            modulo = this.UtenteLoggato.ModuliAbilitati.ToList().Where(M => M.Codice != null && M.Codice == ModuloId).FirstOrDefault();
            if (modulo != null)
            {
                // Modules with TipoValore 3 are enabled by their Valore being exactly "1"; all
                // others by TipoAbilitazione being Attivo.
                if (modulo.TipoValore.HasValue && modulo.TipoValore == 3)
                {
                    return modulo.Valore=="1";
                }
                return modulo.TipoAbilitazione == EnTipoAbilitazione.Attivo;
            }
            return false;
        }
        /// <summary>
        /// Code of the user whose data is shown: the supervised resource when one is selected,
        /// otherwise the logged-in user.
        /// </summary>
        public string UtenteSelezionato
        {
            get
            {
                if (UtenteSupervisionato != null)
                {
                    return UtenteSupervisionato.Id;
                }
                return UtenteLoggato.CodeUser;
            }
        }
        /// <summary>
        /// Builds a maintenance-round item for one plant and elevator so it can be shown without a
        /// server round list.
        /// </summary>
        internal Lista_VisitaManutenzione_Giro_Item CreaVisitaManutenzioneDaImpianto(Impianto_Detail impianto, Elevator_Details elevator)
        {
            var visita = new Lista_VisitaManutenzione_Giro_Item()
            {
                CompanyCode = impianto.CompanyCode,
                CustomerCode = impianto.CustomerCode,
                Impianto_Codice = impianto.Codice,
                Impianto_Descrizione = impianto.IndirizzoCompleto,
                Impianto_Matricola = elevator.Matr,
                Impianto_TipoContratto = impianto.TipoContratto,
                DataProxVisitaManutenzione = impianto.ProssimaVisitaManutenzione,
                GiorniTraVisite = impianto.GiorniTraVisite.ToString()
            };
            // Missing last-visit date becomes an empty string; otherwise day and month with
            // leading zeros and a four-digit year.
            visita.DataUltimaVisitaManutenzione = impianto.UltimaVisitaManutenzione.HasValue ? impianto.UltimaVisitaManutenzione.Value.ToString("dd/MM/yyyy") : "";
            // Administrator text is "Code - Description", or empty when the elevator has none.
            visita.amministratore_Descrizione = elevator.administrator != null ? elevator.administrator.Code + " - " + elevator.administrator.Description : "";
            return visita;
        }
        /// <summary>
        /// Sets the visible text of a Label, Button or ToolbarItem, or the placeholder of a
        /// SearchBar; other control types are left unchanged. The page key is page.ToString(),
        /// which for a page object is its full type name unless the page overrides ToString.
        /// </summary>
        public void Get_LabelText(object page, object control, string name, string textDefault)
        {
            if (control is Label)
            {
                ((Label)control).Text = GetLabelText((page).ToString(), name, textDefault);
            }
            if (control is SearchBar)
            {
                ((SearchBar)control).Placeholder = GetLabelText((page).ToString(), name, textDefault);
            }
            if (control is Button)
            {
                ((Button)control).Text = GetLabelText((page).ToString(), name, textDefault);
            }
            if (control is ToolbarItem)
            {
                ((ToolbarItem)control).Text = GetLabelText((page).ToString(), name, textDefault);
            }
        }
        /// <summary>
        /// Same lookup as GetLabelText, returning the text instead of assigning it to a control.
        /// </summary>
        public string Get_LabelText(object page, string name, string textDefault)
        {
            return GetLabelText((page).ToString(), name, textDefault);
        }
        public void LoadLabels(Page page)
        {
        }
        
        /// <summary>
        /// The stored user language is read first with every error ignored, but the switch below
        /// always assigns CurrentLanguage, so the final value depends only on
        /// CurrentLanguageString, compared case-insensitively.
        /// </summary>
        public void GetDeviceLanguageId()
        {
            try
            {
                var _user = App.BL.DataContext.User.GetUser();
                if (_user != null)
                    App.BL.CurrentLanguage = _user.IdLanguage;
            }
            catch
            {
            }

            switch (CurrentLanguageString.ToLower())
            {
                case "italiano":
                    CurrentLanguage = 1;
                    break;
                case "english":
                    CurrentLanguage = 2;
                    break;
                default:
                    CurrentLanguage = 2;
                    break;
            }
        }
        /// <summary>
        /// Looks up a label by page key, control name and current language. On a miss, and only
        /// with an active connection, the default text is sent to the server under the current
        /// language; the caller still receives textDefault. When no dictionary is loaded the
        /// default is returned without contacting the server.
        /// </summary>
        public string GetLabelText(string page_name, string control_name, string textDefault)
        {
            if (DictionaryLabels != null)
            {
                var lab = DictionaryLabels.Where(M => M.page_name == page_name && M.control_name == control_name && M.idLanguage == App.BL.CurrentLanguage).FirstOrDefault();
                if (lab != null)
                {
                    return lab.text;
                }
                else
                {
                    if (App.VerificaConnessioneAttiva(false))
                    {
                        Client.client_System.InsertLabelText(CurrentLanguage, page_name, control_name, textDefault);
                    }
                }
            }
            return textDefault;
        }

        /// <summary>
        /// The payload is stored before any page change so it is still available after navigation.
        /// With a user logged in, the main page is rebuilt; otherwise a LoginPage is shown and,
        /// when the payload is non-empty, Login(true) is started on it. Any exception is swallowed.
        /// </summary>
        public void Capture_NotificationIntent(App _app, string notificationString)
        {
            NotificationString = notificationString;
            try
            {
               
                if (App.BL.UtenteLoggato != null)
                {
                    Xamarin.Forms.Application.Current.MainPage = App.GetMainPage();
                }
                else{

                    _app.MainPage = new LoginPage();
                    if (App.BL.AutoLogin_NotificationIntent())
                    {
                        ((LoginPage)_app.MainPage).Login(true);
                    }

                }
               
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Same routing as Capture_NotificationIntent, keyed on the splash payload.
        /// </summary>
        public void Capture_NotificationSplashIntent(App _app, string notificationString)
        {
            NotificationSplashString = notificationString;
            try
            {

                if (App.BL.UtenteLoggato != null)
                {
                    Xamarin.Forms.Application.Current.MainPage = App.GetMainPage();
                }
                else
                {

                    _app.MainPage = new LoginPage();
                    if (App.BL.AutoLogin_NotificationSplashIntent())
                    {
                        ((LoginPage)_app.MainPage).Login(true);
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Runs the callback once through the Xamarin.Forms device timer after 0.1 seconds. Every
        /// branch returns false, which stops the timer, and the isLoading flag captured by the
        /// lambda prevents a second run; exceptions from the callback are swallowed.
        /// </summary>
        public void Execute_timerActivity(threadCallbackDelegate callback)
        {
            try
            {
                var isLoading = false;
                Device.StartTimer(TimeSpan.FromSeconds(0.1), () =>
                {
                    if (!isLoading)
                    {
                        isLoading = true;
                        try
                        {
                            callback.Invoke();
                           
                            return false;// do not repeat
                        }
                        catch (Exception ex)
                        {
                            return false;// do not repeat
                        }
                    }
                    else
                    {
                        return false;
                    }
                  
                });
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns the module's Valore, or an empty string when nobody is logged in or the module
        /// is missing; callers compare the result with "1" or "0".
        /// </summary>
        public string GetModule_Value(EnModulo tipo)
        {
            var ModuloId = ((int)tipo).ToString();
            if (UtenteLoggato != null)
            {
                var mod = UtenteLoggato.ModuliAbilitati.ToList().Where(M => M.Codice != null && M.Codice == ModuloId).FirstOrDefault();
                if (mod != null)
                {
                    return mod.Valore;
                }
            }
            return "";
        }

        public Client Client { get; set; }
        /// <summary>
        /// Device has NFC hardware; read by ConfirmNFC.
        /// </summary>
        public bool NFC_present { get; set; }
        public bool NFC_enabled { get; set; }

        public MobileSettings ParametriMobile { get; internal set; }
        /// <summary>
        /// Null until loaded; Set_DeviceParameter and Get_DeviceParameter do nothing useful until
        /// then.
        /// </summary>
        public List<DeviceParameter> DeviceParameters { get; internal set; }

        public Int32 MagazzinoSequenza { get; set; }
        /// <summary>
        /// Asks the client's Get_DeviceParameter on every access rather than the local
        /// DeviceParameters list; true only when the value is exactly "1".
        /// </summary>
        public Boolean UsaCache
        {
            get
            {
                var valueUsaCache = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.UsaCache, EnDeviceParameterFuncion.GetImpianto);
                return valueUsaCache == "1";
            }
        }
        /// <summary>
        /// Same pattern as UsaCache for the disconnected-calls flag: true only for "1".
        /// </summary>
        public Boolean UsaDisconesso_Chiamate
        {
            get
            {
                var valueUsaDisconesso = App.BL.Client.client_Users.Get_DeviceParameter(EnDeviceParameter.UsaDisconesso_Chiamate, EnDeviceParameterFuncion.GetImpianto);
                return valueUsaDisconesso == "1";
            }
        }
        /// <summary>
        /// Switches language, then loads its labels if they are not already in the dictionary.
        /// </summary>
        public void LoadDictionary(int languageId)
        {
            CurrentLanguage = languageId;
            LoadDictionary();
        }
        /// <summary>
        /// The first load fills the list with the current language; later loads append a language
        /// only when none of its labels are present, so switching back and forth never duplicates a
        /// language.
        /// </summary>
        public void LoadDictionary()
        {
            if (DictionaryLabels == null)
            {
                DictionaryLabels = Client.client_System.Get_ListLabelText(CurrentLanguage);
            }
            else
            {
                // idLanguage.Value requires every stored label to have a language id; a null one
                // throws InvalidOperationException.
                if (DictionaryLabels.Where(M => M.idLanguage.Value == CurrentLanguage).Count() == 0)
                {
                    DictionaryLabels.AddRange(Client.client_System.Get_ListLabelText(CurrentLanguage));
                }
            }
        }

        /// <summary>
        /// Empties the local database that holds cached server data.
        /// </summary>
        public void SvuotaDatiCache()
        {
            App.BL.DataContext.ClearDb();
        }
        /// <summary>
        /// Richiede dal server dati per scaricarli in locale
        /// </summary>
        public void AggiornamentoDatiCache()
        {
            try
            {
                App.BL.DataContext.ClearDb();
                DateTime? lastDate = default(DateTime?);
                lastDate = App.BL.DataContext.FamiglieLavori.LastDate();
                App.BL.Client.client_Interventi.Get_Elenco_LavoriEseguiti(UtenteLoggato.ListCompany[0].Codice, "10", "", EnTipo_InterventiLavori.LavoriEseguiti_Chiamate, lastDate);
                App.BL.Client.client_Interventi.Get_VisiteManutenzione_Elenco("10");
            }
            catch (Exception ex)
            {
                App.InsertLog("AggiornamentoDatiCache", ex.ToString(), null);
            }
        }
        /// <summary>
        /// Unlike LoadDictionary, this replaces the whole dictionary with the new language's
        /// labels.
        /// </summary>
        private void ChangeLanguage(Int32 idLanguage)
        {
            CurrentLanguage = idLanguage;
            DictionaryLabels = Client.client_System.Get_ListLabelText(CurrentLanguage);
        }

        /// <summary>
        /// Assegna il TagNFC all'attributo TagNFCLetto
        /// </summary>
        public void Capture_NFCIntent(App _app, TagNFC Nfc)
        {
          
            // The tag is stored even when a confirmation page is open, so it stays available for
            // Execute_NFCIntent.
            TagNFCLetto = Nfc;
            try
            {
                // Routing happens only when no NFC confirmation page is open: a logged-in user
                // gets the main page rebuilt, otherwise a LoginPage is shown and Login(true) is
                // started because a tag is now pending.
                if (App.Page_Confirm_NFC == null)
                {
                    if (App.BL.UtenteLoggato != null)
                    {
                        Xamarin.Forms.Application.Current.MainPage = App.GetMainPage();
                    }
                    else
                    {

                        _app.MainPage = new LoginPage();
                        if(App.BL.AutoLogin_NFCIntent())
                        {
                            ((LoginPage)_app.MainPage).Login(true);
                        }
                      
                    }
                }

            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// True when any byte from index 73 up to index 4166 inclusive is non-zero. A non-null
        /// array must have at least 4167 bytes, or the loop throws IndexOutOfRangeException.
        /// </summary>
        public Boolean FirmaEsistente(byte[] firma)
        {
            if (firma != null)
            {
                for (int i = 73; i < 4094 + 73; i++)
                {
                    if (firma[i] != 0)
                        return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// True while an NFC tag is waiting, which makes the login page log in automatically.
        /// </summary>
        public bool AutoLogin_NFCIntent()
        {
            return (this.TagNFCLetto != null);
        }

        /// <summary>
        /// True while a notification payload is waiting.
        /// </summary>
        public bool AutoLogin_NotificationIntent()
        {
            return !String.IsNullOrEmpty(this.NotificationString);
        }

        /// <summary>
        /// True while a splash payload is waiting.
        /// </summary>
        public bool AutoLogin_NotificationSplashIntent()
        {
            return !String.IsNullOrEmpty(this.NotificationSplashString);
        }

        /// <summary>
        /// Shows the safety-declaration popup when it is due and returns true; otherwise returns
        /// false. Both timestamps come from device parameters, and a value that cannot be parsed is
        /// treated as absent.
        /// </summary>
        public bool Execute_DPI_Call()
        {
            var DPI_lastCall = Get_DeviceParameter(EnDeviceParameter.UltimoPopUpDPI, EnDeviceParameterFuncion.GetImpianto);
            var DPI_lastConfirm = Get_DeviceParameter(EnDeviceParameter.DataConferma, EnDeviceParameterFuncion.Update);
            DateTime? lastCall = default(DateTime?);
            DateTime? lastConfirm = default(DateTime?);
            if (!string.IsNullOrEmpty(DPI_lastCall))
            {
                try
                {
                    lastCall = Convert.ToDateTime(DPI_lastCall);
                }
                catch { }

            }
            if (!string.IsNullOrEmpty(DPI_lastConfirm))
            {
                try
                {
                    lastConfirm = Convert.ToDateTime(DPI_lastConfirm);
                }
                catch { }
            }
            // The whole check runs only when the waiting-hours module has a value; a non-numeric
            // value makes Convert.ToInt32 throw out of this method.
            if (!string.IsNullOrEmpty(App.BL.GetModule_Value(EnModulo.DPI_ChiamataDopoNOkOre)))
            {
                var oreAttesa = Convert.ToInt32(App.BL.GetModule_Value(EnModulo.DPI_ChiamataDopoNOkOre));
                // With no recorded popup, the last call is taken as the start of the current hour
                // one day back. Example at 14:35 with 24 waiting hours: that hour one day back
                // plus 24 hours is 14:00 today, which is before now, so the popup is due; with 25
                // hours it would be 15:00 and not due.
                if(lastCall==null)
                    lastCall = new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,DateTime.Now.Hour,0,0).AddDays(-1);

                var nextCall = lastCall.Value.AddHours(oreAttesa);
                if (App.BL.GetModule_Value(EnModulo.DPI_Popup) == "1")
                {
                    if (lastCall == null || (lastCall != null && nextCall < DateTime.Now))
                    {
                        if (App.BL.GetModule_Enable(EnModulo.Mostra_ElencoDPI))
                        {
                            // A confirmation in the last hour suppresses the popup even when it is
                            // otherwise due.
                            if (lastConfirm == null || (lastConfirm != null && lastConfirm.Value.AddHours(1) < DateTime.Now))
                            {
                                var page = RootPage.NavigateToPopup(new BL.Pages.Elevamobile.Page_Dichiarazione_Sicurezza());
                                // Removing the handler before adding it keeps at most one
                                // subscription of this handler on the page.
                                page.OnClose -= Execute_DPI_PageModalBase_OnClose;
                                page.OnClose += Execute_DPI_PageModalBase_OnClose;
                                return true;
                            }
                            
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Whatever the user did in the popup, the main page is rebuilt.
        /// </summary>
        private void Execute_DPI_PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            Xamarin.Forms.Application.Current.MainPage = App.GetMainPage();
        }

        /// <summary>
        /// Avvia la richiesta al Web Service per trovare il tag NFC letto sul telefono
        /// </summary>
        public void Execute_NFCIntent()
        {
            if (TagNFCLetto != null)
            {
                var Nfc = App.BL.Client.client_Impianti.Get_Tag(TagNFCLetto.Id);
                if (Nfc != null)
                {
                    var impianto = App.BL.Client.client_Impianti.Get_ImpiantoDetail(UtenteLoggato.Username, TagNFCLetto.Code, Nfc.Ditta);
                    TagNFCLetto = null;
                    if (impianto != null)
                        LoadImpianto(impianto, true);
                }
                else
                {
                    // The unknown tag is kept as a TagNfc with the read Id as Code and the read
                    // Code as ExternalCode, for binding later in PageModalBase_OnClose.
                    TagNfc temp = new TagNfc() { Code = TagNFCLetto.Id, ExternalCode = TagNFCLetto.Code, ExternalType = 1 };
                    var Code = TagNFCLetto.Code;
                    TagNFCLetto = null;
                    if (UtenteLoggato != null && !string.IsNullOrEmpty(Code))
                    {
                        List<Impianto_Detail> list = new List<Impianto_Detail>();
                        foreach (var ditta in UtenteLoggato.ListCompany)
                        {
                            var _impianto = App.BL.Client.client_Impianti.Get_ImpiantoDetail(UtenteLoggato.Username, Code, ditta.Codice);
                            if (_impianto != null)
                            {
                                list.Add(_impianto);
                            }
                        }
                        // Distinct compares by Impianto_Detail's Equals, which for a class is
                        // reference equality unless overridden; a single distinct plant falls
                        // through to the direct open below.
                        if (list.Distinct().Count() > 1)
                        {
                            var page = RootPage.NavigateToPopup(new BL.Pages.Elevamobile.Page_NFC_ConfermaImpianto(temp, list));
                            page.OnClose -= PageModalBase_OnClose;
                            page.OnClose += PageModalBase_OnClose;
                        }
                        else if (list.Count > 0)
                        {
                            LoadImpianto(list.Distinct().FirstOrDefault(), true);
                        }

                    }
                }
            }
        }
        /// <summary>
        /// When the call comes from NFC and module NFC_ApriDettaglioImpianto is "0", the plant is
        /// opened in the external browser through an auto-login address; in every other case the
        /// in-app detail popup opens.
        /// </summary>
        public void LoadImpianto(Impianto_Detail impianto, bool fromNFC)
        {
            if (App.BL.GetModule_Value(EnModulo.NFC_ApriDettaglioImpianto) == "0" & fromNFC)
            {
                string url = "http://www.interventions.example/interventi/";
                string company = "";
                if (UtenteLoggato.ListCompany != null)
                {
                    // Uses the trimmed name of the company whose code matches the plant; the
                    // plant's CompanyCode must be in ListCompany, because a missing match leaves
                    // FirstOrDefault null and Nome then throws.
                    company = this.UtenteLoggato.ListCompany.Where(M => M.Codice == impianto.CompanyCode).FirstOrDefault().Nome.Trim();
                }
                else
                { 
                    company = this.UtenteLoggato.CompanyCode;
                }

                    // Query values: upper-cased company, trimmed username with spaces as %20 (e.g.
                    // "ab cd" becomes "ab%20cd"), trimmed password escaped with
                    // Uri.EscapeDataString, and the trimmed plant code as I.
                    url = url + "autoLogin.aspx?DITTA=" + company.ToUpper() +
                            "&USERNAME=" + this.UtenteLoggato.Username.Trim().Replace(" ", "%20") +
                            "&PASSWORD=" + Uri.EscapeDataString(this.UtenteLoggato.Password.Trim()) +
                            "&I=" + impianto.Codice.Trim();

                App.BL.SystemUtility.OpenExternalBrowser(url);
            }
            else
            {
                RootPage.NavigateToPopup(new Page_Impianto_Dettaglio(impianto.Codice, impianto.IndirizzoCompleto, impianto.CompanyCode, fromNFC));
            }
        }
        /// <summary>
        /// True only for Success. ErroreGenerico also shows an alert with the server message; null
        /// and other codes return false without any message.
        /// </summary>
        internal bool VerifyResult(Results result)
        {
            if (result != null)
            {
                if (result.ResultCode == EnResultsType.Success)
                {
                    return true;
                }
                else
                {
                    if (result.ResultCode == EnResultsType.ErroreGenerico)
                    {
                        RootPage.DisplayAlert("Errore", result.MessageResult, "OK");
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Shows the full exception text, stack trace included, in an alert.
        /// </summary>
        internal void CallClientResult(Exception Ex)
        {
            RootPage.DisplayAlert("Errore", Ex.ToString(), "OK");
        }
        /// <summary>
        /// Opens the external detail page for a call, maintenance visit, repair or plant, and
        /// returns whether the matching module allowed it. The object's type picks the query
        /// fragment and the module flag; any other type leaves both empty and false, so nothing
        /// opens.
        /// </summary>
        public bool ApriInterventoConElevamobile(object intervento)
        {
            var return_val = false;
            string CompanyCode = "";
            string urlAddress = "http://www.interventions.example/interventi/";
            string ditta = "";
            string it = "";
            if (intervento is Lista_Chiamate_Item)
            {
                var _intervento = (Lista_Chiamate_Item)intervento;
                // E.g. Chiamata_Anno 7 and Chiamata_Numero 15 give "&CA=7&CN=15".
                it = it + "&CA=" + _intervento.Chiamata_Anno +
                         "&CN=" + _intervento.Chiamata_Numero;
                  
                CompanyCode = _intervento.CompanyCode;
                return_val = App.BL.GetModule_Value(EnModulo.Pulsante_DettaglioInterventi) == "1";
            }
            if (intervento is Lista_VisitaManutenzione_Item)
            {
                var _intervento = (Lista_VisitaManutenzione_Item)intervento;
                // For maintenance visits the same CA and CN keys carry the type code and the
                // planned date.
                it = it + "&CA=" + _intervento.CodiceTipo +
                         "&CN=" + _intervento.DataPrevista;
                CompanyCode = _intervento.CompanyCode;
                return_val = App.BL.GetModule_Value(EnModulo.Pulsante_DettaglioInterventi) == "1";
            }
            if (intervento is Lista_Riparazione_Item)
            {
                var _intervento = (Lista_Riparazione_Item)intervento;
                it = it + "&RID=" + _intervento.Riparazione_codCommessa;
                it = it + "&RIMPIANTO=" + _intervento.Impianto_Codice;
                CompanyCode = _intervento.CompanyCode;
                return_val = App.BL.GetModule_Value(EnModulo.Pulsante_DettaglioRiparazioni) == "1";
            }
            if (intervento is Impianto_Detail)
            {
                var _intervento = (Impianto_Detail)intervento;
                it = it + "&i=" + _intervento.Codice;
                CompanyCode = _intervento.CompanyCode;
                return_val = App.BL.GetModule_Value(EnModulo.Pulsante_DettaglioImpianto) == "1";
            }

            // The company name comes from ListCompany; if no company matches, the exception is
            // caught and the user's own CompanyCode is used instead.
            if (App.BL.UtenteLoggato.ListCompany != null)
            {
                try
                {
                    ditta = App.BL.UtenteLoggato.ListCompany.Where(M => M.Codice == CompanyCode).FirstOrDefault().Nome.Trim();
                }
                catch
                {
                    ditta = App.BL.UtenteLoggato.CompanyCode;
                }
            }
            else
            {
                ditta = App.BL.UtenteLoggato.CompanyCode;
            }
            // The address is built even when the module is off, but it is opened only when
            // return_val is true.
            urlAddress = urlAddress + "autoLogin.aspx?DITTA=" + ditta.ToUpper() +
                        "&USERNAME=" + App.BL.UtenteLoggato.Username.Trim().Replace(" ", "%20") +
                        "&PASSWORD=" + Uri.EscapeDataString(App.BL.UtenteLoggato.Password.Trim()) + it;
            if (return_val)
            {
                App.BL.SystemUtility.OpenExternalBrowser(urlAddress);
            }
            return return_val;
        }
        /// <summary>
        /// Runs when the plant-confirmation popup closes. A null param means no choice was made and
        /// nothing happens. Otherwise param must be a list with the chosen plant at index 0 and the
        /// unknown tag at index 1; the tag is bound to that plant's customer and company on the
        /// server, then the plant is opened.
        /// </summary>
        private void PageModalBase_OnClose(object param, bool saved, Action callback)
        {
            if (param != null)
            {
                List<object> result = (List<Object>)param;
                Impianto_Detail impianto = (Impianto_Detail)result[0];
                TagNfc Nfc = (TagNfc)result[1];
                var newTad = new TagNfc()
                {
                    CodCliente = impianto.CustomerCode,
                    Ditta = impianto.CompanyCode,
                    Code = Nfc.Code,
                    ExternalCode = Nfc.ExternalCode,
                    ExternalType = Nfc.ExternalType
                };
                App.BL.Client.client_Impianti.Set_Tag_Impianto(newTad);

                LoadImpianto(impianto, true);
            }
        }
        /// <summary>
        /// Stores the payload, then handles it as if it had been captured earlier.
        /// </summary>
        public void Execute_NotificationIntent(bool externalCall, string notificaString)
        {
            NotificationString = notificaString;
            Execute_NotificationIntent(externalCall);
        }
        /// <summary>
        /// The payload is copied and cleared before parsing so it is handled at most once, even
        /// when parsing fails. Nothing happens without a logged-in user. The three markers are
        /// checked independently, so a payload containing several runs every matching branch.
        /// </summary>
        public void Execute_NotificationIntent(bool externalCall)
        {
            string Notification = NotificationString;
            NotificationString = "";
            if (UtenteLoggato != null && !String.IsNullOrEmpty(Notification))
            {
                if (Notification.Contains("CALL_DETAIL"))
                {
                    try
                    {
                        // PROG and ANNO must be integers; a missing parameter decodes to "" and
                        // Convert.ToInt32 throws, which abandons this branch silently.
                        var Call_Prog = Convert.ToInt32(DecodeNotificationParameters(Notification, "PROG"));
                        var Call_Year = Convert.ToInt32(DecodeNotificationParameters(Notification, "ANNO"));
                        string CompanyCode = DecodeNotificationParameters(Notification, "COMPANYCODE");
                        string CustomerCodeGot = DecodeNotificationParameters(Notification, "CUSTOMERCODE");
                        if (!String.IsNullOrEmpty(CustomerCodeGot))
                        {
                            // The converted value is not kept: an empty customer code is skipped,
                            // a non-numeric one throws and abandons the branch.
                            Convert.ToInt32(CustomerCodeGot);
                        }
                        string ELEVATOR_ADDRESS = DecodeNotificationParameters(Notification, "ELEVATOR_ADDRESS");
                        Lista_Chiamate_Item Chiamata = new Lista_Chiamate_Item()
                        {
                            Chiamata_Anno = Call_Year,
                            Chiamata_Numero = Call_Prog,
                            Impianto_Indirizzo = ELEVATOR_ADDRESS,
                            CompanyCode = CompanyCode
                        };
                        // An external call with the details module on opens the browser; any other
                        // external call shows the detail popup; an internal call resets navigation
                        // to the call list with the detail on top.
                        if (externalCall && App.BL.GetModule_Value(EnModulo.Pulsante_DettaglioInterventi) == "1")
                        {
                            App.BL.ApriInterventoConElevamobile(Chiamata);
                        }
                        else
                        {
                            if (externalCall)
                            {
                                RootPage.NavigateToPopup(new Page_Chiamata_Dettaglio(Chiamata,true));
                            }
                            else
                            {
                                var Page_Chiamata = new Page_Chiamata_Dettaglio(Chiamata, false);
                                RootPage.NavigateCloseAllPopup(new Page_ElencoChiamate(), Page_Chiamata);
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                if (Notification.Contains("REPAIR_DETAIL"))
                {
                    try
                    {
                        string IdCommessa = DecodeNotificationParameters(Notification, "IDCOMMESSA");
                        string COMPANYCODE = DecodeNotificationParameters(Notification, "COMPANYCODE");
                        string IDIMPIANTO = DecodeNotificationParameters(Notification, "IDIMPIANTO");
                        // Here CUSTOMERCODE must be present and numeric, since an empty value is
                        // not skipped as in the call branch.
                        Convert.ToInt32(DecodeNotificationParameters(Notification, "CUSTOMERCODE"));
                        string ELEVATOR_ADDRESS = DecodeNotificationParameters(Notification, "ELEVATOR_ADDRESS");
                        Lista_Riparazione_Item Riparazione = new Lista_Riparazione_Item()
                        {
                            Riparazione_codCommessa = IdCommessa,
                            Impianto_Codice = IDIMPIANTO,
                            Richiedente_Nome = ELEVATOR_ADDRESS,
                            CompanyCode = COMPANYCODE
                        };
                        // A repair opens only in the external browser; with the module off nothing
                        // is shown.
                        if (App.BL.GetModule_Value(EnModulo.Pulsante_DettaglioRiparazioni) == "1")
                        {
                            App.BL.ApriInterventoConElevamobile(Riparazione);
                        }
                    }
                    catch
                    {
                    }
                }

                if (Notification.Contains("MAINTENANCE_DETAIL"))
                {
                    try
                    {
                        string Tipo = DecodeNotificationParameters(Notification, "TIPO");
                        string IMPIANTO = DecodeNotificationParameters(Notification, "IMPIANTO");
                        string Data = DecodeNotificationParameters(Notification, "DATA");
                        // Maintenance payloads use the key COMPANY, not COMPANYCODE.
                        string COMPANY = DecodeNotificationParameters(Notification, "COMPANY");

                        // DATA is read as four year digits, two month digits and two day digits; a
                        // shorter string or an impossible date throws and abandons the branch.
                        int ANNO = Convert.ToInt32(Data.Substring(0, 4));
                        int MESE = Convert.ToInt16(Data.Substring(4, 2));
                        int GIORNO = Convert.ToInt16(Data.Substring(6, 2));
                        DateTime Data_Prox = new DateTime(ANNO, MESE, GIORNO);
                        Lista_VisitaManutenzione_Item Intervento = new Lista_VisitaManutenzione_Item()
                        {
                            CodiceTipo = Tipo,
                            Impianto_Codice = IMPIANTO,
                            Visita_Data = Data_Prox,
                            CompanyCode = COMPANY
                        };
                        // This branch prefers the browser whenever the module is "1", regardless
                        // of externalCall.
                        if (App.BL.GetModule_Value(EnModulo.Pulsante_DettaglioVisiteManutenzione) == "1")
                        {
                            App.BL.ApriInterventoConElevamobile(Intervento);
                        }
                        else
                        {
                            if (externalCall)
                            {
                                RootPage.NavigateToPopup(new Page_VisitaManutenzione_Dettaglio(Intervento));
                            }
                            else
                            {
                                var Page_Chiamata = new Page_VisitaManutenzione_Dettaglio(Intervento);
                                RootPage.NavigateCloseAllPopup(new BL.Pages.Elevamobile.Page_VisitaManutenzione_Elenco(), Page_Chiamata);
                            }
                        }

                    }
                    catch(Exception ex)
                    { 
                    }
                }
            }
        }

        /// <summary>
        /// Consumes and clears the splash payload. Only payloads that start with "NOTIFICATION" and
        /// arrive while a user is logged in are shown, by replacing the main page with a splash
        /// page built from TITLE, MESSAGE and IDMESSAGE.
        /// </summary>
        internal void Execute_NotificationSplashIntent()
        {
            string NotificationSplash = NotificationSplashString;
            NotificationSplashString = "";
            if (UtenteLoggato != null && 
                !string.IsNullOrEmpty(NotificationSplash) && 
                (NotificationSplash.StartsWith("NOTIFICATION")))
            {
                string TITLE = Convert.ToString(DecodeNotificationParameters(NotificationSplash, "TITLE"));
                string MESSAGE = Convert.ToString(DecodeNotificationParameters(NotificationSplash, "MESSAGE"));
                string IDMESSAGE = Convert.ToString(DecodeNotificationParameters(NotificationSplash, "IDMESSAGE"));
                App.Current.MainPage = new Page_NotificationSplash(NotificationSplash, IDMESSAGE, TITLE, MESSAGE);
            }
        }

        /// <summary>
        /// Payload format: a prefix up to the first "/", then NAME:value items separated by "|".
        /// E.g. "CALL_DETAIL/PROG:15|ANNO:7" with "ANNO" returns "7". Without a "/", IndexOf gives
        /// -1 and the whole string is split. The colon in the match keeps "COMPANY" from matching
        /// "COMPANYCODE:...". A missing name returns an empty string.
        /// </summary>
        public string DecodeNotificationParameters(string notificaString, string paramName)
        {
            foreach (string item in notificaString.Substring(notificaString.IndexOf("/") + 1).Split('|').ToList())
            {
                if (item.StartsWith(paramName+":"))
                {
                  // Everything after the first colon is returned, so values may themselves contain
                  // colons.
                  return item.Substring(item.IndexOf(":") + 1);
                }
            }
            return "";
        }

       
    }
}
