using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.AppMag.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// Each operation here uses a Wrapped body, so the JSON request is an object whose member names
    /// must match the parameter names exactly, including case and the accented "quantità". Renaming
    /// a parameter therefore breaks every client that already sends that body.
    /// Insert_ArticoloInventario_mobile has no WebInvoke, so on a WebHttp endpoint it falls back to
    /// POST at its own operation name with the default XML response format, unlike its JSON twin.
    /// Get_Rilevazione and Get_Rilevazioni take identical parameters and differ only in name, so a
    /// client picks one by the URI segment alone. In the paging operations, index is zero-based and
    /// top is the page size, for example index 20 and top 10 asks for the third page of ten.
    /// </summary>
    [ServiceContract]
    public interface IInventoryServices
    {
        /// <summary>
        /// Restituisce i magazzini disponibili nel sistema.
        /// </summary>
        /// <param name="deviceId">ID del dispositivo</param>
        /// <param name="sedi">Identifica se restituire anche i magazzini determinati dalle sedi.</param>
        /// <param name="DaInterventi">Identifica se restituire anche i magazzini determinati dagli interventi.</param>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results List_Get_Magazzini(string deviceId, bool sedi, bool DaInterventi);

        /// <summary>
        /// Restituisce l'elenco degli articoli disponibili in inventario in base agli imput inseriti.
        /// </summary>
        /// <param name="deviceId">Id del dispositivo</param>
        /// <param name="famigliaArticolo">Eventuale famiglia articolo</param>
        /// <param name="magazzino">Magazzino</param>
        /// <param name="codArticolo">Eventuale codice Articolo</param>
        /// <param name="barcode">Eventuale barcode</param>
        /// <param name="descrizione">Eventuale descrizione</param>
        /// <param name="NFC">Eventule codice NFC</param>
        /// <param name="index">Indice di partenza (0 per il primo)</param>
        /// <param name="top">Numero di elementi da restituire</param>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Get_ListaArticoli(string deviceId, string famigliaArticolo, int magazzino, string codArticolo, string barcode, string descrizione, string NFC, int index, int top);

        /// <summary>
        /// Restituisce l'{Inventory_Item} la cui descrizione corrisponda all'input.
        /// </summary>
        /// <param name="deviceId">Id del dispositivo</param>
        /// <param name="famigliaArticolo">Eventuale famiglia articolo</param>
        /// <param name="codArticolo">Codice Articolo</param>
        /// <param name="barcode">Eventuale barcode</param>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_Articolo(string deviceId, string famigliaArticolo, string codArticolo, string barcode);

        /// <summary>
        /// Aggiunge l'articolo all'inventario, selezionando prima la riga se già presente, daltrimento inserendo la riga in ordine di caricamento. 
        /// </summary>
        /// <param name="deviceId">Id del dispositivo</param>
        /// <param name="magazzino">Magazzino in cui aggiungere l'articolo</param>
        /// <param name="famigliaArticolo">Famiglia</param>
        /// <param name="codArticolo">Codice</param>
        /// <param name="quantità">Quantità inventariata</param>
        /// <param name="numRilevazione">Numero di riga dell'inventario, -1 per crearne una nuova.</param>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Insert_ArticoloInventario(string deviceId, int magazzino, string famigliaArticolo, string codArticolo, double quantità, int numRilevazione);

        /// <summary>
        /// Aggiunge l'articolo all'inventario, selezionando prima la riga se già presente, daltrimento inserendo la riga in ordine di caricamento. 
        /// </summary>
        /// <param name="deviceId">Id del dispositivo</param>
        /// <param name="magazzino">Magazzino in cui aggiungere l'articolo</param>
        /// <param name="famigliaArticolo">Famiglia</param>
        /// <param name="codArticolo">Codice</param>
        /// <param name="quantità">Quantità inventariata</param>
        /// <param name="numRilevazione">Numero di riga dell'inventario, -1 per crearne una nuova.</param>
        [OperationContract]
        Results Insert_ArticoloInventario_mobile(string deviceId, int magazzino, string famigliaArticolo, string codArticolo, double quantità, int numRilevazione);

        /// <summary>
        /// Restituisce i riferimenti del magazzino.
        /// </summary>
        /// <param name="deviceId">Id del dispositivo</param>
        /// <param name="magazzino">Magazzino da Leggere</param>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Get_Magazzino(string deviceId, int magazzino);

        /// <summary>
        /// Restituisce la rilevazione per l'articolo nel magazzino, se esistente, altrimenti -1
        /// </summary>
        /// <param name="deviceId">Id del dispositivo</param>
        /// <param name="magazzino">Magazzino</param>
        /// <param name="famigliaArticolo">Eventuale famiglia Articolo</param>
        /// <param name="codArticolo">Codice articolo</param>
        /// <param name="barcode">Eventeule barcode Articolo</param>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Get_Rilevazione(string deviceId, int magazzino, string famigliaArticolo, string codArticolo, string barcode);

        /// <summary>
        /// Restituisce la rilevazione per l'articolo nel magazzino, se esistente, altrimenti -1
        /// </summary>
        /// <param name="deviceId">Id del dispositivo</param>
        /// <param name="magazzino">Magazzino</param>
        /// <param name="famigliaArticolo">Eventuale famiglia Articolo</param>
        /// <param name="codArticolo">Codice articolo</param>
        /// <param name="barcode">Eventeule barcode Articolo</param>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Get_Rilevazioni(string deviceId, int magazzino, string famigliaArticolo, string codArticolo, string barcode);
    }
}
