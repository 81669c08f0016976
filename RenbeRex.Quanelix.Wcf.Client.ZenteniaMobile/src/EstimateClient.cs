/*
 * Implements IEstimateServices over the EstimateServices.svc endpoint. Its list operations call
 * Open to build a new factory and channel with credentials, forward their arguments through that
 * channel, and return the service's Results as received.
 */
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.Global.Model;
using System;
using System.ServiceModel;


namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    public class EstimateClient : ClientBase, IEstimateServices
    {
        private IEstimateServices client;

        public EstimateClient(string urlServiceWcf, ServiceCredential Credential)
            : base(urlServiceWcf + "/EstimateServices.svc", Credential)
        {
            this.Open();
        }

        /// <summary>
        /// InizioRicerca is a DateTime value and cannot be null, unlike the nullable dates used by
        /// other clients. It is sent as given.
        /// </summary>
        public Results Get_Elenco_PreventiviOrdini(string deviceId, string ImpiantoCodice, DateTime InizioRicerca, int Filtro)
        {
            this.Open();
            return client.Get_Elenco_PreventiviOrdini(deviceId, ImpiantoCodice, InizioRicerca, Filtro);
        }

        public Results Get_EstimateAdministrator_List(string deviceId, string customerCode, string administratorCode, string filterViewOrderClosed,
            string filterEstimateOrderClosed, string elevatorCode, string numDoc, string dateDoc)
        {
            this.Open();
            return client.Get_EstimateAdministrator_List(deviceId, customerCode, administratorCode, filterViewOrderClosed, filterEstimateOrderClosed, elevatorCode, numDoc, dateDoc);
        }

        public Results Get_Estimate_Count(string deviceId, string ImpiantoCodice)
        {
            return null;
        }

        /// <summary>
        /// Typed factory first, then credentials through base.Open, then the channel stored in
        /// client.
        /// </summary>
        public new void Open()
        {
            ChannelFactory = new ChannelFactory<IEstimateServices>(Binding, Endpoint);
            base.Open();
            client = ((ChannelFactory<IEstimateServices>)ChannelFactory).CreateChannel();
        }
    }
}
