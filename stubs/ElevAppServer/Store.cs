// The replacement server's data: plain objects loaded from a seed JSON file (seed.json beside
// this file), then changed by the operations and holding what the app sends (devices, logs,
// page visits). Tests read it through Server.Store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using RenbeRex.ElevApp.Model;
using RenbeRex.Global.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class Store
    {
        // From the seed.
        public Ditta Company { get; set; }
        public List<User> Users { get; set; } = new List<User>();
        /// <summary>Every module the company has; a user gets those whose Codice is in User.Modules.</summary>
        public List<Modulo> Modules { get; set; } = new List<Modulo>();
        public MobileSettings MobileSettings { get; set; } = new MobileSettings();
        public List<Lingua> Languages { get; set; } = new List<Lingua>();
        public List<DictionaryLabel> Labels { get; set; } = new List<DictionaryLabel>();
        public List<AppVersion> Versions { get; set; } = new List<AppVersion>();
        /// <summary>Rows with no DeviceId are defaults for every device; Set_DeviceParameter adds per-device rows.</summary>
        public List<DeviceParameter> DeviceParameters { get; set; } = new List<DeviceParameter>();
        public List<Notify> Notifications { get; set; } = new List<Notify>();
        public List<Timbratura> ClockIns { get; set; } = new List<Timbratura>();
        public List<RenbeRex.AppMag.Model.Magazzini> Warehouses { get; set; } = new List<RenbeRex.AppMag.Model.Magazzini>();

        // What the app sent.
        public Dictionary<string, Device> Devices { get; set; } = new Dictionary<string, Device>();
        public List<LogEntry> Logs { get; set; } = new List<LogEntry>();
        public List<PageVisit> PageVisits { get; set; } = new List<PageVisit>();

        public static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
            WriteIndented = true,
            Converters = { new JsonStringEnumConverter() }
        };

        public static Store Load(string path)
        {
            var store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), Json);
            if (store.Company == null) throw new InvalidDataException(path + ": no Company");
            foreach (var u in store.Users)
            {
                foreach (var flag in u.Flags)
                    if (typeof(UserLogin).GetProperty("Enable_" + flag) == null) throw new InvalidDataException($"{path}: user {u.Username}: no UserLogin.Enable_{flag}");
                foreach (var code in u.Modules)
                    if (!store.Modules.Any(m => m.Codice == code)) throw new InvalidDataException($"{path}: user {u.Username}: module {code} is not in Modules");
            }
            return store;
        }

        public static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

        /// <summary>The day as the app's yyyyMMdd number.</summary>
        public static int DateInt(DateTime d) => d.Year * 10000 + d.Month * 100 + d.Day;

        /// <summary>The device's record, made on first contact.</summary>
        public Device DeviceOf(string deviceId)
        {
            deviceId = deviceId ?? "";
            if (!Devices.TryGetValue(deviceId, out var d)) Devices[deviceId] = d = new Device { Id = deviceId };
            return d;
        }

        /// <summary>The user logged in on that device, or null.</summary>
        public User UserOfDevice(string deviceId) =>
            deviceId != null && Devices.TryGetValue(deviceId, out var d) && d.UserCode != null ? Users.FirstOrDefault(u => u.Code == d.UserCode) : null;

        /// <summary>A user named by device id, user code or username.</summary>
        public User FindUser(string key) => UserOfDevice(key) ?? Users.FirstOrDefault(u => Same(u.Code, key) || Same(u.Username, key));

        public List<Modulo> ModulesOf(User u) => Modules.Where(m => u.Modules.Contains(m.Codice)).Select(m => new Modulo
        {
            Codice = m.Codice, Descrizione = m.Descrizione, Utente = u.Code, Valore = m.Valore, ValoreDefault = m.ValoreDefault,
            TipoValore = m.TipoValore, TipoModulo_int = m.TipoModulo_int, TipoModulo = (EnTipoAbilitazione)m.TipoModulo_int
        }).ToList();

        /// <summary>The device's own parameters, then the defaults it has not overridden.</summary>
        public List<DeviceParameter> ParametersOf(string deviceId)
        {
            var own = DeviceParameters.Where(p => p.DeviceId != null && p.DeviceId == deviceId).ToList();
            var defaults = DeviceParameters.Where(p => p.DeviceId == null && !own.Any(o => o.Name == p.Name && o.Funcion == p.Funcion));
            return own.Concat(defaults.Select(p => new DeviceParameter { Id = p.Id, Name = p.Name, Funcion = p.Funcion, Value = p.Value, DeviceId = deviceId })).ToList();
        }

        /// <summary>Compares dotted versions number by number ("2.10" > "2.9"); what is not a number counts as 0.</summary>
        public static int CompareVersions(string a, string b)
        {
            int[] Parts(string v) => (v ?? "").Split('.').Select(p => int.TryParse(new string(p.Trim().TakeWhile(char.IsDigit).ToArray()), out var n) ? n : 0).ToArray();
            var x = Parts(a);
            var y = Parts(b);
            for (int i = 0; i < Math.Max(x.Length, y.Length); i++)
            {
                int c = (i < x.Length ? x[i] : 0).CompareTo(i < y.Length ? y[i] : 0);
                if (c != 0) return c;
            }
            return 0;
        }
    }

    public class User
    {
        /// <summary>The resource code the app sends back as CodeUser / idRisorsaCollegata.</summary>
        public string Code { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Description { get; set; }
        public EnStatoUtente State { get; set; } = EnStatoUtente.Ready;
        /// <summary>The text the app shows for a state other than Ready and Suspended.</summary>
        public string StateText { get; set; }
        public int IdLanguage { get; set; } = 1;
        /// <summary>Names X of the UserLogin.Enable_X flags that are on, e.g. "Supervisione".</summary>
        public List<string> Flags { get; set; } = new List<string>();
        /// <summary>Codici of Store.Modules this user may use.</summary>
        public List<string> Modules { get; set; } = new List<string>();
    }

    public class AppVersion
    {
        public string Package { get; set; }
        public string Platform { get; set; }
        public string Newest { get; set; }
        /// <summary>Versions below this must update.</summary>
        public string Required { get; set; }
    }

    /// <summary>What a device sent: its last login (what GetDataLogin gives back), language, push token.</summary>
    public class Device
    {
        public string Id { get; set; }
        public string UserCode { get; set; }
        public string CompanyCode { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool SavePassword { get; set; }
        public int IdLanguage { get; set; }
        public string InfoDevice { get; set; }
        public string AppVersion { get; set; }
        public string Token { get; set; }
        public string PushToken { get; set; }
        public DateTime? LastLogin { get; set; }
    }

    public class LogEntry
    {
        public DateTime When { get; set; }
        public string DeviceId { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
        public string CompanyCode { get; set; }
        public string User { get; set; }
    }

    public class PageVisit
    {
        public string Id { get; set; }
        public string DeviceId { get; set; }
        public string Page { get; set; }
        public string User { get; set; }
        public string CompanyCode { get; set; }
        public DateTime Start { get; set; }
        public DateTime? End { get; set; }
    }
}
