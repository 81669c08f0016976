/*
 * Wraps the AdministratorsServices.svc endpoint as an IAdministratorsServices implementation,
 * passing each detail and list request straight to a WCF channel. Like the other ClientBase
 * clients, each operation calls Open first to get a new factory and channel with credentials
 * applied, then returns the service's Results untouched.
 */
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.Global.Model;
using System.ServiceModel;

namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    public class AdministratorsClient : ClientBase, IAdministratorsServices
    {
        private IAdministratorsServices client;

        /// <summary>
        /// The base address gets "/AdministratorsServices.svc" appended as is. A base that already
        /// ends in a slash therefore produces a doubled slash.
        /// </summary>
        public AdministratorsClient(string urlServiceWcf, ServiceCredential Credential)
            : base(urlServiceWcf + "/AdministratorsServices.svc", Credential)
        {
            this.Open();
        }

        public Results Get_AdministratorDetail(string deviceId, string code, string companyCode)
        {
            this.Open();
            return client.Get_AdministratorDetail(deviceId, code, companyCode);
        }

        public Results Get_Administrator_StatementDetail(string deviceId, string code, string companyCode)
        {
            this.Open();
            return client.Get_Administrator_StatementDetail(deviceId, code, companyCode);
        }

        public Results List_Administrator(string deviceId, string typeSearch, string search, int index, int top, string companyCode)
        {
            this.Open();
            return client.List_Administrator(deviceId, typeSearch, search, index, top, companyCode);
        }

        /// <summary>
        /// Unlike List_Administrator, this search takes no company code, so only the other five
        /// arguments reach the service.
        /// </summary>
        public Results List_AdministratorSearch(string deviceId, string typeSearch, string search, int index, int top)
        {
            this.Open();
            return client.List_AdministratorSearch(deviceId, typeSearch, search, index, top);
        }

        public Results List_Customer(string deviceId, string code, string search, string companyCode)
        {
            this.Open();
            return client.List_Customer(deviceId, code, search, companyCode);
        }

        public Results List_Elevators_Administrator(string deviceId, string code, string search, string companyCode)
        {
            this.Open();
            return client.List_Elevators_Administrator(deviceId, code, search, companyCode);
        }

        public Results List_Elevators_Customer(string deviceId, string code, string search, string companyCode)
        {
            this.Open();
            return client.List_Elevators_Customer(deviceId, code, search, companyCode);
        }

        /// <summary>
        /// Same sequence as the other clients: create a new typed factory, attach credentials
        /// through base.Open, then store a new channel in client.
        /// </summary>
        public new void Open()
        {
            ChannelFactory = new ChannelFactory<IAdministratorsServices>(Binding, Endpoint);
            base.Open();
            client = ((ChannelFactory<IAdministratorsServices>)ChannelFactory).CreateChannel();
        }
    }
}
