/*
 * Wraps a service client for system calls: dictionary labels, languages, page tracking, logging
 * and an update-version check. Label lookups go through a local cache. When the local Dictionary
 * store exists and a connection is active, only labels newer than the stored last date are fetched
 * and saved, and the store is then read back. Without a store, the service is queried directly.
 * Tracking and logging swallow failures so the caller never breaks, and a failed log call falls
 * back to a local error record. Calls that set the inherited Result field leave it holding the
 * latest service response.
 */
using RenbeRex.ElevApp.Services.Model;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;
using System.ComponentModel;
using RenbeRex.GaltaZa.BL.Model;
using Xamarin.Forms;
using RenbeRex.GaltaZa.BL.Control;
using MasterDetail = RenbeRex.GaltaZa.MasterDetail;

namespace GaltaZa.Client.BL.Client
{
    public class Client_System : ClientBase
    {
        RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.SystemClient client;

        public Client_System(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            // The service client is created from UrlBase and Credential, so UrlBase must be
            // assigned first.
            client = new RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.SystemClient(UrlBase, Credential);
        }

        #region public
        /// <summary>
        /// Returns the labels for one language. With a store present but no connection, the service
        /// is not contacted and the stored labels are returned as they are.
        /// </summary>
        public List<RenbeRex.GaltaZa.BL.DataModel.DictionaryLabel> Get_ListLabelText(int idLanguage)
        {
            if (MasterDetail.App.BL.DataContext.Dictionary != null)
            {
                if (MasterDetail.App.VerificaConnessioneAttiva(false))
                {
                    // The newest stored date for this language is sent as dateLastUpdate, so the
                    // service is asked only for what changed since then.
                    DateTime? LastUpdate = MasterDetail.App.BL.DataContext.Dictionary.LastDate(idLanguage);
                    List<RenbeRex.GaltaZa.BL.DataModel.DictionaryLabel> ListLabel = new List<RenbeRex.GaltaZa.BL.DataModel.DictionaryLabel>();

                    ListLabel = Get_ListLabelText_wcf(idLanguage, LastUpdate);
                    // A null list (failed or non-InfoMessage answer) or an empty list leaves the
                    // store untouched, and the stored labels are still returned.
                    if (ListLabel != null && ListLabel.Count > 0)
                    {
                        MasterDetail.App.BL.DataContext.Dictionary.SaveItems(ListLabel);
                    }
                }
                // Even right after a refresh, the result comes from the local store, so it
                // reflects whatever SaveItems kept.
                return MasterDetail.App.BL.DataContext.Dictionary.GetItems(idLanguage);
            }
            else
            {
                // Without a local store, no date is passed, and null comes back when the answer is
                // not an InfoMessage.
                return Get_ListLabelText_wcf(idLanguage, null);
            }
        }
        public List<RenbeRex.GaltaZa.BL.DataModel.DictionaryLabel> Get_ListLabelText_wcf(int idLanguage, DateTime? dateLastUpdate)
        {
            // Exceptions from the service call are not caught here and reach the caller.
            Result = client.Get_ListLabelText(idLanguage, dateLastUpdate);
            if (Result != null && Result.ResultCode == EnResultsType.InfoMessage)
            {
                // ReflectionCopy converts the service's DictionaryLabel list into the local
                // data-model type. DataResult must hold that list type, or the cast throws.
                return ReflectionCopy.Copy<List<RenbeRex.Global.Model.DictionaryLabel>, List<RenbeRex.GaltaZa.BL.DataModel.DictionaryLabel>>((List<RenbeRex.Global.Model.DictionaryLabel>)Result.DataResult);
            }

            return null;
        }
        public void InsertLabelText(int idLanguage, string pageName, string controlName, string text)
        {
            client.InsertLabelText(idLanguage, pageName, controlName, text);
        }
        #endregion

        #region internal
        internal List<RenbeRex.ZenteniaMobile.Model.Lingua> Get_ListLanguage()
        {
            try
            {
                // Any failure, including a null response from Get_ListLingue, yields null.
                return (List<RenbeRex.ZenteniaMobile.Model.Lingua>)client.Get_ListLingue().DataResult;
            }
            catch
            {
                return null;
            }

        }

        public string TrackPage(string page)
        {
            // The id is created before the call and returned whether or not tracking succeeds, so
            // the caller can later hand it to TrackPage_End.
            string id = Guid.NewGuid().ToString();

            try
            {
                try
                {
                    // Prefixes the version, e.g. page "Home" with version V becomes
                    // "AppVersion:V;Home". If reading the version throws, the page is sent without
                    // the prefix.
                    page = "AppVersion:" + MasterDetail.App.BL.VersionApp + ";" + page;
                }
                catch
                {
                }
                // A null UtenteLoggato throws here; the exception is swallowed and nothing is
                // tracked.
                client.TrackPage(MasterDetail.App.BL.DeviceId, page, MasterDetail.App.BL.UtenteLoggato.Username, MasterDetail.App.BL.UtenteLoggato.CompanyCode, id);
            }
            catch 
            {
            }
            return id;
        }
        /// <summary>
        /// Hands back the same id it received; service errors are ignored.
        /// </summary>
        public string TrackPage_End(string id)
        {
            try
            {
                client.TrackPage_End(id);
            }
            catch
            {
            }
            return id;
        }


        /// <summary>
        /// User and company stay empty strings when no user is logged in, and error and stack trace
        /// stay empty when Exc is null.
        /// </summary>
        public void InsertLog(string source, string message, Exception Exc)
        {
            string userName = "";
            string ditta = "";
            string error = "";
            string stackTrace = "";

            if (Exc != null)
            {
                error = Exc.Message;
                stackTrace = Exc.StackTrace;
            }

            try
            {
                error = "AppVersion:" + MasterDetail.App.BL.VersionApp + ";" + error;
            }
            catch
            {

            }


            if (MasterDetail.App.BL.UtenteLoggato != null)
            {
                userName = MasterDetail.App.BL.UtenteLoggato.Username;
                ditta = MasterDetail.App.BL.UtenteLoggato.CompanyCode;
            }
            try
            {
                // Message and error are joined with ";", e.g. "Sync" and "Timeout" become
                // "Sync;AppVersion:V;Timeout".
                client.InsertLog(MasterDetail.App.BL.DeviceId, message + ";" + error, stackTrace, ditta, userName);
            }
            catch (Exception ex)
            {
                try
                {
                    // The local record keeps the caller's message and the original Exc details.
                    // Any failure while saving is swallowed.
                    MasterDetail.App.BL.DataContext.Errori.SaveItem(new RenbeRex.GaltaZa.BL.DataModel.ErrorLog()
                    {
                        DataLog = DateTime.Now,
                        Ditta = ditta,
                        ErrorMessage = message + ";" + error,
                        StackTrace = stackTrace,
                        UserName = userName
                    });
                }
                catch
                {
                }
            }

        }


        /// <summary>
        /// Reads e.Error and UtenteLoggato without checks, so both must be set when this handler
        /// runs.
        /// </summary>
        private void Client_CloseCompleted(object sender, AsyncCompletedEventArgs e)
        {
            MasterDetail.App.BL.DataContext.Errori.SaveItem(new RenbeRex.GaltaZa.BL.DataModel.ErrorLog()
            {
                DataLog = DateTime.Now,
                Ditta = MasterDetail.App.BL.UtenteLoggato.CompanyCode,
                ErrorMessage = e.Error.Message,
                StackTrace = e.Error.StackTrace,
                UserName = MasterDetail.App.BL.UtenteLoggato.Username
            });
        }
        /// <summary>
        /// Sends device, app version, package name and the fixed platform string "ANDROID". Returns
        /// the service's integer on an InfoMessage, otherwise 0.
        /// </summary>
        internal int VerifyUpdateVersion()
        {

            try
            {
                Result = client.VerifyUpdateVersion(MasterDetail.App.BL.DeviceId, MasterDetail.App.BL.VersionApp, MasterDetail.App.BL.Client.PackageName, "ANDROID");
            }
            catch
            {
                Result = null;
            }
            // Result is a shared field; a failed call clears it so no earlier result is read.
            if (Result != null && Result.ResultCode == EnResultsType.InfoMessage)
            {
                return (int)Result.DataResult;
            }

            return 0;
        }
        #endregion
    }
}
