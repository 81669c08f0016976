using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.AppMag.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// The GET operations return a raw Stream, so WCF writes the bytes without JSON or XML
    /// wrapping. Their parameters come only from the query string named in each UriTemplate.
    /// </summary>
    [ServiceContract]
    public interface IMessageServices
    {
        /// <summary>
        /// Restituisce il numero di pagine di un'immagine (tiff) o di un PDF
        /// </summary>
        /// <param name="DocumentId">Id del documento sul server </param>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results GetDocumentPageCount(string DocumentId);


        /// <summary>
        /// Metodo Get di topdf, non serve provarlo sull'emulatore perchè non legge parametri nel body
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetDocumentPageImage.json?DocumentId={DocumentId}&pageIndex={pageIndex}")]
        Stream GetDocumentPageImage(string DocumentId, int pageIndex);
        /// <summary>
        /// The placeholder names in the UriTemplate must match the parameter names. This path and
        /// the next one differ only by the ".pdf" and ".json" segment, so both routes must stay
        /// distinct.
        /// </summary>
        [WebGet(UriTemplate = "GetDocumentPDF.pdf?CODE={CODE}&ATTACH={ATTACH}")]
        [OperationContract]
        Stream GetDocumentPDF_topdf(string CODE, string ATTACH);

        /// <summary>
        /// Same CODE and ATTACH query parameters as the ".pdf" route. Only the path segment selects
        /// this operation.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetDocumentPDF.json?CODE={CODE}&ATTACH={ATTACH}")]
        Stream GetDocumentPDF(string CODE, string ATTACH);
    }
}
