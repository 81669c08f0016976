/*
 * Declares the WCF contract for document access over HTTP POST, where every operation reads named
 * arguments from a wrapped body; page counts and uploads answer with Model.Results, while page
 * images and PDFs come back as raw streams.
 */
using RenbeRex.ElevApp.Model;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace RenbeRex.ElevApp.Services
{
    [ServiceContract]
    public interface IDocumentServices
    {
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        Model.Results GetDocumentPageCount(string deviceId, string DocumentId);

        /// <summary>
        /// Returning Stream lets the method write the response body directly rather than through a
        /// serializer.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
         BodyStyle = WebMessageBodyStyle.Wrapped)]
        Stream GetDocumentPageImage(string deviceId, string DocumentId, int pageIndex);

        [OperationContract]
        [WebInvoke(Method = "POST",
         BodyStyle = WebMessageBodyStyle.Wrapped)]
        Stream GetDocumentPDF(string deviceId, string DocumentId, string Filename);

        [OperationContract]
        [WebInvoke(Method = "POST",
         BodyStyle = WebMessageBodyStyle.Wrapped)]
        Model.Results InsertFileDocumentAsyn(string deviceId, string documentId, byte[] data, int position, int lenght, string filename);
    }
}
