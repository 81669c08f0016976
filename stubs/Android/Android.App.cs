// Stand-in for Mono.Android's Android.App: activities and services (their lifecycle is run by
// StandIn.Activities on the UI thread), the manifest attributes, dialogs, date/time pickers, fragments and
// notifications. A dialog, picker or notification appears on StandIn.DeviceScreen and takes its answer there.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public class Activity : ContextWrapper
    {
        readonly Dictionary<int, View> views = new Dictionary<int, View>();
        internal bool Started, Resumed, Stopped, Destroyed;
        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;

        public Intent Intent { get; set; }
        public bool IsFinishing { get; private set; }
        public FragmentManager FragmentManager => new FragmentManager(this);

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnRestart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPostResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() { }
        protected internal virtual void OnNewIntent(Intent intent) { }
        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();

        // As on Android, the activity goes away after the current UI work (OnPause, OnStop, OnDestroy).
        public void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            MainThread.Post(() => Activities.Close(this));
        }

        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void StartActivityForResult(Intent intent, int requestCode) => Activities.Start(this, intent, requestCode);
        /// <summary>
        /// Does nothing in this stub and no result callback follows, unlike Android, which shows
        /// the permission request and later calls OnRequestPermissionsResult.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode) { }

        public void RunOnUiThread(Action action)
        {
            if (MainThread.IsCurrent) action();
            else MainThread.Post(action);
        }

        // No layouts exist here: a view asked for by id is made once and kept.
        public void SetContentView(int layoutResID) { }
        public T FindViewById<T>(int id) where T : View
        {
            if (!views.TryGetValue(id, out var view)) views[id] = view = (View)Activator.CreateInstance(typeof(T), (Context)this);
            return (T)view;
        }
    }

    // As in Mono.Android, an activity's manifest attributes are its own: a subclass does not inherit them.
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataHost { get; set; }
        public string DataMimeType { get; set; }
        public string DataScheme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    public enum StartCommandResult { NotSticky = 2, Sticky = 1 }

    [Flags]
    public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

    public class Service : ContextWrapper
    {
        public virtual void OnCreate() { }
        public virtual void OnDestroy() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
    }

    // Handles each start on a worker thread, one at a time.
    public abstract class IntentService : Service
    {
        protected IntentService(string name) { }
        protected internal abstract void OnHandleIntent(Intent intent);

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                try { lock (this) OnHandleIntent(intent); }
                catch (Exception e) { MainThread.Report(e); }
            });
            return StartCommandResult.NotSticky;
        }
    }

    public class Dialog : Java.Lang.Object
    {
        DeviceScreen.Prompt prompt;
        internal string Title, Message;
        internal bool Cancelable = true;

        public Dialog(Context context) { }

        public event EventHandler ShowEvent;
        public event EventHandler<DialogKeyEventArgs> KeyPress;

        public bool IsShowing => prompt != null;
        public void SetTitle(string title) => Title = title;
        public void SetCancelable(bool flag) => Cancelable = flag;
        /// <summary>
        /// In this stub Hide is a full Dismiss that takes the prompt off the screen; Android's hide
        /// only makes the window invisible without dismissing the dialog.
        /// </summary>
        public void Hide() => Dismiss();

        public void Dismiss()
        {
            var shown = prompt;
            prompt = null;
            DeviceScreen.Dismiss(shown);
        }

        public void Show()
        {
            if (prompt != null) return;
            Present();
            MainThread.Post(() => ShowEvent?.Invoke(this, EventArgs.Empty));
        }

        void Present()
        {
            var shown = prompt = DeviceScreen.Add(Kind, Title, Message, Buttons.Length > 0 || Kind.EndsWith("picker"), Buttons);
            shown.Back = () => DeviceScreen.Answer(shown, "back");
            shown.Answered.ContinueWith(t => MainThread.Post(() => Answered(shown, t.Result)));
        }

        internal virtual string Kind => "dialog";
        internal virtual string[] Buttons => new string[0];
        internal virtual bool Choose(string answer) => false;

        // A button's text clicks it (a picker takes its value); anything else is the back key. Taken off the
        // screen without an answer, the dialog is no longer showing.
        void Answered(DeviceScreen.Prompt shown, string answer)
        {
            if (shown != prompt) return;
            prompt = null;
            if (answer == null || Choose(answer)) return;
            var key = new DialogKeyEventArgs(Keycode.Back);
            KeyPress?.Invoke(this, key);
            if (!key.Handled && !Cancelable && prompt == null) Present();
        }
    }

    public class AlertDialog : Dialog
    {
        string button;
        EventHandler<DialogClickEventArgs> handler;

        protected AlertDialog(Context context) : base(context) { }

        public void SetMessage(string message) => Message = message;

        // The positive button (Android's BUTTON_POSITIVE, -1).
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) { button = text; this.handler = handler; }

        internal override string[] Buttons => button == null ? new string[0] : new[] { button };

        internal override bool Choose(string answer)
        {
            if (answer != button) return false;
            handler?.Invoke(this, new DialogClickEventArgs(-1));
            return true;
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            public Builder(Context context) { this.context = context; }
            public AlertDialog Create() => new AlertDialog(context);
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        internal override string Kind => "progress";
    }

    // Answered with a date such as 2024-05-31 (or 31/05/2024).
    public class DatePickerDialog : AlertDialog
    {
        readonly IOnDateSetListener listener;

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context)
        {
            this.listener = listener;
            Title = "Date";
            Message = new DateTime(year, month + 1, dayOfMonth).ToString("yyyy-MM-dd");
        }

        internal override string Kind => "datepicker";

        internal override bool Choose(string answer)
        {
            if (!DateTime.TryParseExact(answer.Trim(), new[] { "yyyy-MM-dd", "d/M/yyyy", "dd/MM/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                return false;
            // The listener gets null as its view, where Android passes the dialog's DatePicker.
            listener.OnDateSet(null, date.Year, date.Month - 1, date.Day);
            return true;
        }

        public interface IOnDateSetListener
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }

    // Answered with a time such as 14:30.
    public class TimePickerDialog : AlertDialog
    {
        readonly IOnTimeSetListener listener;

        /// <summary>
        /// is24HourView is ignored here: the time is always shown as 24-hour hh:mm, while Android
        /// uses the flag to choose the picker's clock.
        /// </summary>
        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            this.listener = listener;
            Title = "Time";
            Message = new TimeSpan(hourOfDay, minute, 0).ToString(@"hh\:mm");
        }

        internal override string Kind => "timepicker";

        internal override bool Choose(string answer)
        {
            if (!TimeSpan.TryParseExact(answer.Trim(), new[] { @"h\:mm", @"hh\:mm" }, CultureInfo.InvariantCulture, out var time) || time.TotalHours >= 24)
                return false;
            // As for dates, the view passed to the listener is null rather than the dialog's
            // TimePicker.
            listener.OnTimeSet(null, time.Hours, time.Minutes);
            return true;
        }

        public interface IOnTimeSetListener
        {
            void OnTimeSet(TimePicker view, int hourOfDay, int minute);
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal readonly Activity Activity;
        internal FragmentManager(Activity activity) { Activity = activity; }
    }

    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => null;

        public void Show(FragmentManager manager, string tag)
        {
            Activity = manager.Activity;
            Dialog = OnCreateDialog(null);
            Dialog?.Show();
        }

        public void Dismiss() => Dialog?.Dismiss();
    }

    public enum NotificationDefaults { Sound = 1, Vibrate = 2, Lights = 4, All = -1 }

    public class Notification : Java.Lang.Object
    {
        internal string Title, Text;
        internal bool AutoCancel;
        internal PendingIntent ContentIntent;

        public abstract class Style : Java.Lang.Object
        {
            internal string Text;
        }

        public class BigTextStyle : Style
        {
            public BigTextStyle BigText(string cs) { Text = cs; return this; }
        }

        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();
            string bigText;

            public Builder(Context context) { }
            /// <summary>
            /// The icon, defaults and sound are ignored in this stub; on Android they set how the
            /// notification looks and alerts.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetStyle(Style style) { bigText = style?.Text; return this; }
            public Builder SetAutoCancel(bool autoCancel) { n.AutoCancel = autoCancel; return this; }
            public Builder SetDefaults(NotificationDefaults defaults) => this;
            public Builder SetSound(Android.Net.Uri sound) => this;
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            /// <summary>
            /// When a BigTextStyle was set, its text replaces the content text. Android keeps both
            /// and shows the big text only when the notification is expanded.
            /// </summary>
            public Notification Build() => new Notification { Title = n.Title, Text = bigText ?? n.Text, AutoCancel = n.AutoCancel, ContentIntent = n.ContentIntent };
        }
    }

    // A notification is a "notification" prompt with the option "open": answering "open" fires its
    // content intent, any other answer clears it.
    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();
        readonly Dictionary<int, DeviceScreen.Prompt> shown = new Dictionary<int, DeviceScreen.Prompt>();

        public void Notify(int id, Notification notification)
        {
            DeviceScreen.Prompt old;
            var prompt = DeviceScreen.Add("notification", notification.Title, notification.Text, false, "open");
            lock (shown)
            {
                shown.TryGetValue(id, out old);
                shown[id] = prompt;
            }
            DeviceScreen.Dismiss(old);
            prompt.Answered.ContinueWith(t =>
            {
                lock (shown) if (shown.TryGetValue(id, out var p) && p == prompt) shown.Remove(id);
                if (t.Result == "open") notification.ContentIntent?.Send();
            });
        }

        public void CancelAll()
        {
            DeviceScreen.Prompt[] all;
            lock (shown) { all = shown.Values.ToArray(); shown.Clear(); }
            foreach (var p in all) DeviceScreen.Dismiss(p);
        }
    }

    [Flags]
    public enum PendingIntentFlags { Immutable = 0x4000000, UpdateCurrent = 0x8000000, OneShot = 0x40000000 }

    public class PendingIntent : Java.Lang.Object
    {
        readonly Context context;
        internal readonly Intent Intent;
        PendingIntent(Context context, Intent intent) { this.context = context; Intent = intent; }

        /// <summary>
        /// requestCode and flags are ignored here, so every call makes a new PendingIntent around
        /// the given Intent. Android uses them to match existing pending intents, and UpdateCurrent
        /// replaces the extras of a match.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent(context, intent);

        public void Send() => Activities.Start(context, Intent.Copy(), -1);
    }
}
