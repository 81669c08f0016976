/*
 * Client proxy for the system WCF service at "/SystemServices.svc" under the given base URL. Each
 * operation reopens the factory and channel through Open and then forwards its arguments. Unlike
 * the other clients, some operations here return a string or nothing instead of a Results.
 */
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.Global.Model;
using System;
using System.ServiceModel;

namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    public class SystemClient : ClientBase, ISystemServices
    {
        /// <summary>
        /// Channel from the most recent Open, replaced on every call.
        /// </summary>
        ISystemServices client;

        public SystemClient(string urlServiceWcf, ServiceCredential Credential)
            : base(urlServiceWcf + "/SystemServices.svc", Credential)
        {
            Open();
        }

        public Results Get_ListLabelText(int idLanguage, DateTime? dateLastUpdate)
        {
            Open();
            // idLanguage is an int, and dateLastUpdate may be null, in which case null is sent.
            return client.Get_ListLabelText(idLanguage, dateLastUpdate);
        }

        public Results Get_ListLingue()
        {
            Open();
            return client.Get_ListLingue();
        }

        public string Get_Version(string deviceId, string package, string platform)
        {
            Open();
            // Returns the service's string directly. It is not wrapped in a Results.
            return client.Get_Version(deviceId, package, platform);
        }

        public void InsertLabelText(int idLanguage, string pageName, string controlName, string text)
        {
            Open();
            // Returns void, so a failed call shows up only as an exception from the channel.
            client.InsertLabelText(idLanguage, pageName, controlName, text);
        }

        public void InsertLog(string DeviceId, string ErrorMessage, string StackTrace, string CustomerCode, string UserName)
        {
            Open();
            // Nothing is caught here, so an error while sending the log propagates to the caller.
            client.InsertLog(DeviceId, ErrorMessage, StackTrace, CustomerCode, UserName);
        }

        public void Open()
        {
            // The factory is created before base.Open() and then cast back, so both steps use this
            // factory.
            ChannelFactory = new ChannelFactory<ISystemServices>(Binding, Endpoint);
            base.Open();//apre la connessione wcf
            client = ((ChannelFactory<ISystemServices>)ChannelFactory).CreateChannel();
        }

        public Results TrackPage(string deviceId, string page, string user, string companyCode, string id)
        {
            Open();
            // The id passed here is a plain string, and TrackPage_End takes only such an id.
            return client.TrackPage(deviceId, page, user, companyCode, id);
        }

        public void TrackPage_End(string id)
        {
            Open();
            // Only the id is sent, with no device id. There is no result, so failure surfaces only
            // as an exception.
            client.TrackPage_End(id);
        }

        public Results VerifyUpdateVersion(string deviceId, string actualVersion, string package, string platform)
        {
            Open();
            return client.VerifyUpdateVersion(deviceId, actualVersion, package, platform);
        }
    }
}
