/*
 * Client proxy for the Risorse WCF service at "/RisorseServices.svc" under the given base URL.
 * Unlike the other clients here, its Open aborts the previous channel and factory before building
 * new ones for each call.
 */
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.Global.Model;
using System.ServiceModel;

namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    public class RisorseClient : ClientBase, IRisorseServices
    {
        /// <summary>
        /// Channel from the latest Open. Its null state before the first Open is what lets that
        /// first Open skip the aborts.
        /// </summary>
        IRisorseServices client;

        public RisorseClient(string urlServiceWcf, ServiceCredential Credential)
            : base(urlServiceWcf + "/RisorseServices.svc", Credential)
        {
            Open();
        }

        public Results Get_List_RisorseSupervisore(string deviceId, string CustomerCode, string user, string filter)
        {
            Open();
            // Results and exceptions pass straight back, since nothing here catches them.
            return client.Get_List_RisorseSupervisore(deviceId, CustomerCode, user, filter);
        }

        public void Open()
        {
            // On the constructor's call, client is still null, so nothing is aborted. On later
            // calls, the old channel and then its factory are aborted, closing them at once
            // without a graceful close, before both fields are replaced.
            if (client != null)
            {
                ((ICommunicationObject)client).Abort();
                ((ICommunicationObject)ChannelFactory).Abort();
            }
            ChannelFactory = new ChannelFactory<IRisorseServices>(Binding, Endpoint);
            base.Open();//apre la connessione wcf
            client = ((ChannelFactory<IRisorseServices>)ChannelFactory).CreateChannel();
        }
    }
}
