/*
 * Client proxy for the PostIt WCF service at "/PostItServices.svc" under the given base URL.
 * Before every forwarded call, Open builds a new factory and channel, and results and exceptions
 * pass straight back to the caller. Ids travel as strings, and optional values as nullable types.
 */
using System;
using System.ServiceModel;
using RenbeRex.ElevApp.Model;
using RenbeRex.Global.Model;
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    public class PostItClient : ClientBase, IPostItServices
    {
        /// <summary>
        /// Proxy from the latest Open, replaced on each operation.
        /// </summary>
        IPostItServices client;

        public PostItClient(string urlServiceWcf, ServiceCredential Credential)
            : base(urlServiceWcf + "/PostItServices.svc", Credential)
        {
            Open();
        }

        public Results Get_PostIt_Administrator_List(string deviceId, string AdministratorCode)
        {
            Open();
            return client.Get_PostIt_Administrator_List(deviceId, AdministratorCode);
        }

        public Results Get_PostIt_Elevator_List(string deviceId, string ElevatorCode)
        {
            Open();
            return client.Get_PostIt_Elevator_List(deviceId, ElevatorCode);
        }

        public Results Get_Total_PostIt_Impianti(string deviceID, string CodiceImpianto)
        {
            Open();
            // The parameter is spelled deviceID here but is forwarded in the same position as
            // deviceId elsewhere.
            return client.Get_Total_PostIt_Impianti(deviceID, CodiceImpianto);
        }

        public void Open()
        {
            // Setting the factory before base.Open() and casting it afterwards both rely on this
            // assignment.
            ChannelFactory = new ChannelFactory<IPostItServices>(Binding, Endpoint);
            base.Open();//apre la connessione wcf
            client = ((ChannelFactory<IPostItServices>)ChannelFactory).CreateChannel();
        }

        public Results PostIt_Aggiungi(string deviceId, string codImpianto, string testo, int? progChiamata, int? annoChiamata, DateTime? dataVisita, string tipo)
        {
            Open();
            // progChiamata, annoChiamata and dataVisita are nullable. A null is sent as null, and
            // no default is filled in here.
            return client.PostIt_Aggiungi(deviceId, codImpianto, testo, progChiamata, annoChiamata, dataVisita, tipo);
        }

        public Results PostIt_Elimina(string deviceId, string id)
        {
            Open();
            // The id is a string and is forwarded without parsing or validation.
            return client.PostIt_Elimina(deviceId, id);
        }

        public Results PostIt_Evadi(string deviceId, string id)
        {
            Open();
            return client.PostIt_Evadi(deviceId, id);
        }

        public Results PostIt_Modifica(string deviceId, string id, string testo)
        {
            Open();
            // testo goes through unchanged, so an empty or null text reaches the service as given.
            return client.PostIt_Modifica(deviceId, id, testo);
        }
    }
}
