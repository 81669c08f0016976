using RenbeRex.ElevApp.Services.Model;
using System.ServiceModel;

namespace GaltaZa.Client.BL.Client
{
    /// <summary>
    /// Wraps the notification service: the user's notifications and their read state.
    /// </summary>
    public class Client_Notifiche : ClientBase
    {
        RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.NotificationClient client;

        public Client_Notifiche(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            address = new EndpointAddress(UrlBase + "/NotificationServices.svc");
            client = new RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.NotificationClient(UrlBase, Credential);
        }
    }
}
