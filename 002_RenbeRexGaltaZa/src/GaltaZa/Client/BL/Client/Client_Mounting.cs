using RenbeRex.ElevApp.Services.Model;
using System.ServiceModel;

namespace GaltaZa.Client.BL.Client
{
    /// <summary>
    /// Wraps the installation-order service: list, detail, start and end of work.
    /// </summary>
    public class Client_Mounting : ClientBase
    {
        RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.MountingClient client;

        public Client_Mounting(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            address = new EndpointAddress(UrlBase + "/MountingOrderServices.svc");
            client = new RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.MountingClient(UrlBase, Credential);
        }
    }
}
