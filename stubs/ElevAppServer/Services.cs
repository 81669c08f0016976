// The operations the app calls, done over the Store. Each answers with the ResultCode its caller
// in the app checks (see ../shared/notes/server-operations.md section 2): LoginPage and GetDataLogin check
// Success, Client_System and Client_TempiRisorse check InfoMessage, Client_Notifiche checks OK.
// Operations whose caller checks no code answer Success. The rest of each contract is in NotImplemented.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.Global.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public abstract class ServiceBase
    {
        protected readonly Store S;
        protected ServiceBase(Store store) { S = store; }
        protected static Results R(EnResultsType code, object data = null, string message = null) => new Results(code, message) { DataResult = data };
        protected static Results NotLoggedIn() => R(EnResultsType.SessioneScaduta, null, "Sessione scaduta: accedere di nuovo");
    }

    public partial class SystemService : ServiceBase
    {
        public SystemService(Store store) : base(store) { }

        /// <summary>DataResult 0 = go on, 2 = a newer version may be installed, 1 = this version must be updated.</summary>
        public Results VerifyUpdateVersion(string deviceId, string actualVersion, string package, string platform)
        {
            lock (S)
            {
                S.DeviceOf(deviceId).AppVersion = actualVersion;
                var v = S.Versions.FirstOrDefault(x => Store.Same(x.Package, package) && Store.Same(x.Platform, platform));
                if (v == null) return R(EnResultsType.InfoMessage, 0, $"Nessuna versione registrata per {package} {platform}");
                if (Store.CompareVersions(actualVersion, v.Required) < 0) return R(EnResultsType.InfoMessage, 1, $"Versione {actualVersion} non più supportata: installare la {v.Newest}");
                if (Store.CompareVersions(actualVersion, v.Newest) < 0) return R(EnResultsType.InfoMessage, 2, $"Disponibile la versione {v.Newest}");
                return R(EnResultsType.InfoMessage, 0);
            }
        }

        /// <summary>The language's labels changed after dateLastUpdate, or all of them when it is null.</summary>
        public Results Get_ListLabelText(int idLanguage, DateTime? dateLastUpdate)
        {
            lock (S)
            {
                if (!S.Languages.Any(l => l.Id == idLanguage)) return R(EnResultsType.Error, null, "Lingua sconosciuta: " + idLanguage);
                return R(EnResultsType.InfoMessage, S.Labels.Where(l => l.idLanguage == idLanguage && (dateLastUpdate == null || l.dateUpdate > dateLastUpdate)).ToList());
            }
        }

        /// <summary>Adds a label the app lacked, with its default text; an existing one is left as it is.</summary>
        public void InsertLabelText(int idLanguage, string pageName, string controlName, string text)
        {
            lock (S)
            {
                if (S.Labels.Any(l => l.idLanguage == idLanguage && l.page_name == pageName && l.control_name == controlName)) return;
                S.Labels.Add(new DictionaryLabel { code = pageName + "." + controlName, idLanguage = idLanguage, applicazion_name = "GALTAZA", page_name = pageName, control_name = controlName, text = text, dateUpdate = DateTime.Now });
            }
        }

        public void InsertLog(string DeviceId, string ErrorMessage, string StackTrace, string CustomerCode, string UserName)
        {
            lock (S) S.Logs.Add(new LogEntry { When = DateTime.Now, DeviceId = DeviceId, Message = ErrorMessage, StackTrace = StackTrace, CompanyCode = CustomerCode, User = UserName });
        }

        public Results TrackPage(string deviceId, string page, string user, string companyCode, string id)
        {
            lock (S) S.PageVisits.Add(new PageVisit { Id = id, DeviceId = deviceId, Page = page, User = user, CompanyCode = companyCode, Start = DateTime.Now });
            return R(EnResultsType.Success);
        }

        public void TrackPage_End(string id)
        {
            lock (S)
            {
                var visit = S.PageVisits.LastOrDefault(p => p.Id == id);
                if (visit != null) visit.End = DateTime.Now;
            }
        }

        public Results Get_ListLingue()
        {
            lock (S) return R(EnResultsType.Success, S.Languages.Where(l => l.Abilitato).ToList());
        }
    }

    public partial class UsersService : ServiceBase
    {
        public UsersService(Store store) : base(store) { }

        /// <summary>What the device saved at its last login, to fill in the login form.</summary>
        public Results GetDataLogin(string deviceId)
        {
            lock (S)
            {
                if (deviceId == null || !S.Devices.TryGetValue(deviceId, out var d) || d.Username == null)
                    return R(EnResultsType.NoData, null, "Nessun accesso registrato per questo dispositivo");
                return R(EnResultsType.Success, new UserLogin
                {
                    CompanyCode = d.CompanyCode, Username = d.Username, SavePassword = d.SavePassword, Password = d.SavePassword ? d.Password : null,
                    IdLanguage = d.IdLanguage, NotificationId = d.PushToken, Https = 1
                });
            }
        }

        /// <summary>
        /// Checks company, user and password. A user not Ready gets Success with only its state
        /// (the app shows it); a Ready one gets the full UserLogin and becomes the device's user.
        /// Https is always 1: the app retries forever on 0.
        /// </summary>
        public Results LoginHttps(string deviceId, string companyCode, string username, string password, bool savePassword, string infoDevice, string version, int idLanguage, bool isHttpsCall)
        {
            lock (S)
            {
                if (!Store.Same(companyCode, S.Company.Codice)) return R(EnResultsType.Error, null, "Ditta non riconosciuta");
                var u = S.Users.FirstOrDefault(x => Store.Same(x.Username, username));
                if (u == null || u.Password != password) return R(EnResultsType.Error, null, "Utente o password non validi");

                var d = S.DeviceOf(deviceId);
                d.InfoDevice = infoDevice;
                d.AppVersion = version;
                var login = new UserLogin
                {
                    CompanyCode = S.Company.Codice, Username = u.Username, StatoUtente = u.State, UserState = u.StateText, Https = 1,
                    IdLanguage = idLanguage > 0 ? idLanguage : u.IdLanguage, SavePassword = savePassword, ModuliAbilitati = new List<Modulo>()
                };
                if (u.State != EnStatoUtente.Ready) return R(EnResultsType.Success, login);

                d.UserCode = u.Code;
                d.CompanyCode = S.Company.Codice;
                d.Username = u.Username;
                d.SavePassword = savePassword;
                d.Password = savePassword ? password : null;
                d.IdLanguage = login.IdLanguage;
                d.Token = Guid.NewGuid().ToString("N");
                d.LastLogin = DateTime.Now;

                login.CodeUser = login.UserId = u.Code;
                login.UserDescription = u.Description;
                login.CompanyDescription = S.Company.RagioneSociale;
                login.ListCompany = S.CompaniesOf(u);
                login.TokenDevice = d.Token;
                login.NotificationId = d.PushToken;
                login.Password = d.Password;
                login.DataValidazioneUtente = DateTime.Now;
                login.ModuliAbilitati = S.ModulesOf(u);
                foreach (var flag in u.Flags) typeof(UserLogin).GetProperty("Enable_" + flag).SetValue(login, true);
                return R(EnResultsType.Success, login);
            }
        }

        public Results Get_Ditta(string deviceId)
        {
            lock (S) return S.UserOfDevice(deviceId) == null ? NotLoggedIn() : R(EnResultsType.Success, S.Company);
        }

        public Results Get_ParametriMobile(string deviceId)
        {
            lock (S) return S.UserOfDevice(deviceId) == null ? NotLoggedIn() : R(EnResultsType.Success, S.MobileSettings);
        }

        public Results GetDeviceParameters(string deviceId)
        {
            lock (S) return R(EnResultsType.Success, S.ParametersOf(deviceId));
        }

        /// <summary>Stores the value under the parameter's and the function's names, as the app looks them up.</summary>
        public Results Set_DeviceParameter(string deviceId, EnDeviceParameter param, string value, EnDeviceParameterFuncion function)
        {
            lock (S)
            {
                var row = S.DeviceParameters.FirstOrDefault(p => p.DeviceId == deviceId && p.Name == param.ToString() && p.Funcion == function.ToString());
                if (row == null)
                    S.DeviceParameters.Add(row = new DeviceParameter { Id = S.DeviceParameters.Select(p => p.Id).DefaultIfEmpty().Max() + 1, DeviceId = deviceId, Name = param.ToString(), Funcion = function.ToString() });
                row.Value = value;
                return R(EnResultsType.Success);
            }
        }

        public Results Set_LanguageUser(string deviceId, int languageId)
        {
            lock (S)
            {
                if (!S.Languages.Any(l => l.Id == languageId)) return R(EnResultsType.Error, null, "Lingua sconosciuta: " + languageId);
                S.DeviceOf(deviceId).IdLanguage = languageId;
                var u = S.UserOfDevice(deviceId);
                if (u != null) u.IdLanguage = languageId;
                return R(EnResultsType.Success);
            }
        }

        /// <summary>The app's wrapper sends its device id as username, so both are accepted. DataResult: changed or not.</summary>
        public Results ChangePassword(string username, string oldPassword, string newPassword)
        {
            lock (S)
            {
                var u = S.UserOfDevice(username) ?? S.Users.FirstOrDefault(x => Store.Same(x.Username, username));
                if (u == null) return R(EnResultsType.Error, false, "Utente sconosciuto");
                if (u.Password != oldPassword) return R(EnResultsType.Error, false, "La password attuale non è corretta");
                if (string.IsNullOrEmpty(newPassword)) return R(EnResultsType.Error, false, "La nuova password è vuota");
                u.Password = newPassword;
                foreach (var d in S.Devices.Values.Where(d => d.UserCode == u.Code && d.SavePassword)) d.Password = newPassword;
                return R(EnResultsType.Success, true);
            }
        }

        public Results RegisterPushNotification(string deviceId, string pushRegisterId)
        {
            lock (S) S.DeviceOf(deviceId).PushToken = pushRegisterId;
            return R(EnResultsType.Success);
        }
    }

    public partial class NotificationService : ServiceBase
    {
        public NotificationService(Store store) : base(store) { }

        /// <summary>Utente may be a device id, a user code or a username. DataResult: the unread count.</summary>
        public Results Get_TotalNotify(string Utente)
        {
            lock (S)
            {
                var u = S.FindUser(Utente);
                if (u == null) return R(EnResultsType.Error, 0, "Utente sconosciuto");
                return R(EnResultsType.OK, S.Notifications.Count(n => n.idUtenteTo == u.Code && n.Letto != true));
            }
        }

        /// <summary>The notifications of idRisorsaCollegata, or of the device's user when it is empty; newest first.</summary>
        public Results Get_List_Notify(string deviceId, string idRisorsaCollegata)
        {
            lock (S)
            {
                string to = string.IsNullOrEmpty(idRisorsaCollegata) ? S.UserOfDevice(deviceId)?.Code : idRisorsaCollegata;
                if (to == null) return NotLoggedIn();
                return R(EnResultsType.OK, S.Notifications.Where(n => n.idUtenteTo == to).OrderByDescending(n => n.DataNotifica).ToList());
            }
        }

        /// <summary>Marks a notification seen in the list at Date; Letta also marks it read.</summary>
        public Results Set_Notifica_Vista(int ID, DateTime Date, bool Letta)
        {
            lock (S)
            {
                var n = S.Notifications.FirstOrDefault(x => x.Id == ID);
                if (n == null) return R(EnResultsType.Error, false, "Notifica inesistente: " + ID);
                n.DateLastViewGritter = Date;
                if (Letta)
                {
                    n.Letto = true;
                    n.DateLastView = Date;
                }
                return R(EnResultsType.OK, true);
            }
        }
    }

    public partial class ProductsService : ServiceBase
    {
        public ProductsService(Store store) : base(store) { }

        /// <summary>The company's warehouses (Page_Utente picks the unload one among them).</summary>
        public Results List_Get_Magazzini(string deviceId, bool sedi, bool DaInterventi)
        {
            lock (S) return S.UserOfDevice(deviceId) == null ? NotLoggedIn() : R(EnResultsType.Success, S.Warehouses.ToList());
        }
    }

    public partial class TempiRisorseService : ServiceBase
    {
        public TempiRisorseService(Store store) : base(store) { }

        /// <summary>The last clock-in of IdRisorsa (or of the device's user when it is empty).</summary>
        public Results Get_UltimaTimbraturaInserita(string deviceID, string IdRisorsa)
        {
            lock (S)
            {
                string who = string.IsNullOrEmpty(IdRisorsa) ? S.UserOfDevice(deviceID)?.Code : IdRisorsa;
                if (who == null) return NotLoggedIn();
                var last = S.ClockIns.Where(t => t.IDRisorsa == who).OrderBy(t => t.DataInizio ?? t.Data).ThenBy(t => t.Sequenza).LastOrDefault();
                return last == null ? R(EnResultsType.NoData, null, "Nessuna timbratura") : R(EnResultsType.InfoMessage, last);
            }
        }
    }

    // The services whose operations each job keeps in a file of its own: their store is handed in here.
    public partial class AccountingService : ServiceBase { public AccountingService(Store store) : base(store) { } }
    public partial class AdministratorsService : ServiceBase { public AdministratorsService(Store store) : base(store) { } }
    public partial class CustomersService : ServiceBase { public CustomersService(Store store) : base(store) { } }
    public partial class DocumentService : ServiceBase { public DocumentService(Store store) : base(store) { } }
    public partial class ElevatorsService : ServiceBase { public ElevatorsService(Store store) : base(store) { } }
    public partial class EstimateService : ServiceBase { public EstimateService(Store store) : base(store) { } }
    public partial class InterventiService : ServiceBase { public InterventiService(Store store) : base(store) { } }
    public partial class InventoryService : ServiceBase { public InventoryService(Store store) : base(store) { } }
    public partial class LettureIdricheService : ServiceBase { public LettureIdricheService(Store store) : base(store) { } }
    public partial class MountingOrderService : ServiceBase { public MountingOrderService(Store store) : base(store) { } }
    public partial class PostItService : ServiceBase { public PostItService(Store store) : base(store) { } }
    public partial class RisorseService : ServiceBase { public RisorseService(Store store) : base(store) { } }
}
