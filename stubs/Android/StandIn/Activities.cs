// Stand-in for Android's activity manager and for the outside apps the app hands intents to: it creates
// activities from intents (explicit, or matched against the [IntentFilter]s of the loaded activity classes),
// runs their lifecycle on the UI thread, keeps the back stack, honours SingleTask/SingleTop/ClearTop/
// ReorderToFront, delivers results; it starts services and delivers push messages. The camera and the
// gallery ask the screen for a file; other outside intents (browser, dialer, maps, store, installer) are
// written to the screen's log. Also the phone's settings and folders (Phone). Host side (namespace StandIn).
using System;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Gcm;
using Bundle = Android.OS.Bundle;

namespace StandIn
{
    public static class Phone
    {
        // The app's files folder (Android's Environment.SpecialFolder.Personal): GALTAZA_DATA_DIR, else <temp>/galtaza-device.
        public static string Personal { get; set; } = Environment.GetEnvironmentVariable("GALTAZA_DATA_DIR") ?? Path.Combine(Path.GetTempPath(), "galtaza-device");
        // The shared storage ("/sdcard"): Pictures and the like.
        public static string External => Path.Combine(Personal, "sdcard");
        public static string PackageName { get; set; } = "com.RenbeRex.GaltaZa";
        public static string VersionName { get; set; } = Environment.GetEnvironmentVariable("GALTAZA_APP_VERSION") ?? "1.0";
        public static string Language { get; set; } = Environment.GetEnvironmentVariable("GALTAZA_LANGUAGE") ?? "it";
        public static string DeviceId { get; set; } = Environment.GetEnvironmentVariable("GALTAZA_DEVICE_ID") ?? "device-standin-1";
        // False: the phone has no active network (ConnectivityManager.ActiveNetworkInfo is null).
        public static bool Online { get; set; } = true;
        // Where the phone is (the last fix Google Play services give); null until the device sets it.
        public static Android.Locations.Location Location { get; set; }

        // Makes the folders, points Environment.SpecialFolder.Personal (Documents on .NET) at Personal, and
        // gives the app the phone's language as its culture, as Android does.
        public static void Prepare()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(Language);
            Directory.CreateDirectory(Personal);
            Directory.CreateDirectory(External);
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Path.GetFullPath(Personal));
        }
    }

    public static class Activities
    {
        sealed class ApplicationContext : ContextWrapper { }

        internal static readonly Context AppContext = new ApplicationContext();
        static readonly List<Activity> stack = new List<Activity>();
        static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();

        public static IReadOnlyList<Activity> Stack { get { lock (stack) return stack.ToArray(); } }
        public static Activity Top { get { lock (stack) return stack.LastOrDefault(); } }

        // Starts the app as the launcher does (MAIN intent to the given activity) and waits for its OnResume.
        public static Activity Launch(Type mainActivity)
        {
            Phone.Prepare();
            MainThread.Run(() => Open(new Intent(AppContext, mainActivity).SetAction(Intent.ActionMain), mainActivity, null, -1));
            return Top;
        }

        // The back key: closes the newest Android dialog if one is showing, else goes to the top activity.
        public static void Back() => MainThread.Run(() =>
        {
            var dialog = DeviceScreen.Prompts.LastOrDefault(p => p.Back != null);
            if (dialog != null) dialog.Back();
            else Top?.OnBackPressed();
        });

        // A push message (GCM) with the given fields, handed to the app's GcmListenerService on a worker thread.
        public static Task Push(IDictionary<string, string> data, string from = "gcm")
        {
            var type = ActivityTypes(typeof(GcmListenerService)).FirstOrDefault() ?? throw new InvalidOperationException("No GcmListenerService is loaded.");
            var bundle = new Bundle();
            foreach (var pair in data) bundle.PutString(pair.Key, pair.Value);
            return Task.Run(() =>
            {
                var service = (GcmListenerService)Activator.CreateInstance(type);
                service.OnCreate();
                service.OnMessageReceived(from, bundle);
                service.OnDestroy();
            });
        }

        // Android ends the app's process: its activities go without callbacks, its services are destroyed,
        // the screen is cleared and Xamarin.Forms forgets the process' state, so that the next Launch
        // starts the app as in a new process (the app's own static fields keep what they hold).
        public static void KillProcess() => MainThread.Run(() =>
        {
            lock (stack) stack.Clear();
            Service[] running;
            lock (services) { running = services.Values.ToArray(); services.Clear(); }
            foreach (var service in running) service.OnDestroy();
            Android.Nfc.NfcAdapter.ForegroundActivity = null;
            DeviceScreen.Clear();
            Xamarin.Forms.FormsScreen.Reset();
        });

        internal static void FinishAll()
        {
            foreach (var activity in Stack) activity.Finish();
        }

        // Context.StartActivity / StartActivityForResult: resolved now (throws ActivityNotFoundException as
        // Android does), carried out after the current UI work.
        internal static void Start(Context from, Intent intent, int requestCode)
        {
            var caller = from as Activity;
            var type = Resolve(intent);
            if (type != null) MainThread.Post(() => Open(intent, type, caller, requestCode));
            else Outside(caller, intent, requestCode);
        }

        internal static Type Resolve(Intent intent)
        {
            if (intent.Component != null) return intent.Component;
            foreach (var type in ActivityTypes(typeof(Activity)))
                foreach (var filter in type.GetCustomAttributes<IntentFilterAttribute>())
                    if (Matches(filter, intent)) return type;
            return null;
        }

        static bool Matches(IntentFilterAttribute filter, Intent intent)
        {
            if (!filter.Actions.Contains(intent.Action)) return false;
            if (filter.DataMimeType == null && filter.DataScheme == null) return intent.Type == null && intent.Data == null;
            if (filter.DataMimeType != null && !string.Equals(filter.DataMimeType, intent.Type, StringComparison.OrdinalIgnoreCase)) return false;
            if (filter.DataScheme != null && !string.Equals(filter.DataScheme, intent.Data?.Scheme, StringComparison.OrdinalIgnoreCase)) return false;
            return filter.DataHost == null || string.Equals(filter.DataHost, intent.Data?.Host, StringComparison.OrdinalIgnoreCase);
        }

        static IEnumerable<Type> ActivityTypes(Type baseType)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!assembly.GetReferencedAssemblies().Any(a => a.Name == "Android.Stub")) continue;
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types)
                    if (baseType.IsAssignableFrom(type) && !type.IsAbstract) yield return type;
            }
        }

        // Brings up an activity of the given class for the intent, or hands the intent to a running one.
        internal static void Open(Intent intent, Type type, Activity caller, int requestCode)
        {
            var mode = type.GetCustomAttribute<ActivityAttribute>()?.LaunchMode ?? LaunchMode.Multiple;
            var flags = intent.Flags;
            var top = Top;
            Activity existing;
            lock (stack) existing = stack.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
            bool singleTop = mode == LaunchMode.SingleTop || flags.HasFlag(ActivityFlags.SingleTop);
            if (existing != null && (mode == LaunchMode.SingleTask || mode == LaunchMode.SingleInstance || flags.HasFlag(ActivityFlags.ReorderToFront)
                || (singleTop && (existing == top || flags.HasFlag(ActivityFlags.ClearTop)))))
            {
                if (mode == LaunchMode.SingleTask || flags.HasFlag(ActivityFlags.ClearTop)) CloseAbove(existing);
                else lock (stack) { stack.Remove(existing); stack.Add(existing); }
                if (top != null && top != existing) Pause(top);
                Pause(existing);
                existing.OnNewIntent(intent);
                Resume(existing);
                if (top != null && top != existing && !top.Destroyed) Stop(top);
                return;
            }
            if (existing != null && flags.HasFlag(ActivityFlags.ClearTop))
            {
                CloseAbove(existing);
                Close(existing, false);
                top = Top;
            }
            var activity = (Activity)Activator.CreateInstance(type, true);
            activity.Intent = intent;
            if (requestCode >= 0) { activity.Caller = caller; activity.RequestCode = requestCode; }
            if (top != null) Pause(top);
            lock (stack) stack.Add(activity);
            activity.OnCreate(null);
            if (activity.IsFinishing) return;
            Resume(activity);
            if (top != null) Stop(top);
        }

        static void CloseAbove(Activity activity)
        {
            foreach (var above in Stack.SkipWhile(a => a != activity).Skip(1).Reverse()) Close(above, false);
        }

        // The end of Finish(): OnPause, result to the caller, the activity below back on screen, OnStop, OnDestroy.
        internal static void Close(Activity activity, bool resumeBelow = true)
        {
            if (activity.Destroyed) return;
            bool wasTop = activity == Top;
            Pause(activity);
            lock (stack) stack.Remove(activity);
            if (activity.Caller != null && !activity.Caller.Destroyed)
                activity.Caller.OnActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            var below = Top;
            if (resumeBelow && wasTop && below != null && !below.IsFinishing) Resume(below);
            Stop(activity);
            activity.Destroyed = true;
            activity.OnDestroy();
        }

        static void Pause(Activity a)
        {
            if (!a.Resumed) return;
            a.Resumed = false;
            a.OnPause();
        }

        static void Resume(Activity a)
        {
            if (!a.Started)
            {
                if (a.Stopped) a.OnRestart();
                a.Started = true;
                a.OnStart();
            }
            if (a.Resumed) return;
            a.Resumed = true;
            a.OnResume();
            a.OnPostResume();
        }

        static void Stop(Activity a)
        {
            Pause(a);
            if (!a.Started) return;
            a.Started = false;
            a.Stopped = true;
            a.OnStop();
        }

        // Intents no activity of the app takes: the camera and the gallery ask the screen for a file; a
        // standard Android action goes to the log as another app's; anything else is not found.
        static void Outside(Activity caller, Intent intent, int requestCode)
        {
            var title = intent.GetStringExtra(Intent.ExtraTitle);
            if (intent.Action == Intent.ActionChooser) intent = (Intent)intent.Get(Intent.ExtraIntent);
            switch (intent.Action)
            {
                case Android.Provider.MediaStore.ActionImageCapture:
                    AskFile("camera", title ?? "Take a photo", caller, requestCode, path => { SavePhoto(path, intent.Get(Android.Provider.MediaStore.ExtraOutput)); return new Intent(); });
                    return;
                case Intent.ActionGetContent:
                    AskFile("gallery", title ?? "Pick a picture", caller, requestCode, path => new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(path))));
                    return;
            }
            if (intent.Action == null || !intent.Action.StartsWith("android.")) throw new ActivityNotFoundException("No Activity found to handle " + intent);
            DeviceScreen.Write("intent: " + intent);
            if (caller != null && requestCode >= 0) MainThread.Post(() => caller.OnActivityResult(requestCode, Result.Canceled, null));
        }

        static void AskFile(string kind, string title, Activity caller, int requestCode, Func<string, Intent> result)
        {
            DeviceScreen.Ask(kind, title, "path of a file").ContinueWith(t => MainThread.Post(() =>
            {
                bool ok = !string.IsNullOrWhiteSpace(t.Result);
                var data = ok ? result(t.Result.Trim()) : null;
                if (caller == null || requestCode < 0 || caller.Destroyed) return;
                Pause(caller);
                caller.OnActivityResult(requestCode, ok ? Result.Ok : Result.Canceled, data);
                if (caller == Top) Resume(caller);
            }));
        }

        // The camera app stores the photo where the intent's "output" says (a media row, a folder or a file).
        static void SavePhoto(string source, object output)
        {
            if (output is Android.Net.Uri uri && uri.Scheme == "content") { ContentResolver.Instance.Write(uri, File.ReadAllBytes(source)); return; }
            var target = (output as Android.Net.Uri)?.Path ?? output as string;
            if (target == null) return;
            if (Directory.Exists(target)) target = Path.Combine(target, "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmssfff") + (Path.GetExtension(source) is var e && e != "" ? e : ".jpg"));
            File.Copy(source, target, true);
            File.SetLastWriteTime(target, DateTime.Now);
        }

        internal static ComponentName StartService(Intent intent)
        {
            var type = intent.Component ?? throw new Java.Lang.IllegalArgumentException("Service Intent must be explicit: " + intent);
            MainThread.Post(() =>
            {
                Service service;
                bool created;
                lock (services)
                {
                    created = !services.TryGetValue(type, out service);
                    if (created) services[type] = service = (Service)Activator.CreateInstance(type, true);
                }
                if (created) service.OnCreate();
                service.OnStartCommand(intent, 0, 1);
            });
            return new ComponentName(Phone.PackageName, type.FullName);
        }
    }
}
