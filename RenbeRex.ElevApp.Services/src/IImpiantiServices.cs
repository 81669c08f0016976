/*
 * Declares the WCF operations a device uses on installations, all called as JSON POSTs whose body
 * wraps the parameters by name. Eight return a Results object. The two that stop and restart an
 * installation return nothing, so their callers get no code or message back. The company comes as
 * ditta or Ditta and the plant as CodiceImpianto or Code, and each JSON key must match that exact
 * casing.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services.Model;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// Installations: lists, detail, technical data, stops, NFC tags and certificates.
    /// </summary>
    [ServiceContract]
    public interface IImpiantiServices
    {
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_CausaleFermoImpianto(string deviceId, string ditta);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_CertificatiConformita(string deviceId, string ditta, string CodiceImpianto);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_ImpiantoDetail(string deviceId, string idRisorsaCollegata, string progImpianto, string ditta);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_Impianto_DatiTecnici(string deviceId, string Code);

        /// <summary>
        /// dateLastUpdate and visualizzaCessati may be null, while index and top are plain ints and
        /// cannot be.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_ListaImpianti(string deviceId, string typeSearch, string search, bool? visualizzaCessati, int index, int top, DateTime? dateLastUpdate);

        /// <summary>
        /// latitude and longitude are doubles sent as JSON numbers. tipoRicerca and tipoIntervento
        /// are bare ints.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_ListaImpiantiVicini(string deviceId, string idRisorsaCollegata, double latitude, double longitude, int tipoRicerca, int tipoIntervento, string ditta, string CodiceImpianto);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_Tag(string deviceId, string idTag);

        /// <summary>
        /// The TagNfc argument travels as a nested JSON object under the key tag and is read
        /// through its own data contract.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Set_Tag_Impianto(string deviceId, TagNfc tag);

        /// <summary>
        /// Returns void, so the response holds no Results. ChiamataAnno, ChiamataNumero and
        /// DataVisita are nullable and may be sent as null, but DataOraInizio may not.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        void Set_FermaImpianto(string deviceId, string Ditta, string Note, DateTime DataOraInizio, string CausaleKey, string idRisorsaCollegata, string CodiceImpianto, string idCommessa, int? ChiamataAnno, int? ChiamataNumero, string TipoVis, DateTime? DataVisita);

        /// <summary>
        /// Takes the same job, call and visit links as Set_FermaImpianto but no note or reason, and
        /// here the date, DataAttivazioneImpianto, is nullable.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        void Set_FineFermoImpianto(string deviceId, string Ditta, string idRisorsaCollegata, string CodiceImpianto, DateTime? DataAttivazioneImpianto, string idCommessa, int? ChiamataAnno, int? ChiamataNumero, string TipoVis, DateTime? DataVisita);
    }
}
