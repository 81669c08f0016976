// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android.dll, which only loads on
// Android): Forms.Init and Forms.Context, FormsApplicationActivity.LoadApplication, and in their place the
// desktop services Xamarin.Forms needs: Device.PlatformServices on the UI thread (StandIn.MainThread),
// Device.Info of a 360x640 phone, the system styles, alerts and action sheets answered on
// StandIn.DeviceScreen, and pages that become visible made platform-enabled and sent Appearing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using StandIn;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static bool ready;

        // The activity given to Init.
        public static global::Android.Content.Context Context { get; internal set; }

        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            MainThread.Start();
            Phone.Prepare();
            Context = activity;
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            if (ready) return;
            ready = true;
            Device.PlatformServices = new PhonePlatformServices();
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Forms), Page.AlertSignalName, (page, args) =>
                Ask("alert", args.Title, args.Message, args.Cancel, new[] { args.Accept, args.Cancel })
                    .ContinueWith(t => args.SetResult(args.Accept != null && t.Result == args.Accept)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(typeof(Forms), Page.ActionSheetSignalName, (page, args) =>
                Ask("actionsheet", args.Title, null, args.Cancel, (args.Buttons ?? new string[0]).Concat(new[] { args.Cancel, args.Destruction }).ToArray())
                    .ContinueWith(t => args.SetResult(t.Result)));
            MessagingCenter.Subscribe<Page, bool>(typeof(Forms), Page.BusySetSignalName, (page, on) =>
            {
                if (busy.TryGetValue(page, out var shown)) { busy.Remove(page); DeviceScreen.Dismiss(shown); }
                if (on) busy[page] = DeviceScreen.Show("progress", page.Title, "busy");
            });
        }

        static readonly Dictionary<Page, DeviceScreen.Prompt> busy = new Dictionary<Page, DeviceScreen.Prompt>();

        // The back key answers an alert or action sheet with its cancel button.
        static Task<string> Ask(string kind, string title, string message, string cancel, string[] options)
        {
            var prompt = DeviceScreen.Add(kind, title, message, true, options);
            prompt.Back = () => DeviceScreen.Answer(prompt, cancel);
            return prompt.Answered;
        }
    }

    sealed class PhoneInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(720, 1280);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 2;
    }

    sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var styles = new ResourceDictionary();
            foreach (var key in new[] { Device.Styles.TitleStyleKey, Device.Styles.SubtitleStyleKey, Device.Styles.BodyStyleKey,
                Device.Styles.ListItemTextStyleKey, Device.Styles.ListItemDetailTextStyleKey, Device.Styles.CaptionStyleKey })
                styles[key] = new Style(typeof(Label));
            return styles;
        }
    }

    sealed class PhonePlatformServices : IPlatformServices
    {
        static readonly HashSet<Timer> timers = new HashSet<Timer>();
        static readonly HttpClient http = new HttpClient();

        public bool IsInvokeRequired => !MainThread.IsCurrent;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => MainThread.Post(action);
        public Ticker CreateTicker() => new UiTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);
        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStore(Path.Combine(Phone.Personal, ".isolated-storage"));

        // Android opens an address with a VIEW intent.
        public void OpenUriAction(Uri uri) =>
            (Forms.Context ?? Activities.AppContext).StartActivity(new global::Android.Content.Intent(global::Android.Content.Intent.ActionView, global::Android.Net.Uri.Parse(uri.ToString())));

        // Runs the callback on the UI thread every `interval` while it returns true.
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => MainThread.Post(() =>
            {
                bool again = false;
                try { again = callback(); }
                finally
                {
                    if (again) timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else { lock (timers) timers.Remove(timer); timer.Dispose(); }
                }
            }));
            lock (timers) timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => Activities.FinishAll();

        // No measuring here: every native view asks for the same small size.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 40));

        sealed class UiTicker : Ticker
        {
            Timer timer;
            protected override void EnableTimer() => timer = new Timer(_ => MainThread.Post(() => SendSignals()), null, 16, 16);
            protected override void DisableTimer() { timer?.Dispose(); timer = null; }
        }
    }

    // Xamarin.Forms' application storage: a folder under the app's files folder.
    sealed class AppStore : IIsolatedStorageFile
    {
        readonly string root;
        public AppStore(string root) { this.root = root; Directory.CreateDirectory(root); }
        string Full(string path) => Path.Combine(root, path);
        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }

    // What a renderer would do for the pages on screen: the loaded application's main page and modal pages
    // (and the pages inside them) become platform-enabled, so alerts shown on them go out; the pages of the
    // top one get Appearing, those that leave the screen Disappearing. Checked after each piece of UI work.
    static class FormsScreen
    {
        static readonly MethodInfo enable = typeof(VisualElement).GetProperty("IsPlatformEnabled").GetSetMethod(true);
        static Application app;
        static List<Page> shown = new List<Page>();

        // A new process: no application, nothing shown, and Xamarin.Forms' DependencyService as before its
        // first use (it scans the loaded assemblies for [assembly: Dependency] again on the next Get).
        internal static void Reset()
        {
            app = null;
            shown = new List<Page>();
            DeviceScreen.Pages = shown.AsReadOnly();
            Application.SetCurrentApplication(null);
            Forms.Context = null;
            var service = typeof(DependencyService);
            lock (service.GetField("s_dependencyLock", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))
            {
                ((System.Collections.IList)service.GetField("DependencyTypes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
                ((System.Collections.IDictionary)service.GetField("DependencyImplementations", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
                service.GetField("s_initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            }
        }

        // The pages are checked once the UI work under way is done, as Android lays out (and Forms sends
        // Appearing) only after the activity's OnCreate and OnResume: a main page replaced there never appears.
        internal static void Attach(Application application)
        {
            app = application;
            Application.SetCurrentApplication(application);
            MainThread.AfterEach = Refresh;
        }

        static void Refresh()
        {
            var root = app?.MainPage;
            if (root == null) return;
            var modals = root.Navigation.ModalStack;
            foreach (var page in new[] { root }.Concat(modals).SelectMany(Inside))
                if (!page.IsPlatformEnabled) enable.Invoke(page, new object[] { true });
            var now = Inside(modals.Count > 0 ? modals[modals.Count - 1] : root).ToList();
            if (now.SequenceEqual(shown)) return;
            var gone = shown.Where(p => !now.Contains(p)).Reverse().ToList();
            shown = now;
            DeviceScreen.Pages = now.AsReadOnly();
            foreach (var page in gone) ((IPageController)page).SendDisappearing();
            foreach (var page in now) ((IPageController)page).SendAppearing();
        }

        // The page and the pages it shows, outermost first; a master-detail page shows its menu and its detail.
        static IEnumerable<Page> Inside(Page page)
        {
            for (; page != null; page = page is FlyoutPage f ? f.Detail : (page as IPageContainer<Page>)?.CurrentPage)
            {
                yield return page;
                if (page is FlyoutPage flyout && flyout.Flyout != null)
                    foreach (var inner in Inside(flyout.Flyout)) yield return inner;
            }
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    // Android's platform as the application's own navigation: it keeps the modal pages; the rest is for
    // a NavigationPage only, and refused here as Android refuses it.
    sealed class GlobalNavigation : INavigation
    {
        readonly List<Page> modals = new List<Page>();
        static InvalidOperationException Refused(string what) => new InvalidOperationException(what + " is not supported globally on Android, please use a NavigationPage.");
        public IReadOnlyList<Page> ModalStack => modals.ToList();
        public IReadOnlyList<Page> NavigationStack => new List<Page>();
        public Task PushModalAsync(Page page) => PushModalAsync(page, true);
        public Task PushModalAsync(Page page, bool animated) { modals.Add(page); return Task.CompletedTask; }
        public Task<Page> PopModalAsync() => PopModalAsync(true);
        public Task<Page> PopModalAsync(bool animated) { var page = modals[modals.Count - 1]; modals.RemoveAt(modals.Count - 1); return Task.FromResult(page); }
        public void RemovePage(Page page) => throw Refused("RemovePage");
        public void InsertPageBefore(Page page, Page before) => throw Refused("InsertPageBefore");
        public Task PushAsync(Page page) => throw Refused("PushAsync");
        public Task PushAsync(Page page, bool animated) => throw Refused("PushAsync");
        public Task<Page> PopAsync() => throw Refused("PopAsync");
        public Task<Page> PopAsync(bool animated) => throw Refused("PopAsync");
        public Task PopToRootAsync() => throw Refused("PopToRootAsync");
        public Task PopToRootAsync(bool animated) => throw Refused("PopToRootAsync");
    }

    public class FormsApplicationActivity : global::Android.App.Activity
    {
        Application application;
        bool appStarted;

        protected FormsApplicationActivity() { }

        // The application's pages become the screen (see FormsScreen); Application.Current is set. As
        // Android's platform does, a new main page starts with no modal page over it.
        protected void LoadApplication(Application application)
        {
            this.application = application ?? throw new ArgumentNullException(nameof(application));
            var navigation = (NavigationProxy)typeof(Application).GetProperty("NavigationProxy", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(application);
            navigation.Inner = new GlobalNavigation();
            application.PropertyChanged += (sender, e) =>
            {
                var navigation = e.PropertyName == nameof(Application.MainPage) ? application.MainPage?.Navigation : null;
                while (navigation?.ModalStack.Count > 0) navigation.PopModalAsync(false);
            };
            FormsScreen.Attach(application);
        }

        protected internal override void OnStart()
        {
            base.OnStart();
            if (application == null) return;
            if (appStarted) application.SendResume();
            else { appStarted = true; application.SendStart(); }
        }

        protected internal override void OnStop()
        {
            base.OnStop();
            application?.SendSleep();
        }

        // The activity on top shows its own application (another FormsApplicationActivity may have shown its own).
        protected internal override void OnResume()
        {
            base.OnResume();
            if (application != null) FormsScreen.Attach(application);
        }

        // Back goes to the Forms page on top first (its OnBackButtonPressed, a navigation page's pop); an
        // unhandled back closes a modal page, and with no modal page left closes the activity.
        public override void OnBackPressed()
        {
            var root = application?.MainPage;
            if (root != null)
            {
                var modals = root.Navigation.ModalStack;
                var top = modals.Count > 0 ? modals[modals.Count - 1] : root;
                if (top.SendBackButtonPressed()) return;
                if (modals.Count > 0) { root.Navigation.PopModalAsync(); return; }
            }
            base.OnBackPressed();
        }
    }
}
