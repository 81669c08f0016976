using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.AppMag.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// Every operation takes deviceId as a wrapped JSON member, and renaming any parameter changes
    /// the request body clients must send. In List_MountingOrder, index is zero-based and top is
    /// the number of items to return.
    /// </summary>
    [ServiceContract]
    public interface IMountingOrderServices
    {
        /// <summary>
        /// Restituisce l'elenco dei Mounting Order in base ai parametri di ricerca
        /// </summary>
        /// <param name="deviceId">Id del device richiedente</param>
        /// <param name="typeSearch">Tipo di ricerca</param>
        /// <param name="search">Proprietà in base al quale effetturare la ricerca </param>
        /// <param name="index">Indice di partenza (0 per il primo)</param>
        /// <param name="top">Numero di elementi da restituire</param>
          [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results List_MountingOrder(string deviceId, string typeSearch, string search, int index, int top);


        /// <summary>
        /// Restituisce il dettaglio del Mounting Order
        /// </summary>
        /// <param name="deviceId">Id del device richiedente</param>
        /// <param name="code">Codice Commessa</param>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Get_MountingOrderDetail(string deviceId, string code);

        /// <summary>
        /// Inizio di un intervento.
        /// </summary>
        /// <param name="deviceId">Id del device richiedente</param>
        /// <param name="code">Codice Commessa</param>
        /// <param name="activitycode">Codice Attivita</param>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Start_Work(string deviceId, string code, string activitycode);

        /// <summary>
        /// Fine di un intervento.
        /// </summary>
        /// <param name="deviceId">Id del device richiedente</param>
        /// <param name="code">Codice Commessa</param>
        /// <param name="activitycode">Codice Attivita</param>
        /// <param name="endActivity">Chiusura forza delle attivita'</param>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results End_Work(string deviceId, string code, string activitycode, bool endActivity);
    }
}
