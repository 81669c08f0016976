using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using RenbeRex.ElevApp.Services.Model;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// Unlike the other contracts, these operations answer in XML, so clients must parse XML
    /// responses here. Get_Sms takes no parameters, so its wrapped request body carries no members.
    /// Set_Notifica_Vista takes a non-nullable DateTime, so clients must always send a date.
    /// </summary>
    [ServiceContract]
    public interface INotificationServices
    {
        /// <summary>
        /// ResponseFormat is XML on purpose to match the rest of this contract. Switching it to
        /// JSON changes the payload every caller parses.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Xml)]
        [OperationContract]
        Results Get_Sms();

        /// <summary>
        /// Restituisce il registrationId per l'invio di notifiche con Google Cloud Messanging
        /// </summary>
        /// <param name="customerCode">Codice cliente per riconoscere il mittente delle notifiche</param>
        /// <param name="userId">Codice dell'utente per permettere l'indirizzamento separato dei messaggi</param>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Xml)]
        Results Get_RegistrationId(string customerCode, string userId);


        /// <summary>
        /// restituisce la lista delle notifiche per l'utente passato come parametro
        /// </summary>
        /// <param name="deviceId">deviceId con il quale viene effetuata al richiesta</param>
        /// <param name="idRisorsaCollegata">id dell'utente del quale restituire la lista</param>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Xml)]
        [OperationContract]
        Results Get_List_Notify(string deviceId, string idRisorsaCollegata);

        /// <summary>
        /// restituisce il file della notifica passata come parametro
        /// </summary>
        /// <param name="id">Id della notifica</param>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Xml)]
        [OperationContract]
        Results Get_Notify(int id);

        /// <summary>
        /// Salva la notifica sul server e la restituisce 
        /// </summary>
        /// <param name="Tipo">Tipo della notifica</param>
        /// <param name="NotificationAction">Action della notifica di tipo Internal</param>
        /// <param name="NotificationParams">Parametri della notifica di tipo Internal</param>
        /// <param name="idUtenteFrom">Id del mittente della notifica</param>
        /// <param name="idUtenteTo">Id del destinatario della notifica</param>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Xml)]
        [OperationContract]
        Results Insert_Notify(string Tipo, string NotificationAction, string NotificationParams, string idUtenteFrom, string idUtenteTo);

        /// <summary>
        /// Modifica le info di visualizzazzione delle notifiche
        /// </summary>
        /// <param name="ID">ID della notifica</param>
        /// <param name="Date">Data di visualizzazione</param>
        /// <param name="Letta">Letta?</param>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Xml)]
        [OperationContract]
        Results Set_Notifica_Vista(int ID, DateTime Date, bool Letta);

        /// <summary>
        /// Restituisce il Totale delle notifiche
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Xml)]
        [OperationContract]
        Results Get_TotalNotify(string Utente);
    }
}
