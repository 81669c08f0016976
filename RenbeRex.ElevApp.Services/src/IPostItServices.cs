using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.AppMag.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// Ids arrive as strings, even though they identify posts. The nullable progChiamata,
    /// annoChiamata and dataVisita parameters in PostIt_Aggiungi may be left out when the post is
    /// not tied to a call or visit. Every parameter name is part of the wrapped JSON body, so
    /// renaming one breaks callers.
    /// </summary>
    [ServiceContract]
    public interface IPostItServices
    {
        /// <summary>
        /// Restituisce l'elenco dei postit riferiti ad un condominio 
        /// </summary>
        /// <param name="deviceId">Id del device richiedente</param>
        /// <param name="AdministratorCode">Codice Condominio</param>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_PostIt_Administrator_List(string deviceId, string AdministratorCode);

        /// <summary>
        /// Restituisce l'elenco dei postit riferiti ad un impianto 
        /// </summary>
        /// <param name="deviceId">Id del device richiedente</param>
        /// <param name="ElevatorCode">Codice impianto per cui cercare i postit</param>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_PostIt_Elevator_List(string deviceId, string ElevatorCode);

        /// <summary>
        /// Modifica il testo di un postit
        /// </summary>
        /// <param name="deviceId">Id del device richiedente</param>
        /// <param name="id"> Id del postit </param>
        /// <param name="testo"> testo da inserire </param>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results PostIt_Modifica(string deviceId, string id, string testo);

        /// <summary>
        /// Elimina il postit passato come parametri
        /// </summary>
        /// <param name="deviceId">Id del device richiedente</param>
        ///  <param name="id"> id del postit che si vuole cancellare </param>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results PostIt_Elimina(string deviceId, string id);

        /// <summary>
        /// Aggiunge un postit ad un impaiato o ad un condominio
        /// </summary>
        /// <param name="deviceId">Id del device richiedente</param>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results PostIt_Aggiungi(string deviceId, string codImpianto, string testo, int? progChiamata, int? annoChiamata, DateTime? dataVisita, string tipo);

        /// <summary>
        /// Rende evaso il Postit passato come paramentro
        /// </summary>
        /// <param name="deviceId">Id del device richiedente</param>
        /// <param name="id">id del postit da aggiornare</param>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results PostIt_Evadi(string deviceId, string id);

        /// <summary>
        ///  Restituisce il conteggio dei postit relativi ad un impianto
        /// </summary>
        /// <param name="deviceID">Id del device richiedente</param>
        /// <param name="CodiceImpianto">Codice dell'impianto per cui cercare il numero di postit </param>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_Total_PostIt_Impianti(string deviceID, string CodiceImpianto);
    }
}
