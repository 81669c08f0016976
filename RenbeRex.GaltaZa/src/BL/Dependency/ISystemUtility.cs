/*
 * Contract for the platform-specific services that the shared code calls: permissions, browser,
 * dialer and maps, notifications, activity lifecycle, loading dialogs, date and time pickers,
 * photo, signature, NFC, GPS and connectivity. Asynchronous results come back through the
 * delegates declared at the end of the file. StartActivity takes an Android Intent, so the
 * interface refers to Android types directly.
 */
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.Global.Model;
using NGraphics;
using System;
using System.Collections.Generic;

namespace RenbeRex.GaltaZa.BL.Dependency
{

    public interface ISystemUtility
    {
        int GetVersionSdk();
        void SetAutorizzazioni();
        void OpenExternalBrowser(string url);
        void RegisterNotification(string registrationId, App app);
        void importSignature(string url);
        void importPhoto(string url);
        void ExitApp();
        void NewIntentNotification(string NotificationString);
        void FinishActivity();
        void FinishActivity(EnTypeActivity tipoActivity);
        void OpenPhoneDialer(string number);
        void OpenMapApplication(string latitude, string longitude, string name);
        void OpenPlayStore();

        void Loading(string text, bool close, threadCallbackDelegate callback);
        void LoadingDialog(string text, bool close, threadCallbackDelegate callbackOpen, threadCallbackDelegate callbackClose);
        /// <summary>
        /// Same as the overload above, with an extra setcancellable flag handed to the
        /// implementation.
        /// </summary>
        void LoadingDialog(string text, bool close, threadCallbackDelegate callbackOpen, threadCallbackDelegate callbackClose, bool setcancellable);


        void Alert(string text);

        LocationGPS GetLocationGPS();

        void AggiornamentoDatiCache();

        void IntentNotificationResume(string notificationString);

        void StartServiceGps();

        void StartServiceCache();

        void Set_Theme_Default();
        void Set_Theme_Supervisore();

        TagNFC NFC_Read();

        DocumentoAllegato TakePhoto(RenbeRex.GaltaZa.Pages.Elevamobile.callbackDelegate callback);

        Firma TakeSignature(RenbeRex.GaltaZa.Pages.Elevamobile.callbackDelegate callback, Firma firma);

        void OpenDatePicker(DateTime date, datetPicherCallbackDelegate callback);

        void ParallelActivityThread(threadCallbackDelegate callback);

        void OpenTimerPicker(System.TimeSpan date, TimerPicherCallbackDelegate callback);

        NetworkInfo GetConnectivityInfo();

        void OpenPhotoViewer(List<string> idimmagini);

        void OpenPhotoFromaGallery();

        void OpenLoadingPage();
        void CloseLoadingPage();

        void Loading_close();

        IImageCanvas GetCanvas();

        void SaveImage(IImage image);

        string GetImage();
        void StartActivity(Android.Content.Intent install);
        bool GetAutorizzazioniEnabled();
    }




    /// <summary>
    /// Activity kinds with values All=0 through NotificationSplah=4; each Italian name is an alias
    /// with the same value as one English member, so Tutti equals All and NFC equals Nfc, and the
    /// two names cannot both be case labels in one switch. ToString on an aliased value may return
    /// either name.
    /// </summary>
    public enum EnTypeActivity
    {
        All,
        Main,
        Nfc,
        Notification,
        NotificationSplah,
        // The Android head's names for the same activities.
        Tutti = All,
        NessunaNotifca = Main,
        NotificaApp = Notification,
        DaNotificaMessaggio = NotificationSplah,
        NFC = Nfc
    }


    /// <summary>
    /// Callbacks for OpenDatePicker, OpenTimerPicker and the loading and threading methods.
    /// </summary>
    public delegate void datetPicherCallbackDelegate(System.DateTime dateTime);
    public delegate void TimerPicherCallbackDelegate(System.TimeSpan dateTime);
    public delegate void threadCallbackDelegate();
}
