/*
 * Hosts the Xamarin.Forms app on Android and connects platform features to it. The launcher
 * activity builds the shared App and wires static App events for signature capture, photo capture
 * and NFC read/write to Android activities and the NFC adapter. It also routes notification and
 * NFC launch intents to App.BL. An NFC read or write starts when an App event sets a mode flag and
 * enables foreground dispatch; the next tag arrives in OnNewIntent, which clears the flag and then
 * either reports the code to a page or writes or formats the tag. GenerateNfcCodeImpianto and
 * NFC.GetTagNfc share one fixed position scheme for an 8-character code inside the URL parameter,
 * and NFCActivity forwards MIME-typed tags either to the running activity or to a relaunched
 * MainActivity.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Gms.Gcm;
using Android.Gms.Location;
using Android.Locations;
using Android.Nfc;
using Android.Nfc.Tech;
using Android.OS;
using Android.Util;
using Android.Widget;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages.Elevamobile;

namespace RenbeRex.GaltaZa.Droid
{
    /// <summary>
    /// Single-task launch mode keeps one instance, so later intents for it arrive through
    /// OnNewIntent rather than a new OnCreate; orientation and screen-size changes do not recreate
    /// the activity. The host MIME filter matches the intent NFCActivity.LoadNfcPage sends when it
    /// has to relaunch this activity.
    /// </summary>
    [Activity(Label = "GaltaZa", MainLauncher = true, Icon = "@drawable/icon", Theme = "@style/DefaultTheme", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault }, DataMimeType = "application/vnd.renberex.galtaza.host")]
    [IntentFilter(new[] { NfcAdapter.ActionNdefDiscovered }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "http", DataHost = "www.nfctag.example")]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsApplicationActivity
    {
        /// <summary>
        /// Indica che l'app è visibile
        /// </summary>
        public static bool IsVisible = false;
        // Filled by OnConnected with the last known location only while it is still null, so later
        // connections keep the first value.
        protected Android.Locations.Location mCurrentLocation;
        private GoogleApiClient mGoogleApiClient;
        // Same MIME string as the first intent filter above and as the type NFCActivity sets when
        // it relaunches this activity with tag extras.
        public const string ViewApeMimeType = "application/vnd.renberex.galtaza.host";
        // Used to show error dialogs when initialization or LoadApplication throws.
        private SystemUtility _system;
        public static readonly string NfcAppRecord = "renberex.galtaza";

        public static readonly string Tag = "galtaza";

        // Static, so it outlives a single activity instance; Reset sets it back to null, and
        // OnCreate rebuilds and loads the App only when it is null.
        public static App _app { get; set; }

        // Detaches the signature handler and clears the static signature state. Because OnCreate
        // calls it before testing _app, that test always sees null, so the initialization branch
        // runs on every OnCreate.
        public void Reset()
        {
            App._importSignature -= App__importSignature;
            _app = null;
            SignatureActivity.firma = null;
            SignatureActivity.callback = null;
        }

        #region Implementazione

        // Fetches the fused last location only when none is stored, so a reconnection does not
        // replace an existing fix.
        public async void OnConnected(Bundle connectionHint)
        {
            if (mCurrentLocation == null)
            {
                mCurrentLocation = LocationServices.FusedLocationApi.GetLastLocation(mGoogleApiClient);
            }
        }

        #endregion

        #region Funzioni

        // Both values are filled in OnCreate and passed to the App constructor; each stays empty
        // when its lookup throws, because the failure is only logged.
        public string appVersion = "";
        public string language = "";
        protected override void OnCreate(Bundle bundle)
        {
            try
            {

                // SystemUtility gets a static reference to this activity, and the static state is
                // cleared before anything else reads it.
                _system = new SystemUtility();

                SystemUtility.mainActivity = this;
                IsVisible = true;
                Reset();

                appVersion = "";
                language = "";

                #region Salvataggio Window Size in dp e altro

                try
                {
                    // Screen size is stored in dp: for example, 1080 px wide at density 3.0 gives
                    // 360 for ScreenWidth.
                    DisplayMetrics metrics = Resources.DisplayMetrics;
                    App.ScreenWidth = ConvertPixelsToDp(metrics.WidthPixels);
                    App.ScreenHeight = ConvertPixelsToDp(metrics.HeightPixels);
                }
                catch (Exception ex)
                {
                    App.InsertLog(this.ToString(), "metrics;", ex);
                }
                Android.Content.Context context = ApplicationContext;
                // The package name is kept statically, and the same context supplies the version
                // name below.
                SystemUtility.PakageName = context.PackageName;
                try
                {
                    // VersionName comes from the package info; on failure appVersion stays "".
                    appVersion = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
                }
                catch (Exception ex)
                {
                    App.InsertLog(this.ToString(), "appVersion;", ex);
                }
                try
                {
                    language = Java.Util.Locale.Default.GetDisplayLanguage(Java.Util.Locale.Default);
                }
                catch (Exception ex)
                {
                    App.InsertLog(this.ToString(), "GetDisplayLanguage;", ex);
                }

                #endregion
                // Adds a validation handler on each OnCreate; it accepts a server certificate only
                // when SslPolicyErrors reports no errors.
                ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };

                if (_app == null)
                {
                    // base.OnCreate and Forms.Init run only inside this branch, so they must come
                    // before LoadApplication and the barcode initialization that reads
                    // Forms.Context.
                    base.OnCreate(bundle);
                    global::Xamarin.Forms.Forms.Init(this, bundle);
                    Acr.BarCodes.BarCodes.Init(() => (Activity)Xamarin.Forms.Forms.Context);
                    SystemUtility.ConnectivityService = Context.ConnectivityService;
                    // Removing each handler before adding it keeps a single subscription per
                    // static event, even though OnCreate can run again for a new instance.
                    App._importSignature -= App__importSignature;
                    SignatureActivity._importSignature -= SignatureActivity__importSignature;

                    App._importSignature += App__importSignature;
                    SignatureActivity._importSignature += SignatureActivity__importSignature;
                    App._importPhoto -= App__importPhoto;
                    App._importPhoto += App__importPhoto;
                    // Plain assignment replaces any callback left by a previous instance.
                    TakePhotoActivity.callbackActivity = SignatureActivity__importPhoto;

                    try
                    {
                        // The NOTIFICATIONSPLASH extra is set by SendNotification_Test; when it is
                        // present, App is built with false as its third argument, and otherwise
                        // with true.
                        if (!String.IsNullOrEmpty(Intent.GetStringExtra("NOTIFICATIONSPLASH")))
                        {

                            _app = new App(language, appVersion, false);
                        }
                        else
                        {
                            _app = new App(language, appVersion, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // If the constructor throws, _app stays null and is passed as null to the
                        // notification service and LoadApplication.
                        App.InsertLog(this.ToString(), "_app", ex);
                    }
                    try
                    {
                        NotificationsRegistrationIntentService.StartNotification(this, _app);
                    }
                    catch (Exception ex)
                    {
                        App.InsertLog(this.ToString(), "NotificationsRegistrationIntentService.StartNotification", ex);
                    }
                    try
                    {
                        // A failure here is both logged and shown to the user as an error dialog.
                        LoadApplication(_app);
                    }
                    catch (Exception ex)
                    {
                        App.InsertLog(this.ToString(), "LoadApplication", ex);
                        _system.Message(BaseContext, "Errore", ex.ToString());
                    }
                }

                #region    #NFC

                try
                {
                    // Registriamo il NFC....
                    _nfcAdapter = NfcAdapter.GetDefaultAdapter(this);

                    // Present means an adapter exists; enabled also requires that the adapter
                    // reports IsEnabled.
                    App.BL.NFC_present = (_nfcAdapter != null);
                    App.BL.NFC_enabled = ((_nfcAdapter != null) && (_nfcAdapter.IsEnabled));

                    // The same remove-then-add pattern keeps one NFC writer and one reader handler
                    // per event.
                    App.NfcWriter -= App_NfcWriter;
                    App.NfcWriter += App_NfcWriter;
                    App.NfcReader -= App_NfcReader;
                    App.NfcReader += App_NfcReader;
                }
                catch (Exception ex)
                {
                    App.InsertLog(this.ToString(), "_nfcAdapter", ex);
                }
                #endregion

                //Verifico se sono stato avviato da una notifica oppure arrivo da una conferma NFC
                if (Intent != null)
                {
                    //Verifico che L'app è stata avviata da una notifica
                    if (!string.IsNullOrEmpty(Intent.GetStringExtra("NOTIFICATION")))
                    {
                        // Notification launch: this activity is recorded, the "action/parameters"
                        // text goes to BL, and then every notification posted by the app is
                        // cancelled.
                        SystemUtility.mainActivityNotification = this;
                        App.BL.Capture_NotificationIntent(_app, Intent.GetStringExtra("NOTIFICATION"));
                        NotificationManager notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
                        notificationManager.CancelAll();
                    }
                    else
                    {
                        //Verifico se sono stato avviato da un richiamo del Tag NFC
                        TagNFC NfcLetto = NFC.GetTagNfc(Intent, false);

                        // Only a tag with a non-empty Id is forwarded; GetTagNfc takes the Id from
                        // the UNIQUEID extra or from the hex tag id, and leaves it empty if
                        // neither exists.
                        if (NfcLetto != null && !String.IsNullOrEmpty(NfcLetto.Id))
                        {
                            App.BL.Capture_NFCIntent(_app, NfcLetto);
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                // Any failure is logged and shown; the registration below still runs afterwards.
                App.InsertLog(this.ToString(), "", ex);
                _system.Message(BaseContext, "Errore", ex.ToString());
            }
            // A new list replaces the old one, so it holds only the current instance.
            SystemUtility.activities = new List<MainActivity>();
            SystemUtility.activities.Add(this);
        }

        // Posts a notification whose tap reopens MainActivity with the NOTIFICATION extra, and at
        // once starts MainActivity with NOTIFICATIONSPLASH. For example, action "A", parameters
        // "p", title "T", message "M" and id 5 give NOTIFICATION "A/p" and NOTIFICATIONSPLASH
        // "NOTIFICATION/A|p|TITLE:T|MESSAGE:M|IDMESSAGE:5".
        public void SendNotification_Test(string action, string parameters, string title, string message, int messageId)
        {
            Intent intent = new Intent(this, typeof(MainActivity));
            intent.PutExtra("NOTIFICATION", action + "/" + parameters);
            intent.PutExtra("IDMESSAGE", messageId);
            // ClearTop brings back the existing MainActivity instead of stacking another one on
            // top of it.
            intent.AddFlags(ActivityFlags.ClearTop);
            // Immutable, so the component receiving the PendingIntent cannot change the intent.
            PendingIntent pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.Immutable);

            var uri = global::Android.Net.Uri.Parse("android.resource://" + PackageName + "/Raw/nuovachiamata.mp3");

            Notification.Builder builder = new Notification.Builder(this).SetStyle(new Notification.BigTextStyle().BigText(message)).SetSmallIcon(Resource.Drawable.Icona).SetContentTitle(title).SetContentText(message); builder.SetAutoCancel(false); builder.SetDefaults(global::Android.App.NotificationDefaults.All).SetSound(uri).SetContentIntent(pendingIntent).SetContentText(message);
            NotificationManager notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
            // The fixed id 10 makes each new notification replace the previous one rather than add
            // another.
            notificationManager.Notify(10, builder.Build());

            Intent myIntent = new Intent(this, typeof(MainActivity));
            // Parameters is extended only after the notification intent is built, so the
            // "|TITLE:…" suffix goes only into the NOTIFICATIONSPLASH extra.
            parameters += "|TITLE:" + title + "|MESSAGE:" + message + "|IDMESSAGE:" + messageId;
            myIntent.PutExtra("NOTIFICATIONSPLASH", "NOTIFICATION/" + action + "|" + parameters);
            Xamarin.Forms.Forms.Context.StartActivity(myIntent);
        }

        // Divides by density and truncates: 1080 px at density 2.75 is 392.7, which becomes 392.
        private int ConvertPixelsToDp(float pixelValue)
        {
            return (int)((pixelValue / Resources.DisplayMetrics.Density));
        }

        public void ExitApp()
        {
            // Reset runs first, so static callbacks and _app are cleared before the activity
            // finishes.
            Reset();
            this.Finish();
            this.OnDestroy();
        }
        // Stores the caller's callback for SignatureActivity and sets firma only when data is a
        // Firma; otherwise firma keeps whatever value it already had. The activity is then started
        // through the Forms context.
        private void App__importSignature(callbackDelegate callback, object data)
        {
            SignatureActivity.callback = callback;

            if (data is Firma)
            {
                SignatureActivity.firma = (Firma)data;
            }

            Xamarin.Forms.Forms.Context.StartActivity(typeof(SignatureActivity));
        }

        // Relays the captured signature to the callback that App__importSignature stored; that
        // callback must be set first, and Reset sets it to null.
        private void SignatureActivity__importSignature(object data)
        {
            SignatureActivity.callback(data);
        }

        // Static because it touches only static TakePhotoActivity state; the data argument is not
        // used.
        private static void App__importPhoto(callbackDelegate callback, object data)
        {
            TakePhotoActivity.callback = callback;
            Xamarin.Forms.Forms.Context.StartActivity(typeof(TakePhotoActivity));
        }

        // Relays the photo result to the callback that App__importPhoto stored.
        private void SignatureActivity__importPhoto(object data)
        {
            TakePhotoActivity.callback(data);
        }

        // When _app exists and DoBack is true, back is consumed in most cases. The top modal is
        // closed when there are two or more modals and the top one is a ModalPage or LoadingPage.
        // Default handling runs only when a single LoginPage is the sole modal. Every other stack
        // state does nothing. When DoBack is false or _app is null, default back handling applies.
        public override void OnBackPressed()
        {
            if (_app != null && _app.DoBack == true)
            {
                if (_app.MainPage.Navigation.ModalStack.Count > 1)
                {
                    if (_app.MainPage.Navigation.ModalStack[_app.MainPage.Navigation.ModalStack.Count - 1] is Pages.ModalPage || _app.MainPage.Navigation.ModalStack[_app.MainPage.Navigation.ModalStack.Count - 1] is Pages.LoadingPage)
                    {
                        try
                        {
                            ((Pages.ModalPage)_app.MainPage.Navigation.ModalStack[_app.MainPage.Navigation.ModalStack.Count - 1]).Close();
                        }
                        catch { 
                            // If closing the top page throws, the default back handling runs
                            // instead.
                            base.OnBackPressed();
                        }
                        return;
                    }
                }
                else if(_app.MainPage.Navigation.ModalStack.Count == 1)
                {
                    if (_app.MainPage.Navigation.ModalStack[_app.MainPage.Navigation.ModalStack.Count-1] is Pages.LoginPage)
                    {
                        base.OnBackPressed();
                        return;
                    }
                }
                else
                    return;


                
            }
            else
                base.OnBackPressed();
        }
        #region

        // Set by EnableWriteMode and EnableReaderMode, and cleared by the first OnNewIntent that
        // handles a tag; read mode is checked before write mode.
        private bool _inWriteMode;
        private bool _inReadMode;
        private NfcAdapter _nfcAdapter;
        // Code to encode on the tag, stored by App_NfcWriter and read when OnNewIntent builds the
        // NDEF payload.
        private string _nfcCode;
        private Page_NFC_Scrittura _nfcPage;
        private Page_NFC_Conferma _nfcConfermaPage;

        // Remembers the page that receives write results and the code to write, then arms
        // foreground dispatch for the next tag.
        private void App_NfcWriter(Page_NFC_Scrittura page, string CODE)
        {
            _nfcCode = CODE;
            _nfcPage = page;
            EnableWriteMode();
        }

        // Remembers the confirmation page that receives the read code, then arms foreground
        // dispatch.
        private void App_NfcReader(Page_NFC_Conferma page)
        {
            _nfcConfermaPage = page;
            EnableReaderMode();
        }

        // The flag is set even when there is no adapter, so a later tag intent would still be
        // handled as a write. The SingleTop PendingIntent sends tag-discovered intents to this
        // instance's OnNewIntent.
        private void EnableWriteMode()
        {
            _inWriteMode = true;

            IntentFilter tagDetected = new IntentFilter(NfcAdapter.ActionTagDiscovered);
            IntentFilter[] nfcIntentFilter = new[] { tagDetected };

            Intent intent = new Intent(this, GetType()).AddFlags(ActivityFlags.SingleTop);

            PendingIntent pendingIntent = PendingIntent.GetActivity(this, 0, intent, 0);

            // Without an adapter, only an alert is shown and no dispatch is enabled.
            if (_nfcAdapter == null)
            {
                var alert = new AlertDialog.Builder(this).Create();
                alert.SetMessage("NFC is not supported on this device.");
                alert.SetTitle("NFC Unavailable");
                alert.SetButton("OK", (sender, e) =>
                {
                });
                alert.Show();
               
            }
            else
            {
                try
                {
                    // Exceptions are swallowed, so _inWriteMode stays set even when dispatch could
                    // not be enabled.
                    _nfcAdapter.EnableForegroundDispatch(this, pendingIntent, nfcIntentFilter, null);
                }
                catch (Exception)
                {
                }
            }
        }
        // Same setup as EnableWriteMode, except that it sets the read flag, so the next tag is
        // treated as a read.
        private void EnableReaderMode()
        {
            _inReadMode = true;

            IntentFilter tagDetected = new IntentFilter(NfcAdapter.ActionTagDiscovered);
            IntentFilter[] nfcIntentFilter = new[] { tagDetected };

            Intent intent = new Intent(this, GetType()).AddFlags(ActivityFlags.SingleTop);

            PendingIntent pendingIntent = PendingIntent.GetActivity(this, 0, intent, 0);

            if (_nfcAdapter == null)
            {
                var alert = new AlertDialog.Builder(this).Create();
                alert.SetMessage("NFC is not supported on this device.");
                alert.SetTitle("NFC Unavailable");
                alert.SetButton("OK", (sender, e) =>
                {
                });
                alert.Show();
            }
            else
            {
                try
                {
                    _nfcAdapter.EnableForegroundDispatch(this, pendingIntent, nfcIntentFilter, null);
                }
                catch (Exception)
                {
                }
            }
        }
        ///Cattura l'NFC in ingresso.
        protected override void OnNewIntent(Intent intent)
        {
            try
            {
                // The read flag is cleared at once, so each App_NfcReader call handles exactly one
                // tag.
                if (_inReadMode)
                {
                    _inReadMode = false;

                    TagNFC nfcLetto = NFC.GetTagNfc(intent, false);

                    // Se è un Tag no NDefFormatted Ovvero crocettato NFC Non Standard
                    if (intent.GetParcelableExtra(NfcAdapter.ExtraTag) is Android.Nfc.Tag)
                    {
                        _nfcConfermaPage.NFC_Letto(nfcLetto.Code);
                        return;
                    }
                    else
                    {
                        var rawMsgs = intent.GetParcelableArrayExtra(NfcAdapter.ExtraNdefMessages);

                        NdefMessage msg = (NdefMessage)rawMsgs[0];
                        NdefRecord record = msg.GetRecords()[0];
                        var codiceLetto = Encoding.ASCII.GetString(record.GetPayload());
                    }   
                }
                else if (_inWriteMode)
                {
                    // The write flag is cleared before any checks, so a failed or skipped write
                    // needs a new App_NfcWriter call.
                    _inWriteMode = false;

                    TagNFC NfcLetto = NFC.GetTagNfc(intent, false);
                    // Get the Tag object from the Intent
                    var tag = intent.GetParcelableExtra(NfcAdapter.ExtraTag) as Android.Nfc.Tag;

                    if (tag == null)
                        return;

                    var rawMsgs = intent.GetParcelableArrayExtra(NfcAdapter.ExtraNdefMessages);
                    try
                    {
                        NdefMessage msg = (NdefMessage)rawMsgs[0];
                        NdefRecord record = msg.GetRecords()[0];
                        var codiceLetto = Encoding.ASCII.GetString(record.GetPayload());
                    }
                    catch { }
                    // The message stays null if the ModuloNFC value is not "0", "1" or "2".
                    NdefMessage ndefMessage = null;
                    
                    // Mode "2" writes two records. The first is a MIME record typed with
                    // NFCActivity's filter type and carrying the plain code. The second is an
                    // absolute URI record whose type field holds the URL, with the plain code as
                    // both its payload and its URL parameter.
                    if (App.BL.GetModule_Value(EnModulo.ModuloNFC) == "2")
                    {
                        string url = "http://www.nfctag.example/interventi/x.aspx?i=" + _nfcCode;
                        //1. Record Tipo Intervento
                        byte[] rawRecord = Encoding.ASCII.GetBytes(_nfcCode);
                        byte[] typeRecord = Encoding.ASCII.GetBytes("application/vnd.renberex.galtaza");
                        NdefRecord myURItypeRecord = new NdefRecord(NdefRecord.TnfMimeMedia, typeRecord, new byte[] { }, rawRecord);

                        //2. Record Dato
                        byte[] rawData = Encoding.ASCII.GetBytes(_nfcCode);
                        byte[] urlRecord = Encoding.ASCII.GetBytes(url);
                        NdefRecord urlData = new NdefRecord(NdefRecord.TnfAbsoluteUri, urlRecord, new byte[] { }, rawData);

                        ndefMessage = new NdefMessage(new[] { myURItypeRecord, urlData });
                    }
                    // Mode "0" writes only the URI record, and its URL parameter is the
                    // 50-character string from GenerateNfcCodeImpianto, which GetTagNfc decodes by
                    // position.
                    if (App.BL.GetModule_Value(EnModulo.ModuloNFC) == "0")
                    {
                        string url = "http://www.nfctag.example/interventi/x.aspx?i=" + GenerateNfcCodeImpianto(_nfcCode);

                        //2. Record Dato
                        byte[] rawData = Encoding.ASCII.GetBytes(_nfcCode);
                        byte[] urlRecord = Encoding.ASCII.GetBytes(url);
                        NdefRecord urlData = new NdefRecord(NdefRecord.TnfAbsoluteUri, urlRecord, new byte[] { }, rawData);

                        ndefMessage = new NdefMessage(new[] { urlData });
                    }
                    // Mode "1" writes only the MIME record, which NFCActivity's intent filter
                    // receives.
                    if (App.BL.GetModule_Value(EnModulo.ModuloNFC) == "1")
                    {
                        //1. Record Tipo Intervento
                        byte[] rawRecord = Encoding.ASCII.GetBytes(_nfcCode);
                        byte[] typeRecord = Encoding.ASCII.GetBytes("application/vnd.renberex.galtaza");
                        NdefRecord myURItypeRecord = new NdefRecord(NdefRecord.TnfMimeMedia, typeRecord, new byte[] { }, rawRecord);

                        ndefMessage = new NdefMessage(new[] { myURItypeRecord });
                    }
                    try
                    {
                        // Tries an NDEF write first; formatting is attempted only when the tag has
                        // no Ndef technology.
                        if (!TryAndWriteToTag(tag, ndefMessage, NfcLetto))
                        {
                            TryAndFormatTagWithMessage(tag, ndefMessage, NfcLetto);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from either write attempt is shown in an alert instead of
                        // reaching the outer catch.
                        var alert = new AlertDialog.Builder(this).Create();
                        alert.SetMessage(ex.Message);
                        alert.SetTitle("NFC write error");
                        alert.SetButton("OK", (sender, e) =>
                        {
                        });
                        alert.Show();
                    }
                }
                else if (intent.Action == NfcAdapter.ActionNdefDiscovered)
                {
                    // A tag dispatched by the manifest NDEF filter with neither mode armed is
                    // decoded and passed to BL.
                    _inReadMode = false;

                    TagNFC nfcLetto = NFC.GetTagNfc(intent, false);

                    var tag = intent.GetParcelableExtra(NfcAdapter.ExtraTag);

                    App.BL.Capture_NFCIntent(_app, nfcLetto);
                }
            }
            catch { }
            // Cleared after every new intent, including failures swallowed by the empty catch
            // above.
            _nfcConfermaPage = null;
        }

        // Numeric codes are left-padded with zeros, so "123" becomes "00000123". Any other code is
        // right-padded with spaces, so "AB1" becomes "AB1     ". Codes longer than 8 keep their
        // length, but only their first 8 characters are placed.
        public string GenerateNfcCodeImpianto(string codImpianto)
        {
            try
            {
                int i = Convert.ToInt32(codImpianto);
                codImpianto = codImpianto.PadLeft(8, '0');
            }
            catch
            {
                codImpianto = codImpianto.PadRight(8, ' ');
            }

            string ch = "";
            // Builds 50 characters in which positions 36, 23, 11, 44, 30, 17, 27 and 41 hold code
            // characters 0 to 7, and every other position holds a filler taken from chars. For
            // "00000123", position 17 gets '1', 27 gets '2' and 41 gets '3'. GetTagNfc reads the
            // same positions in the same order.
            for (int i = 0; i < 50; i++)
            {
                string chars = "0123456789ABCDEF";
                switch (i) 
                { 
                    case 36: ch += codImpianto[0].ToString();break;
                    case 23: ch += codImpianto[1].ToString(); break;
                    case 11: ch += codImpianto[2].ToString(); break;
                    case 44: ch += codImpianto[3].ToString(); break;
                    case 30: ch += codImpianto[4].ToString(); break;
                    case 17: ch += codImpianto[5].ToString(); break;
                    case 27: ch += codImpianto[6].ToString(); break;
                    case 41: ch += codImpianto[7].ToString(); break;
                    default: ch += chars[(int)(new Random(15).NextDouble())]; break;
                }
            }
            return ch;
        }
        #endregion

        #endregion

        #region Funzioni Android

        protected override void OnPostResume()
        {
            base.OnPostResume();
        }
        protected override void OnPause()
        {
            // The flag is cleared and foreground dispatch stops while the activity is not in the
            // foreground.
            IsVisible = false;
            base.OnPause();
            if (_nfcAdapter != null)
            {
                _nfcAdapter.DisableForegroundDispatch(this);
            }
        }

        protected override void OnResume()
        {
            App.BL.SystemUtility.GetVersionSdk();
            // Marks the activity visible again after the SDK version query.
            IsVisible = true;
            base.OnResume();

            if (_nfcAdapter != null)
            {
                _nfcAdapter.DisableForegroundDispatch(this);
            }
        }

        protected override void OnStart()
        {
            // Visibility is also set here, so it is true before OnResume runs.
            IsVisible = true;
            base.OnStart();
        }
        #endregion

        #region  Metodi ausiliari NFC

        // Used only for tags that expose NdefFormatable. On success, the read tag goes to the
        // write page and the method returns true. An IOException goes to the page's error handler,
        // and the method returns false. When the tag is not formattable, it returns false and
        // nothing reaches the page, since the caller ignores the result.
        private bool TryAndFormatTagWithMessage(Android.Nfc.Tag tag, NdefMessage ndefMessage, TagNFC tagLetto)
        {
            var formattable = NdefFormatable.Get(tag);

            if (formattable != null)
            {
                try
                {
                    formattable.Connect();
                    formattable.Format(ndefMessage);
                    _nfcPage.ScritturaNFC_Eseguita(tagLetto);
                    return true;
                }
                catch (System.IO.IOException e)
                {
                    _nfcPage.ScritturaNFC_Errore(e.Message);
                }
            }

            return false;
        }
        // Returns false only when the tag lacks Ndef technology, which sends the caller to
        // formatting. The read-only and capacity checks notify the page, and the method then
        // continues to the write. Exceptions from Connect or WriteNdefMessage reach the alert in
        // OnNewIntent.
        private bool TryAndWriteToTag(Android.Nfc.Tag tag, NdefMessage ndefMessage, TagNFC NfcLetto)
        {
            var ndef = Ndef.Get(tag);

            if (ndef != null)
            {
                ndef.Connect();
                if (!ndef.IsWritable)
                {
                    _nfcPage.ScritturaNFC_TagReadOnly();
                }

                if (ndefMessage != null)
                {
                    // Compares the serialized message length with the tag's MaxSize; for example,
                    // a 60-byte message on a 48-byte tag reports memory exhausted.
                    var size = ndefMessage.ToByteArray().Length;
                    if (ndef.MaxSize < size)
                    {
                        _nfcPage.ScritturaNFC_MemoriaTerminata();
                    }
                }

                if (NfcLetto == null && !String.IsNullOrEmpty(NfcLetto.Id))
                {
                    NfcLetto = NFC.GetTagNfc(Intent, true);
                }
                ndef.WriteNdefMessage(ndefMessage);

                _nfcPage.ScritturaNFC_Eseguita(NfcLetto);

                if (NfcLetto == null && !String.IsNullOrEmpty(NfcLetto.Id))
                {
                    NfcLetto = NFC.GetTagNfc(Intent, true);
                }
                return true;
            }

            return false;
        }
        #endregion
    }

    public class NFC
    {
        public static TagNFC GetTagNfc(Intent intent, bool forseId)
        {
            TagNFC Tag = new TagNFC();

            // Questa è una semplice url nel codificata nel tag format standard
            if (!string.IsNullOrEmpty(intent.GetStringExtra("NFC")))
            {
                //Da qui bisogna distinguere fra ID, URL e NFC

                //1. ID
                Tag.Id = intent.GetStringExtra("UNIQUEID");
                // This branch fills Id, Url and Code from the UNIQUEID, URL and NFC extras that
                // NFCActivity.LoadNfcPage puts on its relaunch intent.
                Tag.Url = intent.GetStringExtra("URL");
                Tag.Code = intent.GetStringExtra("NFC");
                Tag.Type = 1;
                return Tag;
            }
            else
            {
                //Is Tag Selezionato 
                var tag = (Android.Nfc.Tag)intent.GetParcelableExtra("android.nfc.extra.TAG");

                string idTag = "";
                try
                {
                    // The tag id bytes become uppercase hex without dashes, so {0x04, 0xA1, 0x2B}
                    // gives "04A12B"; if the tag or its id is missing, Id stays "".
                    idTag = BitConverter.ToString(tag.GetId()).Replace("-", string.Empty);
                }
                catch { }

                Tag.Id = idTag;

                if (intent.DataString != null && intent.DataString.ToLower().StartsWith("http://www.nfctag"))
                {
                    //Is Url Standard (X.ASPX?I=XXX)
                    string fl = intent.DataString.ToLower().Substring(intent.DataString.ToLower().IndexOf("x.aspx?i=") + 9);
                    string Code = "";
                    Code += fl.Substring(36, 1);
                    Code += fl.Substring(23, 1);
                    Code += fl.Substring(11, 1);
                    Code += fl.Substring(44, 1);
                    Code += fl.Substring(30, 1);
                    Code += fl.Substring(17, 1);
                    Code += fl.Substring(27, 1);
                    Code += fl.Substring(41, 1);
                    // Url keeps the original DataString casing, while Code is built from the
                    // lowercased copy.
                    Tag.Url = intent.DataString;
                    Tag.Code = Code;
                    Tag.Type = 0;
                    return Tag;
                }
                else
                {
                    var rawMsgs = intent.GetParcelableArrayExtra(NfcAdapter.ExtraNdefMessages);
                    if (rawMsgs != null)
                    {
                        NdefMessage msg = (NdefMessage)rawMsgs[0];
                        NdefRecord record = msg.GetRecords()[0];
                        //Is URL Codificato
                        Tag.Code = Encoding.ASCII.GetString(record.GetPayload());
                    }
                    else
                    {
                        //TAG NON SCRITTO NON FORMATO
                        return Tag;
                    }
                }
            }
            return Tag;
        }
        /// <summary>
        /// Private method to open the native Browser with the URL passed in parameters
        /// </summary>
        /// <param name="url"></param>
        public static void OpenExternalBrowser(string url, Activity activity)
        {
            if (!url.StartsWith("http"))
            {
                url = "http://" + url;
            }
            var uri = global::Android.Net.Uri.Parse(url);
            var intent = new Intent(Intent.ActionView);
            intent.SetData(uri);
            activity.StartActivity(intent);
        }
    }
    /// <summary>
    /// NFCActivity Fix:    Corretto Bug per terminali che quando ricevevano Notifica NFC andavano in ForceClose.
    /// </summary>
    [Activity]
    [IntentFilter(new[] { NfcAdapter.ActionNdefDiscovered }, DataMimeType = ViewApeMimeType, Categories = new[] { Intent.CategoryDefault })]
    public class NFCActivity : Activity
    {
        // Matches the MIME record type written in NFC modes "1" and "2", so those tags launch this
        // activity.
        public const string ViewApeMimeType = "application/vnd.renberex.galtaza";

        private ImageView _imageView;

        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (Intent == null)
            {
                return;
            }
            // A null Type becomes empty, so an intent without a MIME type fails the comparison and
            // nothing is loaded.
            var type = Intent.Type ?? string.Empty;

            if (ViewApeMimeType.Equals(type))
            {
                var tag = NFC.GetTagNfc(Intent, false);
                LoadNfcPage(tag);
            }
        }
        /// <summary>
        /// Private method to open the native Browser with the URL passed in parameters
        /// </summary>
        /// <param name="url"></param>
        private void OpenExternalBrowser(string url)
        {
            if (!url.StartsWith("http"))
            {
                url = "http://" + url;
            }
            var uri = global::Android.Net.Uri.Parse(url);
            var intent = new Intent(Intent.ActionView);
            intent.SetData(uri);
            StartActivity(intent);
        }

        private void LoadNfcPage(TagNFC tag)
        {
            Context pm = null;
            try
            {
                // The cast throws when the Forms context is not a MainActivity, and the catch
                // leaves pm null.
                pm = (MainActivity)Xamarin.Forms.Forms.Context;
            }
            catch { }

            // With no live MainActivity, the host intent relaunches it and carries the tag in the
            // extras that GetTagNfc reads first.
            if (pm == null || (pm!=null && ((MainActivity)pm).IsFinishing))
            { 
                Intent myIntent = new Intent(Intent.ActionView);
                myIntent.SetType("application/vnd.renberex.galtaza.host");
                myIntent.PutExtra("NFC", tag.Code);
                myIntent.PutExtra("UNIQUEID", tag.Id);
                myIntent.PutExtra("URL", tag.Url);
                StartActivity(myIntent);
            }
            else
            {
                // With a live MainActivity, the code goes to the registered confirmation page if
                // there is one, and to BL otherwise.
                if (App.Page_Confirm_NFC != null)
                {
                    ((Page_NFC_Conferma)App.Page_Confirm_NFC).NFC_Letto(tag.Code);
                    
                }
                else
                {
                    App.BL.Capture_NFCIntent(MainActivity._app, tag);
                }
            }

            // The activity finishes after either path, so it stays open only long enough to hand
            // over the tag.
            Finish();
        }



    }
}
