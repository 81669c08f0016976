/*
 * Declares a WCF contract for articoli letti: adding, reading, changing, deleting, counting and
 * clearing them, and writing carico and scarico movements from a list. Lookups cover causali,
 * document types, magazzini, barcode decoding and article search. The intervento variants identify
 * the visit by ProgChiamata, anno, datavisita, tipovisita, CodiceImpianto and IdCommessa. All
 * operations but one are POSTs with Wrapped bodies and JSON responses. The exception is a GET that
 * reads deviceId from the query string.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using RenbeRex.AppMag.Model;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.Global.Model;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// List_Get_Magazzini has the same signature here as in IInventoryServices. A class
    /// implementing both interfaces can therefore satisfy both with one public method.
    /// </summary>
    [ServiceContract]
    public interface IProductsServices
    {
        /// <summary>
        /// This is the only GET in the contract. deviceId comes from the query string, as in
        /// List_ArticoliLetti.json?deviceId=X. With Bare style, the response is the Results object
        /// itself rather than an object wrapping it.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "List_ArticoliLetti.json?deviceId={deviceId}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Results List_ArticoliLetti(string deviceId);

        /// <summary>
        /// Wrapped style wraps the response too: WCF places the result under a member named after
        /// the operation plus Result, for example List_ArticoliResult.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results List_Articoli(string deviceId);

        /// <summary>
        /// This takes the same single deviceId as the GET at List_ArticoliLetti, but as a POST with
        /// a JSON body.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results List_Get_ArticoliLetti(string deviceId);

        /// <summary>
        /// idRiga is a string key that ModificaArticoloLetto and EliminaArticoloLetto also take.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results LeggiArticoloLetto(string deviceId, string idRiga);

        /// <summary>
        /// Document, operation, causale and magazzino codes are nullable and may be null. sequenza
        /// and quantita are non-nullable value types, so null cannot be sent for them. The key
        /// member is spelled Idkey here.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results AggiungiArticoloLetto(string deviceId, byte? tipoDocumento, byte? tipoOperazione, byte? codiceCausale, byte? codiceCausaleDuplicazione, int? codiceMagazzinoScarico, int? codiceMagazzinoCarico, int sequenza, string barcodeArticolo, string codiceArticolo, string descrizioneArticolo, double quantita, string Idkey);

        /// <summary>
        /// Only quantita can be changed through this call. The row is found by idRiga.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results ModificaArticoloLetto(string deviceId, string idRiga, double quantita);

        //  Get articolo letto !=  List_Get_ArticoliLetti
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Get_ArticoloLetto(string DeviceId, int? ProgChiamata, int? AnnoChiamata, int? DataVisita, string TipoVisita, string CodiceImpianto, string IdCommessa, string FamigliaArticolo, string CodiceArticolo);

        /// <summary>
        /// Restituisce il totale degli articoli letti raggruppati per codice articolo e causale movimento
        /// </summary>
        /// <param name="deviceId">Id del device richiedente</param>
        /// <param name="ProgChiamata">Progressivo chiamata</param>
        /// <param name="anno">Anno chiamata</param>
        /// <param name="datavisita">Progressivo Data visita</param>
        /// <param name="tipovisita">Tipo visita</param>
        /// <param name="CodiceImpianto">Codice impianto</param>
        /// <param name="IdCommessa">Id della commessa</param>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Get_Intervento_TotaleArticoliLetti(string deviceId, string Ditta, int? ProgChiamata, int? anno, int? datavisita, string tipovisita, string CodiceImpianto, string IdCommessa);

        /// <summary>
        /// This removes the row with the given idRiga.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results EliminaArticoloLetto(string deviceId, string idRiga);

        /// <summary>
        /// deviceId is the only input, with no filter.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results ConteggioArticoliLetti(string deviceId);

        /// <summary>
        /// The signature has only deviceId: no row id or filter.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results CancellaTuttiIDati(string deviceId);

        /// <summary>
        /// The barcode is passed as a string.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results DecodificaArticoloDaBarcode(string deviceId, string barcode);

        /// <summary>
        /// deviceId is the only input.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results List_Get_CausaliMagazzino(string deviceId);

        /// <summary>
        /// deviceId is the only input.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Get_ListTipoDocumento(string deviceId);

        /// <summary>
        /// causale is a byte, so only 0 to 255 can be sent. A larger JSON number fails
        /// deserialization.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Get_CausaleMagazzino(string deviceId, byte causale);

        /// <summary>
        /// This matches IInventoryServices.List_Get_Magazzini exactly.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results List_Get_Magazzini(string deviceId, bool sedi, bool DaInterventi);

        /// <summary>
        /// Several ArticoloLetto_ListItem entries travel in one request as a JSON array.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results ScriviMovimentiCaricoScarico(string deviceId, List<ArticoloLetto_ListItem> listaArticoli);

        /// <summary>
        /// Unlike IInventoryServices.Get_ListaArticoli, there is no magazzino, index or top.
        /// Filtering is by nullable flags plus RicercaPer.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Get_ListaArticoli(string deviceId, string famigliaArticolo, string codArticolo, string barcode, string descrizione, bool? attivi, bool? eliminabili, bool? fuoriListino, bool? NonUtilizzabili, string RicercaPer);

        /// <summary>
        /// The intervento key fields are nullable. A caller tied to a commessa rather than a
        /// chiamata can leave the chiamata ones null.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Get_Intervento_ElencoArticoli(string deviceId, int? ProgChiamata, int? anno, int? datavisita, string tipovisita, string CodiceImpianto, string IdCommessa);

        /// <summary>
        /// This has the same twenty parameters as Set_SalvaArticoloLetto_Intervento. The key member
        /// is spelled IDkey, not Idkey as in AggiungiArticoloLetto, and JSON members must match
        /// that spelling.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Intervento_AggiungiArticoloLetto(string deviceId, string UserDescription, int? ProgChiamata, int? anno, int? datavisita, string tipovisita, string CodiceImpianto, string IdCommessa, byte? tipoDocumento, byte? tipoOperazione, byte? codiceCausale, byte? codiceCausaleDuplicazione, int? codiceMagazzinoScarico, int? codiceMagazzinoCarico, int sequenza, string barcodeArticolo, string codiceArticolo, string descrizioneArticolo, double quantita, string IDkey);

        /// <summary>
        /// Magazzini is sent as a complex JSON object under the magazzini member. The three flags
        /// are nullable.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Controllo_Magazzino(string deviceId, Magazzini magazzini, bool? NonUtilizzabile, bool? NonConsentireMovimentiConCommessa, bool? MaNonConsentireMovimentiSenzaCommessa);

        /// <summary>
        /// The parameter list is identical to Intervento_AggiungiArticoloLetto, so a client can
        /// build one body for either call.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Set_SalvaArticoloLetto_Intervento(string deviceId, string UserDescription, int? ProgChiamata, int? anno, int? datavisita, string tipovisita, string CodiceImpianto, string IdCommessa, byte? tipoDocumento, byte? tipoOperazione, byte? codiceCausale, byte? codiceCausaleDuplicazione, int? codiceMagazzinoScarico, int? codiceMagazzinoCarico, int sequenza, string barcodeArticolo, string codiceArticolo, string descrizioneArticolo, double quantita, string IDkey);
    }
}
