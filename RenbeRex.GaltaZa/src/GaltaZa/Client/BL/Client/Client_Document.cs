using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.Global.Model;

namespace GaltaZa.Client.BL.Client
{
    /// <summary>
    /// Keeps a queue of attachments and sends the first one to the service in chunks of at most
    /// 30000 bytes.
    /// </summary>
    public class Client_Document : ClientBase
    {
        private DocumentClient client;

        public Client_Document(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            address = new EndpointAddress(UrlBase + "/DocumentServices.svc");
            client = new DocumentClient(UrlBase, Credential);
        }

        #region Upload

        int indiceByteUpload;
        int sizeChunkUpload = 30000;

        /// <summary>
        /// Indice di scrittura su file
        /// </summary>
        int indiceFileUpload { get; set; }

        /// <summary>
        /// Lista dei documenti da uplodare sul server
        /// </summary>
        public List<DocumentoAllegato> DocumentiUpload { get; set; }

        public void UploadAsynk(DocumentoAllegato documento)
        {
            if (DocumentiUpload == null)
                DocumentiUpload = new List<DocumentoAllegato>();
            // Each queued document gets a fresh Guid, which overwrites any Id it already had. That
            // Id is later used for removal and as the upload key.
            documento.Id = Guid.NewGuid().ToString();
            DocumentiUpload.Add(documento);
        }

        public void RemoveDocument(string id)
        {
            if (DocumentiUpload == null)
                DocumentiUpload = new List<DocumentoAllegato>();
            // If several entries share the id, only the first one is removed. An unknown id does
            // nothing.
            var doc = DocumentiUpload.Where(M => M.Id == id).FirstOrDefault();
            if (doc != null)
                DocumentiUpload.Remove(doc);
        }

        /// <summary>
        /// Requires DocumentiUpload to hold at least one item; a null or empty list throws. Only
        /// the first document is sent, and it stays in the list. Returns its key, or null when a
        /// chunk is not accepted.
        /// </summary>
        public string StartUploadDocument()
        {

            DocumentoAllegato doc = DocumentiUpload[0];

            indiceByteUpload = 0;
            // indice is the cumulative byte count minus one, so it is the position of the last
            // byte sent. For 70000 bytes the chunks are 30000, 30000 and 10000, with indice 29999,
            // 59999 and 69999.
            int indice = -1;

            while (indiceByteUpload < doc.Data.Length)
            {
                int sizeChunk = sizeChunkUpload;
                if (doc.Data.Length - indiceByteUpload < sizeChunk)
                    sizeChunk = doc.Data.Length - indiceByteUpload;

                // Skip and Take re-enumerate the array from the start on every chunk.
                var bytes = doc.Data.Skip(indiceByteUpload).Take(sizeChunk);
                indice = indice + sizeChunk;
                // A chunk the service does not accept ends the upload with no key, so the caller
                // links no partial file.
                Result = client.InsertFileDocumentAsyn(App.BL.DeviceId, doc.Id, bytes.ToArray(), indice, doc.Data.Length, doc.FileName);
                if (Result == null || Result.ResultCode != RenbeRex.ElevApp.Services.Model.EnResultsType.Success)
                    return null;
                indiceByteUpload = indiceByteUpload + bytes.Count();
            }
            return doc.Id;
        }



        #endregion

        /// <summary>
        /// Restituisce il client attivo per la connessione WCF
        /// </summary>
        /// <returns></returns>
        public DocumentClient Client()
        {
            // Sets ok to true before adding the header.
            ok = true;
            AddHeader();
            return client;
        }

        public List<Document> GetDocumentPageCount(string DocumentId)
        {
            try
            {
                var result = client.GetDocumentPageCount(App.BL.DeviceId, DocumentId);
                // Casting inside the try means that a null result or the wrong type also ends up
                // as null.
                return (List<Document>)result.DataResult;
            }
            catch
            {
                return null;
            }
        }

        public Stream GetDocumentPageImage(string DocumentId, int indexPage)
        {
            try
            {
                // The stream is returned to the caller, who must dispose it.
                return client.GetDocumentPageImage(App.BL.DeviceId, DocumentId, indexPage);
            }
            catch
            {
            }
            return null;
        }
    }
}
