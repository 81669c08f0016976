using RenbeRex.ElevApp.Services.Model;
using System.ServiceModel;

namespace GaltaZa.Client.BL.Client
{
    /// <summary>
    /// Wraps the post-it service: notes on installations and administrators.
    /// </summary>
    public class Client_PostIt : ClientBase
    {
        RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.PostItClient client;

        public Client_PostIt(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            address = new EndpointAddress(UrlBase + "/PostItServices.svc");
            client = new RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.PostItClient(UrlBase, Credential);
        }
    }
}
