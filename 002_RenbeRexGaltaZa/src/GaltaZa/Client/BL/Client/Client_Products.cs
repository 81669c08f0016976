using RenbeRex.ElevApp.Services.Model;
using System.ServiceModel;

namespace GaltaZa.Client.BL.Client
{
    /// <summary>
    /// Wraps the products and warehouse service: warehouses, articles, barcodes, read articles and stock movements.
    /// </summary>
    public class Client_Products : ClientBase
    {
        RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.ProductsClient client;

        public Client_Products(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            address = new EndpointAddress(UrlBase + "/ProductsServices.svc");
            client = new RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.ProductsClient(UrlBase, Credential);
        }
    }
}
