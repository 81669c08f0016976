using RenbeRex.ElevApp.Services.Model;
using System.ServiceModel;

namespace GaltaZa.Client.BL.Client
{
    /// <summary>
    /// Wraps the resources service: the technicians a supervisor follows.
    /// </summary>
    public class Client_Risorse : ClientBase
    {
        RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.RisorseClient client;

        public Client_Risorse(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            address = new EndpointAddress(UrlBase + "/RisorseServices.svc");
            client = new RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.RisorseClient(UrlBase, Credential);
        }
    }
}
