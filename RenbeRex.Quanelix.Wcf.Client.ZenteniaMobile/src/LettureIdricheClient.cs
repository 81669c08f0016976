/*
 * Client proxy for the LettureIdriche WCF service at "/LettureIdricheServices.svc" under the given
 * base URL. Before each forwarded call, Open builds a new factory and channel, and the service's
 * Results comes back without any handling. Lists and nullable dates are passed through as the
 * caller supplies them.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using RenbeRex.ElevApp.Model;
using RenbeRex.Global.Model;
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    public class LettureIdricheClient : ClientBase, ILettureIdricheServices
    {
        /// <summary>
        /// Proxy from the most recent Open. It is null only before the constructor's Open
        /// completes.
        /// </summary>
        ILettureIdricheServices client;

        public LettureIdricheClient(string urlServiceWcf, ServiceCredential Credential)
            : base(urlServiceWcf + "/LettureIdricheServices.svc", Credential)
        {
            Open();
        }

        public Results Get_ParametriCalcolo(string deviceId, DateTime? dateLastUpdate)
        {
            Open();
            // A null dateLastUpdate is sent as null, and no default date is substituted here.
            return client.Get_ParametriCalcolo(deviceId, dateLastUpdate);
        }

        public Results List_Condomini(string deviceId, string typeSearch, string codiceZona, List<LettureIdriche_PeriodoElaborazione> periodiElaborazione, string search, int index, int top, DateTime? lastDate)
        {
            Open();
            // The periodiElaborazione list is serialized and sent as is. A null list is not
            // replaced by an empty one, and index and top reach the service unchanged.
            return client.List_Condomini(deviceId, typeSearch, codiceZona, periodiElaborazione, search, index, top, lastDate);
        }

        public Results List_Contatori(string deviceId, string typeSearch, int codiceCondominio, List<LettureIdriche_PeriodoElaborazione> periodiElaborazione, string search, int index, int top, DateTime? lastDate)
        {
            Open();
            return client.List_Contatori(deviceId, typeSearch, codiceCondominio, periodiElaborazione, search, index, top, lastDate);
        }

        public Results List_Zone(string deviceId, string typeSearch, string search, int index, int top, DateTime? lastDate)
        {
            Open();
            return client.List_Zone(deviceId, typeSearch, search, index, top, lastDate);
        }

        public void Open()
        {
            // The fully qualified System.ServiceModel name refers to the same generic factory type
            // that the other clients reach through their using directive.
            ChannelFactory = new System.ServiceModel.ChannelFactory<ILettureIdricheServices>(Binding, Endpoint);
            base.Open();//apre la connessione wcf
            client = ((System.ServiceModel.ChannelFactory<ILettureIdricheServices>)ChannelFactory).CreateChannel();
        }

        public Results SalvaLetture(string deviceId, List<LettureIdriche_Contatore> letture)
        {
            Open();
            // The whole letture list goes in this one call, so a failure on the channel loses the
            // call as a whole rather than any single reading.
            return client.SalvaLetture(deviceId, letture);
        }
    }
}
