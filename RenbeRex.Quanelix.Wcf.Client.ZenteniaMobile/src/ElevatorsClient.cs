/*
 * Wraps the ElevatorsServices.svc endpoint as IElevatorsServices. Each detail, registry or list
 * request first calls Open, which rebuilds the factory and channel with the current credentials.
 * The arguments then go through that channel and the service's Results are returned unchanged.
 */
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.Global.Model;
using System.ServiceModel;


namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    public class ElevatorsClient : ClientBase, IElevatorsServices
    {
        private IElevatorsServices client;

        public ElevatorsClient(string urlServiceWcf, ServiceCredential Credential)
            : base(urlServiceWcf + "/ElevatorsServices.svc", Credential)
        {
            this.Open();
        }

        public Results Get_ElevatorDetail(string deviceId, string code, string companyCode)
        {
            this.Open();
            return client.Get_ElevatorDetail(deviceId, code, companyCode);
        }

        public Results Get_ElevatorRegistry(string deviceId, string code, string companyCode)
        {
            this.Open();
            return client.Get_ElevatorRegistry(deviceId, code, companyCode);
        }

        /// <summary>
        /// visualizzaCessati is a bool?, so null reaches the service as a third state distinct from
        /// true and false.
        /// </summary>
        public Results List_Elevator(string deviceId, string typeSearch, string search, bool? visualizzaCessati, int index, int top, string IdRisorsa)
        {
            this.Open();
            return client.List_Elevator(deviceId, typeSearch, search, visualizzaCessati, index, top, IdRisorsa);
        }

        public Results List_ElevatorSearch(string deviceId, string typeSearch, string search, bool? visualizzaCessati, int index, int top, string IdRisorsa)
        {
            this.Open();
            return client.List_ElevatorSearch(deviceId, typeSearch, search, visualizzaCessati, index, top, IdRisorsa);
        }

        /// <summary>
        /// Creates the factory before base.Open so the credential behaviour can be swapped on it,
        /// then creates the channel.
        /// </summary>
        public new void Open()
        {
            ChannelFactory = new ChannelFactory<IElevatorsServices>(Binding, Endpoint);
            base.Open();
            client = ((ChannelFactory<IElevatorsServices>)ChannelFactory).CreateChannel();
        }
    }
}
