/*
 * Android side of the shared ISystemUtility contract, registered with the Xamarin.Forms
 * DependencyService, that turns cross-platform requests into intents, dialogs, started services
 * and permission checks. Nearly every member works through the static mainActivity, so that field
 * must hold a live activity before those calls run. The other static activity slots are only ever
 * finished here, never started. Progress dialogs live in two static fields shared by every
 * instance, so an open call and its matching close may come from different instances. Photo and
 * signature capture park their callback in a static field on the target activity before starting
 * it, and TakePhotoActivity later invokes its callback with the encoded JPEG.
 */
using Android.App;
using Android.Content;
using Android.Provider;
using RenbeRex.GaltaZa.BL.Dependency;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Droid;
using RenbeRex.GaltaZa.MasterDetail;
using NGraphics;
using System;
using System.Collections.Generic;
using System.IO;
using Android.OS;
using Xamarin.Forms;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using RenbeRex.ZenteniaMobile.Model;
using System.Threading;
using RenbeRex.GaltaZa.Pages;
using RenbeRex.GaltaZa.Droid.viewerImage;
using System.Linq;
using Xamarin.Forms.Platform.Android;
using LocationGPS = RenbeRex.Global.Model.LocationGPS;

[assembly: Xamarin.Forms.Dependency(typeof(RenbeRex.GaltaZa.Droid.SystemUtility))]

namespace RenbeRex.GaltaZa.Droid
{
    /// <summary>
    /// Its only instance state is the NGraphics platform object. All activity references and
    /// dialogs are static and are shared by every instance the DependencyService creates.
    /// </summary>
    public class SystemUtility : ISystemUtility
    {


        /// <summary>
        /// ExitApp finishes each activity in this list one by one; a null list is skipped.
        /// </summary>
        public static List<MainActivity> activities;
        public static LoadingPageActivity loadingPage { get; set; }

        /// <summary>
        /// Passed as the browser application-id extra in the non-newtab path of
        /// OpenExternalBrowser, which identifies the calling app to the browser.
        /// </summary>
        public static string PakageName { get; set; }
        /// <summary>
        /// Service name handed to GetSystemService in GetConnectivityInfo. The result is cast to
        /// ConnectivityManager, so this must name the connectivity service.
        /// </summary>
        public static string ConnectivityService { get; set; }
        /// <summary>
        /// pdialog is shared by Loading, LoadingDialog and Loading_close. pdialogLoadingPage is
        /// used only by OpenLoadingPage and CloseLoadingPage, so the two kinds of dialog open and
        /// close independently.
        /// </summary>
        private static ProgressDialog pdialog;
        private static ProgressDialog pdialogLoadingPage;
        /// <summary>
        /// mainActivity is the context for almost every intent and dialog in this class. The other
        /// three are only finished: by FinishActivity, and by ExitApp for every one except
        /// mainActivityNotification.
        /// </summary>
        public static MainActivity mainActivity;
        public static MainActivity mainActivityNotification;
        public static MainActivity mainActivityNotificationSplash;
        public static MainActivity mainActivityNfc;
        /// <summary>
        /// Created once in the constructor, then returned by GetPlatform and used by GetCanvas.
        /// </summary>
        private readonly AndroidPlatform _platform;
        public SystemUtility()
        {
            _platform = new NGraphics.AndroidPlatform();
        }
        #region ISystemUtility

        /// <summary>
        /// Each listed activity gets its own try, so one failure does not stop the rest. The main,
        /// splash and NFC slots share a single try, so an exception on one skips those after it.
        /// Each of those three is finished and then has its own ExitApp called.
        /// </summary>
        public void ExitApp()
        {
            if (activities != null)
            {
                foreach (var act in activities)
                {
                    try
                    {
                        act.Finish();
                    }
                    catch (Exception)
                    { }
                }
            }
            try
            {
                if (mainActivity != null)
                {
                    mainActivity.Finish();
                    mainActivity.ExitApp();
                }
                if (mainActivityNotificationSplash != null)
                {
                    mainActivityNotificationSplash.Finish();
                    mainActivityNotificationSplash.ExitApp();
                }
                if (mainActivityNfc != null)
                {
                    mainActivityNfc.Finish();
                    mainActivityNfc.ExitApp();
                }
            }
            catch (Exception)
            { }


        }

        public void FinishActivity()
        {
            FinishActivity(EnTypeActivity.Tutti);
        }

        /// <summary>
        /// Each enum value selects one slot and Tutti selects all four. For example, NFC finishes
        /// only mainActivityNfc, and NessunaNotifca finishes only mainActivity. Unlike ExitApp,
        /// this neither calls ExitApp on the activities nor touches the activities list; null slots
        /// are skipped.
        /// </summary>
        public void FinishActivity(EnTypeActivity activity)
        {
            if (activity == EnTypeActivity.Tutti || activity == EnTypeActivity.NessunaNotifca)
            {
                if (mainActivity != null)
                {
                    mainActivity.Finish();

                }
            }
            if (activity == EnTypeActivity.Tutti || activity == EnTypeActivity.NotificaApp)
            {
                if (mainActivityNotification != null)
                {
                    mainActivityNotification.Finish();
                }
            }
            if (activity == EnTypeActivity.Tutti || activity == EnTypeActivity.DaNotificaMessaggio)
            {
                if (mainActivityNotificationSplash != null)
                {
                    mainActivityNotificationSplash.Finish();
                }
            }
            if (activity == EnTypeActivity.Tutti || activity == EnTypeActivity.NFC)
            {
                if (mainActivityNfc != null)
                {
                    mainActivityNfc.Finish();
                }
            }

        }

        public void importPhoto(string url)
        {

        }
        public void importSignature(string url)
        {

        }
        /// <summary>
        /// Appends "|OPEN:true" to the notification string in the NOTIFICATION extra and starts a
        /// new MainActivity. The start is issued before ExitApp finishes mainActivity, whose
        /// context the intent uses.
        /// </summary>
        public void NewIntentNotification(string NotificationString)
        {
            var intent = new Intent(mainActivity, typeof(MainActivity));
            intent.PutExtra("NOTIFICATION", NotificationString + "|OPEN:true");

            mainActivity.StartActivity(intent);
            ExitApp();
        }
        /// <summary>
        /// Carries the same extra as NewIntentNotification. ReorderToFront brings an existing
        /// MainActivity forward instead of stacking a new one, and nothing is finished.
        /// </summary>
        public void IntentNotificationResume(string NotificationString)
        {
            var intent = new Intent(mainActivity, typeof(MainActivity));
            intent.PutExtra("NOTIFICATION", NotificationString + "|OPEN:true");
            intent.SetFlags(ActivityFlags.ReorderToFront);
            mainActivity.StartActivity(intent);
        }

        public void OpenExternalBrowser(string url)
        {
            OpenExternalBrowser(url, false);
        }

        public void OpenExternalBrowser(string url, bool newtab)
        {
            if (!url.StartsWith("http"))
                url = "http://" + url;

            Intent browserIntent = null;
            Android.Net.Uri uri = Android.Net.Uri.Parse(url);
            // The newtab path sends a plain view intent. The other path also sets ReorderToFront
            // and the PakageName application-id extra.
            if (newtab)
            {
                browserIntent = new Intent(Intent.ActionView);
                browserIntent.SetData(uri);
                browserIntent.SetPackage("com.android.chrome");
                try
                {
                    mainActivity.StartActivity(browserIntent);
                }
                catch (Android.Content.ActivityNotFoundException)
                {
                    browserIntent.SetPackage(null);
                    mainActivity.StartActivity(browserIntent);
                }

            }
            else
            {
                browserIntent = new Intent(Intent.ActionView);
                browserIntent.SetPackage("com.android.chrome");
                browserIntent.SetFlags(ActivityFlags.ReorderToFront);
                browserIntent.PutExtra(Android.Provider.Browser.ExtraApplicationId, PakageName);
                browserIntent.SetData(uri);
                try
                {
                    mainActivity.StartActivity(browserIntent);
                }
                catch (Android.Content.ActivityNotFoundException)
                {
                    browserIntent.PutExtra(Android.Provider.Browser.ExtraApplicationId, PakageName);
                    browserIntent.SetPackage(null);
                    mainActivity.StartActivity(browserIntent);
                }


            }


        }
        /// <summary>
        /// Only a null or empty registrationId does anything: it calls
        /// NotificationsRegistrationIntentService.StartNotification with mainActivity and app, then
        /// shuts every activity down through ExitApp. A non-empty id is ignored.
        /// </summary>
        public void RegisterNotification(string registrationId, App app)
        {
            if (string.IsNullOrEmpty(registrationId))
            {
                NotificationsRegistrationIntentService.StartNotification(mainActivity, app);
                ExitApp();
            }
        }

        /// <summary>
        /// ACTION_DIAL opens the dialer with the number filled in but does not place the call.
        /// </summary>
        public void OpenPhoneDialer(string number)
        {
            var uri = Android.Net.Uri.Parse("tel:" + number);
            var intent = new Intent(Intent.ActionDial, uri);

            mainActivity.StartActivity(intent);
        }

        /// <summary>
        /// A latitude of exactly "0" makes the name alone the navigation query. Otherwise commas
        /// become dots, so latitude "45,5", longitude "9,2" and name "X" give geo:0,0?q=45.5, 9.2
        /// (X). The comparison is on the string, so "0.0" takes the coordinate branch.
        /// </summary>
        public void OpenMapApplication(string latitude, string longitude, string name)
        {
            Android.Net.Uri gmmIntentUri = null;
            if (latitude != "0")
                gmmIntentUri = Android.Net.Uri.Parse("geo:0,0?q=" + latitude.Replace(",", ".") + ", " + longitude.Replace(",", ".") + " (" + name + ")");
            else
                gmmIntentUri = Android.Net.Uri.Parse("google.navigation:q=" + name ?? "");
            if (gmmIntentUri != null)
            {
                var mapIntent = new Intent(Intent.ActionView, gmmIntentUri);

                mainActivity.StartActivity(mapIntent);
            }
        }
        /// <summary>
        /// Forms.Context must be an Activity; otherwise the as-cast yields null and SetTheme
        /// throws. The same holds for Set_Theme_Supervisore.
        /// </summary>
        public void Set_Theme_Default()
        {
            var materialLightGreenDarker = Xamarin.Forms.Forms.Context as Activity;
            materialLightGreenDarker.SetTheme(Resource.Style.Default);
        }
        public void Set_Theme_Supervisore()
        {
            var materialLightGreenDarker = Xamarin.Forms.Forms.Context as Activity;
            materialLightGreenDarker.SetTheme(Resource.Style.Supervisore);
        }

        /// <summary>
        /// Opens this app's store listing through the market: scheme, handled by whichever app
        /// registers it.
        /// </summary>
        public void OpenPlayStore()
        {

            var uri = Android.Net.Uri.Parse("market://details?id=com.RenbeRex.GaltaZa");
            var intent = new Intent(Intent.ActionView, uri);
            mainActivity.StartActivity(intent);

        }

        /// <summary>
        /// Returns the cached App.BL.LastLocationGPS at once, so the caller gets the previous fix,
        /// or null, even when a new detection is started. LocationActivity is started only when
        /// MainActivity is visible, the GPS module value is "1", an interval is set, and the last
        /// fix is missing or older than that many minutes. With interval "5" and a fix at 10:00, a
        /// call at 10:06 starts it, while one at 10:04 does not.
        /// </summary>
        public LocationGPS GetLocationGPS()
        {
            if (MainActivity.IsVisible)
            {
                if (App.BL.GetModule_Value(Data.DataModel.EnModulo.GPS_Posizionatore_Attivo) == "1")
                {
                    var interval = App.BL.GetModule_Value(Data.DataModel.EnModulo.GPS_Posizionatore_Intervallo);
                    if (!string.IsNullOrEmpty(interval))
                        if (App.BL.LastLocationGPS == null || (App.BL.LastLocationGPS != null && App.BL.LastLocationGPS.DateDetection.AddMinutes(Convert.ToInt32(interval)) < DateTime.Now))
                        {
                            try
                            {
                                var intent = new Intent(mainActivity.ApplicationContext, typeof(LocationActivity));
                                intent.AddFlags(ActivityFlags.ReorderToFront);

                                mainActivity.StartActivity(intent);
                            }
                            catch (Exception ex)
                            { }
                        }
                }
            }
            return App.BL.LastLocationGPS;
        }

        public void StartServiceGps()
        {
            mainActivity.StartService(new Intent(mainActivity, typeof(GPSService)));
        }
        public void StartActivity(Intent activity)
        {
            mainActivity.StartActivity(activity);
        }
        public void AggiornamentoDatiCache()
        {
            App.BL.AggiornamentoDatiCache();
        }
        public void StartServiceCache()
        {
            mainActivity.StartService(new Intent(mainActivity, typeof(CacheService)));
        }
        /// <summary>
        /// The photo arrives asynchronously through callbackActivity from
        /// TakePhotoActivity.OnActivityResult, so the return value here is null. A second call
        /// before the first completes replaces the static callback.
        /// </summary>
        public DocumentoAllegato TakePhoto(callbackDelegate callback)
        {
            TakePhotoActivity.callbackActivity = callback;

            var intent = new Intent(mainActivity, typeof(TakePhotoActivity));
            mainActivity.StartActivity(intent);

            return null;
        }
        /// <summary>
        /// firma is assigned only when data is a Firma, so any other value leaves
        /// SignatureActivity.firma as it was. Unlike TakeSignature, the activity is started from
        /// Forms.Context rather than mainActivity.
        /// </summary>
        public void ImportSignature(callbackDelegate callback, object data)
        {
            SignatureActivity.callback = callback;
            if (data is Firma)
                SignatureActivity.firma = (Firma)data;
            Xamarin.Forms.Forms.Context.StartActivity(typeof(SignatureActivity));
        }
        /// <summary>
        /// The result comes through the callback stored on SignatureActivity; the returned Firma is
        /// null.
        /// </summary>
        public Firma TakeSignature(callbackDelegate callback, Firma firma)
        {
            SignatureActivity.callback = callback;
            SignatureActivity.firma = firma;

            Intent intent = new Intent(mainActivity, typeof(SignatureActivity));
            mainActivity.StartActivity(intent);

            return null;
        }

        public void NFC_Read()
        {
            ((ISystemUtility)this).NFC_Read();
        }
        TagNFC ISystemUtility.NFC_Read()
        {
            return null;
        }

        /// <summary>
        /// The callback runs on a thread-pool thread, so it must not touch UI objects directly, and
        /// an exception it throws is not caught here.
        /// </summary>
        public void ParallelActivityThread(threadCallbackDelegate callback)
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                callback();
            });
        }

        /// <summary>
        /// The value chosen in DatePickerFragment is forwarded to callback. The fragment is shown
        /// on mainActivity's fragment manager under its TAG, as in OpenTimerPicker.
        /// </summary>
        public void OpenDatePicker(DateTime date, datetPicherCallbackDelegate callback)
        {
            DatePickerFragment frag = DatePickerFragment.NewInstance((time) => { callback(time); });
            frag.Show(mainActivity.FragmentManager, DatePickerFragment.TAG);
        }

        public void OpenTimerPicker(TimeSpan date, TimerPicherCallbackDelegate callback)
        {
            TimePickerFragment frag = TimePickerFragment.NewInstance((_date) => { callback(_date); });
            frag.Show(mainActivity.FragmentManager, TimePickerFragment.TAG);
        }

        /// <summary>
        /// The image ids go in a string-array extra named "ids". mainActivity's theme is switched
        /// to GalleryTitle before the start, and any exception is swallowed, so on failure the
        /// viewer simply does not open.
        /// </summary>
        public void OpenPhotoViewer(List<string> immagini)
        {
            try
            {
                var intent = new Intent(mainActivity, typeof(ViewPagerSampleActivity));
                intent.PutExtra("ids", immagini.ToArray());
                mainActivity.SetTheme(Resource.Style.GalleryTitle);
                mainActivity.StartActivity(intent);
            }
            catch (Exception ex)
            {
            }
        }



        public void OpenPhotoFromaGallery()
        {
            try
            {
                var intent = new Intent(mainActivity, typeof(OpenPhotoFromGalley));
                mainActivity.SetTheme(Resource.Style.GalleryTitle);
                mainActivity.StartActivity(intent);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Copies three fields of the active network into the BL model. With no active network it
        /// returns a not-available, not-connected result with a fixed ExtraInfo message, so callers
        /// never get null.
        /// </summary>
        public NetworkInfo GetConnectivityInfo()
        {
            Android.Net.ConnectivityManager connectivityManager = (Android.Net.ConnectivityManager)mainActivity.GetSystemService(ConnectivityService);
            if (connectivityManager.ActiveNetworkInfo != null)
            {
                Android.Net.NetworkInfo info = connectivityManager.ActiveNetworkInfo;
                return new BL.Model.NetworkInfo() { ExtraInfo = info.ExtraInfo, IsAvailable = info.IsAvailable, IsConnected = info.IsConnected };
            }
            else
                return new BL.Model.NetworkInfo() { ExtraInfo = "Nessuna connessione attiva", IsAvailable = false, IsConnected = false };
        }
        /// <summary>
        /// Dialog creation is posted to mainActivity's UI thread, so this can be called from any
        /// thread. The Back key is handled by PdialogLoadingPage_KeyPress.
        /// </summary>
        public void OpenLoadingPage()
        {
            mainActivity.RunOnUiThread(new Action(() =>
            {
                try
                {
                    pdialogLoadingPage = new ProgressDialog(mainActivity);
                    pdialogLoadingPage.KeyPress += PdialogLoadingPage_KeyPress;
                    pdialogLoadingPage.SetCancelable(true);
                    pdialogLoadingPage.SetMessage("caricamento in corso");
                    pdialogLoadingPage.Show();
                }
                catch (Exception)
                {
                }
            }));

        }

        /// <summary>
        /// Dismisses on Back but leaves the field set, so a later CloseLoadingPage still calls Hide
        /// on it and then clears it.
        /// </summary>
        private void PdialogLoadingPage_KeyPress(object sender, DialogKeyEventArgs e)
        {
            if (e.KeyCode == Android.Views.Keycode.Back)
                if (pdialogLoadingPage != null)
                    pdialogLoadingPage.Dismiss();

        }

        /// <summary>
        /// Unlike OpenLoadingPage, this does not marshal to the UI thread, so it runs on the
        /// caller's thread.
        /// </summary>
        public void CloseLoadingPage()
        {
            try
            {
                if (pdialogLoadingPage != null)
                    pdialogLoadingPage.Hide();
                pdialogLoadingPage = null;
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Closes the pdialog used by Loading and LoadingDialog, not the loading-page dialog.
        /// </summary>
        public void Loading_close()
        {
            try
            {
                if (pdialog != null)
                    pdialog.Hide();
                pdialog = null;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// When close is false, a new cancellable progress dialog shows text. When close is true,
        /// pdialog is hidden and cleared, a plain Dialog titled with text is shown, and callback
        /// runs on the UI thread. The callback runs only on the close path.
        /// </summary>
        public void Loading(string text, bool close, threadCallbackDelegate callback)
        {
            mainActivity.RunOnUiThread(new Action(() =>
            {
                try
                {

                    if (close == false)
                    {
                        pdialog = new ProgressDialog(mainActivity);
                        pdialog.SetCancelable(true);
                        pdialog.SetMessage(text);

                        pdialog.Show();
                    }
                    else
                    {
                        if (pdialog != null)
                            pdialog.Hide();
                        pdialog = null;

                        Dialog dlogConfirm = new Dialog(mainActivity);
                        dlogConfirm.SetTitle(text);

                        dlogConfirm.SetCancelable(true);
                        dlogConfirm.Show();

                        if (callback != null)
                            callback();
                    }
                }
                catch (Exception)
                {
                }
            }));

        }
        /// <summary>
        /// Passes Cancelable false, so Back cannot dismiss the dialog and only a close call ends
        /// it.
        /// </summary>
        public void LoadingDialog(string text, bool close, threadCallbackDelegate callbackOpen, threadCallbackDelegate callbackClose)
        {
            LoadingDialog(text, close, callbackOpen, callbackClose, false);
        }
        /// <summary>
        /// Unlike Loading, the open path reuses an existing pdialog, so repeated open calls update
        /// the message of one dialog. callbackOpen is posted back to the UI thread from ShowEvent,
        /// so it runs once the dialog is shown. callbackClose runs right after the dialog is
        /// hidden.
        /// </summary>
        public void LoadingDialog(string text, bool close, threadCallbackDelegate callbackOpen, threadCallbackDelegate callbackClose, bool Cancelable)
        {
            mainActivity.RunOnUiThread(new Action(() =>
            {
                try
                {

                    if (close == false)
                    {
                        if (pdialog == null)
                            pdialog = new ProgressDialog(mainActivity);
                        pdialog.SetCancelable(Cancelable);
                        pdialog.SetMessage(text);
                        pdialog.ShowEvent += (sender, e) =>
                         {
                             if (callbackOpen != null)
                                 mainActivity.RunOnUiThread(new Action(() =>
                                 {
                                     callbackOpen();
                                 }));
                         };

                        pdialog.Show();
                    }
                    else
                    {
                        if (pdialog != null)
                            pdialog.Hide();
                        pdialog = null;

                        if (callbackClose != null)
                            callbackClose();
                    }
                }
                catch (Exception)
                {
                }
            }));
        }
        /// <summary>
        /// Uses the caller's context instead of mainActivity and does not switch threads. The OK
        /// button has an empty handler, so pressing it only dismisses the dialog.
        /// </summary>
        public void Message(Context context, string title, string text)
        {
            try
            {
                AlertDialog alertDialog = new AlertDialog.Builder(context).Create();
                alertDialog.SetMessage(text);
                alertDialog.SetTitle(title);
                alertDialog.SetButton("OK", delegate
                {

                });
                alertDialog.Show();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Posted to the UI thread, so it can be called from background threads.
        /// </summary>
        public void Alert(string text)
        {
            mainActivity.RunOnUiThread(new Action(() =>
            {
                try
                {
                    Android.Widget.Toast.MakeText(mainActivity.BaseContext, text, Android.Widget.ToastLength.Long).Show();
                }
                catch (Exception)
                {
                }
            }));
        }

        /// <summary>
        /// FileMode.Create overwrites the fixed file ico_notifica.png in the Personal folder;
        /// GetImage returns that same path.
        /// </summary>
        public void SaveImage(IImage image)
        {
            var filePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "ico_notifica.png");
            var stream = new FileStream(filePath, FileMode.Create);
            image.SaveAsPng(stream);
            stream.Close();
        }

        /// <summary>
        /// The file is read completely before its path is returned, so a missing file throws here
        /// rather than at a later use of the path.
        /// </summary>
        public string GetImage()
        {
            var filePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "ico_notifica.png");
            using (var streamReader = new StreamReader(filePath))
            {
                streamReader.ReadToEnd();
            }
            return filePath;
        }
        /// <summary>
        /// Creates the canvas at scale 1.0 from the per-instance platform.
        /// </summary>
        public IImageCanvas GetCanvas()
        {
            var size = new NGraphics.Size(30);

            return _platform.CreateImageCanvas(size, 1.0, true);
        }

        public AndroidPlatform GetPlatform()
        {
            return _platform;
        }


        public int GetVersionSdk()
        {
            return (int)Android.OS.Build.VERSION.SdkInt;
        }
        /// <summary>
        /// Requests at most one group per call, checked in the order storage, camera, NFC. The
        /// first group not granted is requested and the method returns. If storage is granted but
        /// the camera is not, only Camera is requested, and NFC is checked on a later call. Below
        /// API 23 nothing happens.
        /// </summary>
        public void SetAutorizzazioni()
        {


            if ((int)Build.VERSION.SdkInt >= 23)
            {
                var permission = new List<string>();

                if ((int)Android.OS.Build.VERSION.SdkInt < 23)
                    return;

                if (mainActivity.CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted || mainActivity.CheckSelfPermission(Android.Manifest.Permission.ReadExternalStorage) != Android.Content.PM.Permission.Granted)
                {
                    permission.Add(Android.Manifest.Permission.WriteExternalStorage);
                    permission.Add(Android.Manifest.Permission.ReadExternalStorage);
                    SetAutorizzazioni(permission);
                    return;
                }
                if (mainActivity.CheckSelfPermission(Android.Manifest.Permission.Camera) != Android.Content.PM.Permission.Granted)
                {
                    permission.Add(Android.Manifest.Permission.Camera);
                    SetAutorizzazioni(permission);
                    return;
                }
                if (mainActivity.CheckSelfPermission(Android.Manifest.Permission.Nfc) != Android.Content.PM.Permission.Granted)
                {
                    permission.Add(Android.Manifest.Permission.Nfc);
                    SetAutorizzazioni(permission);
                    return;
                }
                return;

            }
        }
        /// <summary>
        /// Request code 0 is the code the activity's permission-result callback receives.
        /// </summary>
        void SetAutorizzazioni(List<string> perm)
        {
            mainActivity.RequestPermissions(perm.ToArray(), 0);
        }

        /// <summary>
        /// Checks storage and camera only; NFC does not affect the answer. Below API 23 it returns
        /// true.
        /// </summary>
        public bool GetAutorizzazioniEnabled()
        {
            if ((int)Android.OS.Build.VERSION.SdkInt >= 23)

                if (mainActivity.CheckSelfPermission(Android.Manifest.Permission.ReadExternalStorage) != Android.Content.PM.Permission.Granted)
                {
                    return false;
                }
                else if (mainActivity.CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)
                {
                    return false;
                }
                else if (mainActivity.CheckSelfPermission(Android.Manifest.Permission.Camera) != Android.Content.PM.Permission.Granted)
                {
                    return false;
                }


            return true;
        }
        #endregion
    }

    /// <summary>
    /// Has no layout. It launches the camera in OnCreate and, when the picture comes back, resizes
    /// it, stores it as a JPEG DocumentoAllegato in the static photo and calls callbackActivity.
    /// </summary>
    [Activity]
    public class TakePhotoActivity : Activity
    {


        /// <summary>
        /// Request codes that OnActivityResult compares to tell a camera result apart.
        /// </summary>
        private static readonly int TakePicture = 1;
        private static readonly int SelectPicture = 2;

        public static callbackDelegate callback;
        /// <summary>
        /// Set by SystemUtility.TakePhoto before the activity starts. It is static, so only the
        /// latest caller's callback is kept.
        /// </summary>
        public static callbackDelegate callbackActivity;
        public static DocumentoAllegato photo;
        public static event MasterDetail.PhotoTakeDelegate _importPhoto;
        /// <summary>
        /// URI of the MediaStore row the camera writes into; OnActivityResult reads it and then
        /// deletes that row.
        /// </summary>
        private string imageUriString;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            StartCamera();
        }


        /// <summary>
        /// StartCamera uses this to choose external MediaStore images when external storage is
        /// mounted, internal ones otherwise.
        /// </summary>
        private bool isMounted
        {
            get { return Android.OS.Environment.ExternalStorageState.Equals(Android.OS.Environment.MediaMounted); }
        }
        string PathInternalContent { get; set; }
        /// <summary>
        /// Inserts an empty MediaStore image row and passes its URI as ExtraOutput, so the camera
        /// app writes the full picture there instead of returning a thumbnail.
        /// </summary>
        public void StartCamera()
        {
            try
            {
                var targetUri = ContentResolver.Insert(isMounted ? Android.Provider.MediaStore.Images.Media.ExternalContentUri : Android.Provider.MediaStore.Images.Media.InternalContentUri, new ContentValues());

                imageUriString = targetUri.ToString();
                var intent = new Intent(MediaStore.ActionImageCapture);
                intent.PutExtra(Android.Provider.MediaStore.ExtraOutput, targetUri);
                StartActivityForResult(intent, TakePicture);
            }
            catch (Exception)
            {
            }
        }

        private void SelectImageFromStorage()
        {
            var intent = new Intent();
            intent.SetType("image/*");
            intent.SetAction(Android.Content.Intent.ActionGetContent);
            StartActivityForResult(Android.Content.Intent.CreateChooser(intent, "Select Picture"), SelectPicture);
        }

        /// <summary>
        /// A result with the TakePicture code but not Ok only finishes the activity. Results for
        /// other request codes are not handled.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {


            if (resultCode == Result.Ok && requestCode == TakePicture)
            {
                // The camera writes into the MediaStore row created in StartCamera. Its content is
                // taken as the captured photo and the row is deleted after encoding.
                var targetUri = Android.Net.Uri.Parse(imageUriString);
                Byte[] imageByteArray;
                using (var stream = ContentResolver.OpenInputStream(targetUri))
                using (var buffer = new MemoryStream())
                {
                    stream.CopyTo(buffer);
                    imageByteArray = buffer.ToArray();
                }
                if (imageByteArray.Length > 0)
                {

                #region Ridimensionamento
                    // The longer side is scaled to 1140 pixels, then the image is re-encoded as
                    // JPEG at quality 100.
                    var realImage = Android.Graphics.BitmapFactory.DecodeByteArray(imageByteArray, 0, imageByteArray.Length);

                    var newImage = Resize(realImage, 1140, false);
                    var memoryStreamResize = new MemoryStream();
                    newImage.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 100, memoryStreamResize);


                    #endregion
                    photo = new DocumentoAllegato() { Data = memoryStreamResize.ToArray() };

                    ContentResolver.Delete(targetUri, null, null);
                }
                // The activity finishes before the callback runs. If the photo was empty, the static
                // photo still holds the previous capture, or null.
                Finish();
                if (callbackActivity != null)
                    callbackActivity(photo);

            }
            else if (requestCode == TakePicture)
            {
                Finish();
            }


        }




        /// <summary>
        /// Scales by the smaller of the two ratios, so the image fits a maxImageSize square with
        /// its aspect ratio kept, and smaller images are enlarged. With a maximum of 1140,
        /// 4000×3000 gives ratio 0.285 and 1140×855, while 600×800 gives 1.425 and 855×1140. filter
        /// turns on bilinear filtering in CreateScaledBitmap.
        /// </summary>
        public static Android.Graphics.Bitmap Resize(Android.Graphics.Bitmap realImage, float maxImageSize, bool filter)
        {
            float ratio = Math.Min((float)maxImageSize / realImage.Width, (float)maxImageSize / realImage.Height);
            
            int width = Convert.ToInt32(Math.Round((double)(ratio * realImage.Width)));

            int height = Convert.ToInt32(Math.Round((double)(ratio * realImage.Height)));

            return Android.Graphics.Bitmap.CreateScaledBitmap(realImage, width, height, filter);
        }



    }
}
