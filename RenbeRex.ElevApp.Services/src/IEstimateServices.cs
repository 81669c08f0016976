/*
 * Declares three WCF operations on quotes and orders. Each is a wrapped JSON POST that returns
 * Results, so a client sends one object whose keys match the parameter names exactly, casing
 * included.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using RenbeRex.ElevApp.Services.Model;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// Quotes and orders of an installation, a customer or an administrator.
    /// </summary>
    [ServiceContract]
    public interface IEstimateServices
    {
        /// <summary>
        /// InizioRicerca is a non-nullable DateTime, so it travels in the WCF JSON date form that
        /// DataContractJsonSerializer reads, never as null.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_Elenco_PreventiviOrdini(string deviceId, string ImpiantoCodice, DateTime InizioRicerca, int Filtro);

        /// <summary>
        /// All eight arguments are strings, dateDoc and the closed-order filters included, so the
        /// contract itself parses none of them.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_EstimateAdministrator_List(string deviceId, string customerCode, string administratorCode, string filterViewOrderClosed,
            string filterEstimateOrderClosed, string elevatorCode, string numDoc, string dateDoc);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_Estimate_Count(string deviceId, string ImpiantoCodice);
    }
}
