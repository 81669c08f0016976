/*
 * Implements ISystemUtility mostly by forwarding: nearly every member fetches an ISystemUtility
 * from DependencyService and passes its arguments and return value through unchanged. A few
 * members have empty bodies. The document viewers do work here: they pull page images through
 * App.BL.Client.client_Document, store each page with App.FileViewDocumentImageSource, and then
 * open the photo viewer with one id per stored page. The three-argument LoadingDialog opens a
 * dialog and then, on a one-shot timer tick, runs the open callback, closes the dialog, ends
 * RootPage loading and runs the close callback. OpenDownloadAPK downloads a package file and hands
 * its path to ApkInstall.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Nfc;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Telephony;
using Android.Locations;
using Android.Provider;
using Android.Graphics;
using System.IO;
using Android.Support.V7.App;
using RenbeRex.GaltaZa.Model;
using RenbeRex.GaltaZa.BL.Dependency;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Pages.Elevamobile;
using System.Net;
using Stream = System.IO.Stream;
using RenbeRex.ZenteniaMobile.Model;
using Plugin.TextToSpeech;
using Java.Security.Acl;
using Java.Nio;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Uri = Android.Net.Uri;
using Java.IO;
using RenbeRex.Global.Model;

namespace RenbeRex.GaltaZa.BL.Dependency
{
    public class SystemUtility : ISystemUtility
    {
        public SystemUtility()
        { }

        #region Intent

        /// <summary>
        /// Like most members below, this resolves the ISystemUtility instance on every call, so
        /// what actually runs is whatever implementation DependencyService returns at that moment.
        /// </summary>
        public void OpenExternalBrowser(string url)
        {
            DependencyService.Get<ISystemUtility>().OpenExternalBrowser(url);
        }

        /// <summary>
        /// The empty body makes this call a no-op, and the same holds for the two methods that
        /// follow and for the two-argument RegisterNotification.
        /// </summary>
        public void RegisterNotification(string url)
        { }

        public void importSignature(string url)
        { }

        public void importPhoto(string url)
        { }

        public void ExitApp()
        {
            DependencyService.Get<ISystemUtility>().ExitApp();
        }

        public void NewIntentNotification(string NotificationString)
        {
            DependencyService.Get<ISystemUtility>().NewIntentNotification(NotificationString);
        }

        public void IntentNotificationResume(string NotificationString)
        {
            DependencyService.Get<ISystemUtility>().IntentNotificationResume(NotificationString);
        }

        public void FinishActivity(EnTypeActivity tipoActivity)
        {
            DependencyService.Get<ISystemUtility>().FinishActivity(tipoActivity);
        }

        public void FinishActivity()
        {
            DependencyService.Get<ISystemUtility>().FinishActivity();
        }

        public void OpenPhoneDialer(string number)
        {
            DependencyService.Get<ISystemUtility>().OpenPhoneDialer(number);
        }

        public void OpenMapApplication(string latitude, string longitude, string name)
        {
            DependencyService.Get<ISystemUtility>().OpenMapApplication(latitude, longitude, name);
        }

        public LocationGPS GetLocationGPS()
        {
            return DependencyService.Get<ISystemUtility>().GetLocationGPS();
        }

        public void OpenPlayStore()
        {
            DependencyService.Get<ISystemUtility>().OpenPlayStore();
        }

        public void AggiornamentoDatiCache()
        {
            DependencyService.Get<ISystemUtility>().AggiornamentoDatiCache();
        }
        public void StartServiceGps()
        {
            DependencyService.Get<ISystemUtility>().StartServiceGps();
        }
        public void StartServiceCache()
        {
            DependencyService.Get<ISystemUtility>().StartServiceCache();
        }
        public void RegisterNotification(string registrationId, App app)
        {
        }
        public void Set_Theme_Default()
        {
            DependencyService.Get<ISystemUtility>().Set_Theme_Default();
        }
        public void Set_Theme_Supervisore()
        {
            DependencyService.Get<ISystemUtility>().Set_Theme_Supervisore();
        }
        public TagNFC NFC_Read()
        {
            return DependencyService.Get<ISystemUtility>().NFC_Read();
        }
        public DocumentoAllegato TakePhoto(callbackDelegate callback)
        {
            return DependencyService.Get<ISystemUtility>().TakePhoto(callback);
        }
        public void ParallelActivityThread(threadCallbackDelegate callback)
        {
            DependencyService.Get<ISystemUtility>().ParallelActivityThread(callback);
        }

        public Firma TakeSignature(callbackDelegate callback, Firma firma)
        {
            return DependencyService.Get<ISystemUtility>().TakeSignature(callback, firma);
        }

        public void OpenDatePicker(DateTime date, datetPicherCallbackDelegate callback)
        {
            DependencyService.Get<ISystemUtility>().OpenDatePicker(date, callback);
        }
        public void ViewImage(DocumentoAllegato documento)
        {
            // Clearing the shared image source first makes the viewer show only this document's
            // page.
            App.FileViewDocumentImagesSource = null;
            if (documento != null)
            {
                List<string> documentId = new List<string>();
					  App.BL.Client.client_Document.GetDocumentPageImage(documento.Id, 0);
                // The attachment's bytes already held in documento.Data are stored as page 0 under
                // its id, so the viewer gets the image without decoding the server stream.
                App.FileViewDocumentImageSource(documento.Id,0, documento.Data);
                documentId.Add(documento.Id);
                // The viewer receives a list with exactly one id.
                OpenPhotoViewer(documentId);
            }
        }
        public void ViewDocument(string documentId)
        {
            // The shared image source is reset here too, before any pages are loaded.
            App.FileViewDocumentImagesSource = null;
            var document = App.BL.Client.client_Document.GetDocumentPageCount(documentId);
            if (document != null)
            {
                // index moves in step with the foreach, so document[index] is the same entry as
                // doc.
                int index = 0;
                List<string> lista = new List<string>();
                // Each page adds its id to lista. For example, documents A with PageCount 2 and B
                // with PageCount 1 store three images and give the list [A, A, B].
                foreach (var doc in document)
                {
                    for (int i = 0; i < doc.PageCount; i++)
                    {
                        Stream fileStream = App.BL.Client.client_Document.GetDocumentPageImage(document[index].Id, i);
                        // The buffer is sized from the stream's Length, so the stream must report
                        // its length.
                        byte[] data = new byte[fileStream.Length];
                        fileStream.Read(data, 0, data.Length);
                        App.FileViewDocumentImageSource(doc.Id, i, data);
                        lista.Add(doc.Id);
                    }
                    index += 1;
                }
                // This runs whenever the result is not null, so an empty result or zero pages
                // still opens the viewer with an empty list.
                OpenPhotoViewer(lista);
            }
        }
        internal void OpenDownloadAPK()
        {
            // The download always goes to this same fixed path on external storage.
            string androidFileName = "/sdcard/download/com.RenbeRex.GaltaZa-Signed.apk";
            var client = new WebClient();
            // DownloadFile is synchronous, so the install step below starts only after the whole
            // file has been written.
            client.DownloadFile("https://updates.example/RenbeRex.GaltaZa.WCF/com.RenbeRex.GaltaZa-Signed.apk", androidFileName);
            ApkInstall(androidFileName);
        }

        public void ApkInstall(string filename)
        {
            // ActionView with the Android package MIME type asks the system to open the file in
            // the package installer.
            Intent install = new Intent(Intent.ActionView);
            // ClearTask is added to the intent's flags before the intent is started.
            install.AddFlags(ActivityFlags.ClearTask);
            install.SetDataAndType(Uri.FromFile(new Java.IO.File(filename)), "application/vnd.android.package-archive");
            // The intent is passed to this class's StartActivity, which forwards it to the
            // resolved ISystemUtility.
            StartActivity(install);
        }

        internal void Loading_close()
        {
            DependencyService.Get<ISystemUtility>().Loading_close();
        }
        public void OpenPhotoViewer(List<string> DocumentID)
        {
            DependencyService.Get<ISystemUtility>().OpenPhotoViewer(DocumentID);
        }

        public void OpenTimerPicker(TimeSpan date, TimerPicherCallbackDelegate callback)
        {
            DependencyService.Get<ISystemUtility>().OpenTimerPicker(date, callback);
        }

        public NetworkInfo GetConnectivityInfo()
        {
            NetworkInfo networkInfo = DependencyService.Get<ISystemUtility>().GetConnectivityInfo();
            return networkInfo;
        }

        public void OpenPhotoFromaGallery()
        {
            DependencyService.Get<ISystemUtility>().OpenPhotoFromaGallery();
        }

        public void OpenLoadingPage()
        {
            DependencyService.Get<ISystemUtility>().OpenLoadingPage();
        }

        public void CloseLoadingPage()
        {
            DependencyService.Get<ISystemUtility>().CloseLoadingPage();
        }

        public void Loading(string text, bool close, threadCallbackDelegate callback)
        {
            DependencyService.Get<ISystemUtility>().Loading(text, close, callback);
        }

        public void LoadingDialog(string text, bool close, threadCallbackDelegate callbackOpen, threadCallbackDelegate callbackClose)
        {
            DependencyService.Get<ISystemUtility>().LoadingDialog(text, close, callbackOpen, callbackClose);
        }
        public void LoadingDialog(string text, bool close, threadCallbackDelegate callbackOpen, threadCallbackDelegate callbackClose, bool setcancellable)
        {
            DependencyService.Get<ISystemUtility>().LoadingDialog(text, close, callbackOpen, callbackClose, setcancellable);
        }

        public void LoadingDialog(string text, threadCallbackDelegate callbackOpen, threadCallbackDelegate callbackClose)
        {
            // The dialog opens with close set to false and no callbacks; the timer below closes it
            // by calling the same method with close set to true.
            DependencyService.Get<ISystemUtility>().LoadingDialog(text, false, null, null);
            // second is always 0, so the timer block always runs.
            var second = 0;
            if (second == 0)
            {
                bool isLoading = false;
                // Returning false stops Device.StartTimer after its first tick, so the body runs
                // once, about 0.1 seconds later; isLoading also blocks a second pass.
                Device.StartTimer(TimeSpan.FromSeconds(0.1), () =>
                {
                    if (!isLoading)
                    {
                        isLoading = true;
                        // Exceptions from callbackOpen are caught and ignored, so the dialog is
                        // still closed and loading still ends even if the callback fails.
                        try
                        {
                            if (callbackOpen != null)
                            {
                                callbackOpen();
                            }
                        }
                        catch
                        {
                        }
                        // The order is fixed: close the dialog, end RootPage loading, then run
                        // callbackClose, so callbackClose sees the dialog already closed.
                        DependencyService.Get<ISystemUtility>().LoadingDialog(text, true, null, null);
                        RootPage.EndLoading();
                        try
                        {
                            if (callbackClose != null)
                            {
                                callbackClose();
                            }
                        }
                        catch
                        {
                        }
                    }
                    return false;
                });
            }
        }

        public void Alert(string text)
        {
            DependencyService.Get<ISystemUtility>().Alert(text);
        }

        /// <summary>
        /// When code calls Loading_close through an ISystemUtility reference, this explicit
        /// implementation runs, not the internal method above; both forward the same call.
        /// </summary>
        void ISystemUtility.Loading_close()
        {
            DependencyService.Get<ISystemUtility>().Loading_close();
        }

        #endregion Intent

        #region Utils
        /// <summary>
        /// Drawing goes through the resolved implementation: GetCanvas supplies the NGraphics
        /// canvas, SaveImage takes the finished image and GetImage returns a string from it.
        /// </summary>
        public NGraphics.IImageCanvas GetCanvas()
        {
            return DependencyService.Get<ISystemUtility>().GetCanvas();
        }
        public void SaveImage(NGraphics.IImage image)
        {
            DependencyService.Get<ISystemUtility>().SaveImage(image);
        }

        public string GetImage()
        {
            return DependencyService.Get<ISystemUtility>().GetImage();
        }
        #endregion
        /// <summary>
        /// ApkInstall depends on this forwarder to start its install intent.
        /// </summary>
        public void StartActivity(Intent install)
        {
            DependencyService.Get<ISystemUtility>().StartActivity(install);
        }

        /// <summary>
        /// The authorization members forward as well: SetAutorizzazioni triggers the request, and
        /// GetAutorizzazioniEnabled reports the result the implementation returns.
        /// </summary>
        public void SetAutorizzazioni()
        {
            DependencyService.Get<ISystemUtility>().SetAutorizzazioni();
        }

        public int GetVersionSdk()
        {
            return DependencyService.Get<ISystemUtility>().GetVersionSdk();
        }

        public bool GetAutorizzazioniEnabled()
        {
            return DependencyService.Get<ISystemUtility>().GetAutorizzazioniEnabled();
        }
    }
}
