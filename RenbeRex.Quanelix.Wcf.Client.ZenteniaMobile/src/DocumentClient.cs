/*
 * Wraps the DocumentServices.svc endpoint as IDocumentServices for page counts, page images, PDF
 * downloads and file uploads. Each operation calls Open for a new factory and channel, then
 * forwards its arguments. Reads return the service's Stream or Results directly.
 */
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.Global.Model;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;


namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    public class DocumentClient : ClientBase, IDocumentServices
    {
        private IDocumentServices client;
        public DocumentClient(string urlServiceWcf, ServiceCredential Credential)
            : base(urlServiceWcf + "/DocumentServices.svc", Credential)
        {
            this.Open();
        }

        public Results GetDocumentPageCount(string deviceId, string DocumentId)
        {
            this.Open();
            return client.GetDocumentPageCount(deviceId, DocumentId);
        }

        /// <summary>
        /// The Stream comes straight from the channel; this class neither reads nor closes it, so
        /// the caller must consume and dispose it.
        /// </summary>
        public Stream GetDocumentPageImage(string deviceId, string DocumentId, int pageIndex)
        {
            this.Open();
            return client.GetDocumentPageImage(deviceId, DocumentId, pageIndex);
        }

        public Stream GetDocumentPDF(string deviceId, string DocumentId, string Filename)
        {
            this.Open();
            return client.GetDocumentPDF(deviceId, DocumentId, Filename);
        }

        /// <summary>
        /// Sends one block of file data. data, position and lenght go out as given, with no slicing
        /// or bounds checks here.
        /// </summary>
        public Results InsertFileDocumentAsyn(string deviceId, string documentId, byte[] data, int position, int lenght, string filename)
        {
            this.Open();
            return client.InsertFileDocumentAsyn(deviceId, documentId, data, position, lenght, filename);
        }

        public new void Open()
        {
            ChannelFactory = new ChannelFactory<IDocumentServices>(Binding, Endpoint);
            base.Open();
            client = ((ChannelFactory<IDocumentServices>)ChannelFactory).CreateChannel();
        }
    }
}
