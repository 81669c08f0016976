/*
 * Client proxy for the notification WCF service at "/NotificationServices.svc" under the given
 * base URL. Each operation calls Open to build a new factory and channel, then forwards its
 * arguments and returns the service's Results unchanged. Some operations here send no device id at
 * all.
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
    public class NotificationClient : ClientBase, INotificationServices
    {
        /// <summary>
        /// Channel from the most recent Open. It is null until the constructor has run.
        /// </summary>
        INotificationServices client;

        public NotificationClient(string urlServiceWcf, ServiceCredential Credential)
            : base(urlServiceWcf + "/NotificationServices.svc", Credential)
        {
            Open();
        }

        public Results Get_List_Notify(string deviceId, string idRisorsaCollegata)
        {
            Open();
            return client.Get_List_Notify(deviceId, idRisorsaCollegata);
        }

        public Results Get_Notify(int id)
        {
            Open();
            // Only the numeric id is sent, with no device id, unlike most operations in these
            // clients.
            return client.Get_Notify(id);
        }

        public Results Get_RegistrationId(string customerCode, string userId)
        {
            Open();
            return client.Get_RegistrationId(customerCode, userId);
        }

        public Results Get_Sms()
        {
            Open();
            // Takes no arguments, so the result depends only on the service.
            return client.Get_Sms();
        }

        public Results Get_TotalNotify(string Utente)
        {
            Open();
            return client.Get_TotalNotify(Utente);
        }

        public Results Insert_Notify(string Tipo, string NotificationAction, string NotificationParams, string idUtenteFrom, string idUtenteTo)
        {
            Open();
            // All five strings are adjacent, so passing them in the wrong order still compiles.
            // The order must match the contract.
            return client.Insert_Notify(Tipo, NotificationAction, NotificationParams, idUtenteFrom, idUtenteTo);
        }

        public void Open()
        {
            // A new factory is built on every call from the inherited Binding and Endpoint.
            ChannelFactory = new ChannelFactory<INotificationServices>(Binding, Endpoint);
            base.Open();//apre la connessione wcf
            client = ((ChannelFactory<INotificationServices>)ChannelFactory).CreateChannel();
        }

        public Results Set_Notifica_Vista(int ID, DateTime Date, bool Letta)
        {
            Open();
            // Date is a non-nullable DateTime, so a value is always sent. A caller that supplies
            // none still sends default(DateTime).
            return client.Set_Notifica_Vista(ID, Date, Letta);
        }
    }
}
