// Stand-in for Mono.Android's Android.Content (Context, Intent, IntentFilter and friends), Android.Content.PM
// and Android.Content.Res: the members the app calls. Starting an activity or a service goes to
// StandIn.Activities, which plays Android's activity manager.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Android.Views;
using StandIn;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";

        public virtual Context ApplicationContext => Activities.AppContext;
        public virtual string PackageName => Phone.PackageName;
        public virtual PackageManager PackageManager => new PackageManager();
        public virtual Resources Resources => new Resources();
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
        public virtual Java.IO.File FilesDir => new Java.IO.File(Phone.Personal);

        public virtual Java.IO.File GetExternalFilesDir(string type)
        {
            var dir = System.IO.Path.Combine(Phone.External, "Android", "data", Phone.PackageName, "files", type ?? "");
            System.IO.Directory.CreateDirectory(dir);
            return new Java.IO.File(dir);
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case NotificationService: return NotificationManager.Instance;
                case ConnectivityService: return new Android.Net.ConnectivityManager();
                // Only the notification and connectivity names give a service here. Any other name
                // gives null, whereas Android returns a service for each name it knows, such as
                // the location or window service.
                default: return null;
            }
        }

        // Every permission the app asks for is granted on this phone.
        public virtual Permission CheckSelfPermission(string permission) => Permission.Granted;
        /// <summary>
        /// Does nothing here; on Android, SetTheme changes the theme that views created afterwards
        /// use.
        /// </summary>
        public virtual void SetTheme(int resid) { }
        public virtual void StartActivity(Intent intent) => Activities.Start(this, intent, -1);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual ComponentName StartService(Intent service) => Activities.StartService(service);
    }

    public class ContextWrapper : Context
    {
        /// <summary>
        /// Always gives the app-wide context, whereas Android's ContextWrapper returns the context
        /// it was built around.
        /// </summary>
        public Context BaseContext => Activities.AppContext;
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public string PackageName { get; }
        public string ClassName { get; }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 0x8000,
        ReorderToFront = 0x20000,
        ClearTop = 0x4000000,
        NewTask = 0x10000000,
        SingleTop = 0x20000000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        Dictionary<string, object> extras = new Dictionary<string, object>();
        internal System.Type Component;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, System.Type type) { Component = type; }

        public string Action { get; private set; }
        public Android.Net.Uri Data { get; private set; }
        public string DataString => Data?.ToString();
        public string Type { get; private set; }
        public string Package { get; private set; }
        public ActivityFlags Flags { get; private set; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);

        public string GetStringExtra(string name) => Get(name) as string;
        public string[] GetStringArrayExtra(string name) => Get(name) as string[];
        public int GetIntExtra(string name, int defaultValue) => Get(name) is int i ? i : defaultValue;
        public IParcelable GetParcelableExtra(string name) => Get(name) as IParcelable;
        public IParcelable[] GetParcelableArrayExtra(string name) => Get(name) as IParcelable[];

        public static Intent CreateChooser(Intent target, string title) =>
            new Intent(ActionChooser).Put(ExtraIntent, target).PutExtra(ExtraTitle, title);

        internal Intent Put(string name, object value) { extras[name] = value; return this; }
        internal object Get(string name) => extras.TryGetValue(name, out var value) ? value : null;

        internal Intent Copy()
        {
            var copy = (Intent)MemberwiseClone();
            copy.extras = new Dictionary<string, object>(extras);
            return copy;
        }

        public override string ToString() =>
            "Intent {" + (Action != null ? " act=" + Action : "") + (Data != null ? " dat=" + Data : "") + (Type != null ? " typ=" + Type : "")
            + (Package != null ? " pkg=" + Package : "") + (Component != null ? " cmp=" + Component.Name : "")
            + (extras.Count > 0 ? " extras=" + string.Join(",", extras.Keys) : "") + " }";
    }

    // The class (the [IntentFilter] attribute is Android.App.IntentFilterAttribute).
    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action) { Action = action; }
        internal string Action { get; }
    }

    public class ContentValues : Java.Lang.Object { }

    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
        int rows;
        // The media rows' contents, by content:// address.
        readonly System.Collections.Concurrent.ConcurrentDictionary<string, byte[]> contents = new System.Collections.Concurrent.ConcurrentDictionary<string, byte[]>();

        // A new, empty media row: its content:// address.
        public Android.Net.Uri Insert(Android.Net.Uri url, ContentValues values)
        {
            // The values are ignored and the new row starts with no bytes, whereas Android hands
            // the values to the content provider that owns the address.
            var uri = Android.Net.Uri.Parse(url + "/" + System.Threading.Interlocked.Increment(ref rows));
            contents[uri.ToString()] = new byte[0];
            return uri;
        }

        public System.IO.Stream OpenInputStream(Android.Net.Uri uri) =>
            contents.TryGetValue(uri.ToString(), out var data) ? new System.IO.MemoryStream(data, false) : throw new System.IO.FileNotFoundException(uri.ToString());

        /// <summary>
        /// The where clause and its arguments are ignored, so only the row at exactly this address
        /// is removed. Android passes them to the provider, which may delete several rows.
        /// </summary>
        public int Delete(Android.Net.Uri url, string where, string[] selectionArgs) => contents.TryRemove(url.ToString(), out _) ? 1 : 0;

        // What an app writing into the row (the camera) stores there.
        internal void Write(Android.Net.Uri uri, byte[] data) => contents[uri.ToString()] = data;
    }

    public class DialogClickEventArgs : EventArgs
    {
        internal DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class DialogKeyEventArgs : EventArgs
    {
        internal DialogKeyEventArgs(Keycode keyCode) { KeyCode = keyCode; }
        public Keycode KeyCode { get; }
        public bool Handled { get; set; }
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    [Flags]
    public enum PackageInfoFlags { Activities = 1 }

    public enum Permission { Denied = -1, Granted = 0 }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        // The installed app's version: StandIn.Phone.VersionName.
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo { VersionName = Phone.VersionName };
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics => new Android.Util.DisplayMetrics();
    }
}
