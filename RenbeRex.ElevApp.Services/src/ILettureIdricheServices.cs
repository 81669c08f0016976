/*
 * Declares a WCF contract whose operations list zones, condomini and contatori and return Results.
 * List_Condomini narrows by a zone code and List_Contatori by a condominium code, and both also
 * take a list of LettureIdriche_PeriodoElaborazione. SalvaLetture sends readings back, and
 * Get_ParametriCalcolo fetches calculation parameters.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// Every operation is a POST with a Wrapped JSON body, so the body is one object whose members
    /// are named exactly as the parameters.
    /// </summary>
    [ServiceContract]
    public interface ILettureIdricheServices
    {
        /// <summary>
        /// The index and top parameters page the result. The nullable lastDate may be sent as null.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results List_Zone(string deviceId, string typeSearch, string search, int index, int top, DateTime? lastDate);

        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results List_Condomini(string deviceId, string typeSearch, string codiceZona, List<LettureIdriche_PeriodoElaborazione> periodiElaborazione, string search, int index, int top, DateTime? lastDate);

        /// <summary>
        /// codiceCondominio is an int, unlike the string codiceZona, so clients must send it as a
        /// JSON number.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results List_Contatori(string deviceId, string typeSearch, int codiceCondominio, List<LettureIdriche_PeriodoElaborazione> periodiElaborazione, string search, int index, int top, DateTime? lastDate);

        /// <summary>
        /// All the readings go in a single request as one JSON array.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results SalvaLetture(string deviceId,List<LettureIdriche_Contatore> letture);

        /// <summary>
        /// dateLastUpdate is nullable, so clients may send null.
        /// </summary>
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Get_ParametriCalcolo(string deviceId, DateTime? dateLastUpdate);
    }
}
