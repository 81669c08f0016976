/*
 * Client proxy for the mounting-order WCF service at "/MountingOrderServices.svc" under the given
 * base URL. Each operation reopens the channel through Open and then forwards its arguments
 * unchanged, returning the service's Results as is.
 */
using System.ServiceModel;
using RenbeRex.ElevApp.Model;
using RenbeRex.Global.Model;
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    public class MountingClient : ClientBase, IMountingOrderServices
    {
        /// <summary>
        /// Holds the channel made by the latest Open, and each operation overwrites it.
        /// </summary>
        IMountingOrderServices client;

        public MountingClient(string urlServiceWcf, ServiceCredential Credential)
            : base(urlServiceWcf + "/MountingOrderServices.svc", Credential)
        {
            Open();
        }

        public Results End_Work(string deviceId, string code, string activitycode, bool endActivity)
        {
            Open();
            // endActivity is a plain bool, so a value is always sent alongside the two codes.
            return client.End_Work(deviceId, code, activitycode, endActivity);
        }

        public Results Get_MountingOrderDetail(string deviceId, string code)
        {
            Open();
            return client.Get_MountingOrderDetail(deviceId, code);
        }

        public Results List_MountingOrder(string deviceId, string typeSearch, string search, int index, int top)
        {
            Open();
            // index and top are not checked or adjusted here. Negative or zero values go to the
            // service as they are.
            return client.List_MountingOrder(deviceId, typeSearch, search, index, top);
        }

        public void Open()
        {
            // The factory comes first, then base.Open(), then the channel. The cast below depends
            // on ChannelFactory still holding the factory created on this line.
            ChannelFactory = new System.ServiceModel.ChannelFactory<IMountingOrderServices>(Binding, Endpoint);
            base.Open();//apre la connessione wcf
            client = ((System.ServiceModel.ChannelFactory<IMountingOrderServices>)ChannelFactory).CreateChannel();
        }

        public Results Start_Work(string deviceId, string code, string activitycode)
        {
            Open();
            // Exceptions from the channel are not caught, so the caller sees them directly.
            return client.Start_Work(deviceId, code, activitycode);
        }
    }
}
