/*
 * Wraps the CustomersServices.svc endpoint as ICustomersServices. Each operation calls Open for a
 * new factory and channel carrying the current credentials, then forwards its arguments and
 * returns the service's Results as received.
 */
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.Global.Model;
using System.ServiceModel;

namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    public class CustomersClient : ClientBase, ICustomersServices
    {
        private ICustomersServices client;

        public CustomersClient(string urlServiceWcf, ServiceCredential Credential)
            : base(urlServiceWcf + "/CustomersServices.svc", Credential)
        {
            this.Open();
        }

        /// <summary>
        /// The customer code is an int here, while the other customer operations take codes as
        /// strings. It is passed on unconverted.
        /// </summary>
        public Results Get_CustomerDetail(string deviceId, int code, string companyCode)
        {
            this.Open();
            return client.Get_CustomerDetail(deviceId, code, companyCode);
        }

        public Results Get_Customer_StatementDetail(string deviceId, string customerCode, string administratorCode, string companyCode)
        {
            this.Open();
            return client.Get_Customer_StatementDetail(deviceId, customerCode, administratorCode, companyCode);
        }

        public Results List_Customer(string deviceId, string typeSearch, string search, int index, int top, string companyCode)
        {
            this.Open();
            return client.List_Customer(deviceId, typeSearch, search, index, top, companyCode);
        }

        /// <summary>
        /// The search variant takes no company code, so only five arguments reach the service.
        /// </summary>
        public Results List_CustomerSearch(string deviceId, string typeSearch, string search, int index, int top)
        {
            this.Open();
            return client.List_CustomerSearch(deviceId, typeSearch, search, index, top);
        }

        /// <summary>
        /// Factory first, credentials through base.Open second, channel last; CreateChannel must
        /// come after the credentials are in place.
        /// </summary>
        public new void Open()
        {
            ChannelFactory = new ChannelFactory<ICustomersServices>(Binding, Endpoint);
            base.Open();
            client = ((ChannelFactory<ICustomersServices>)ChannelFactory).CreateChannel();
        }
    }
}
