/*
 * Declares four WCF operations on lifts. Each is a JSON POST whose body is one object keyed by the
 * parameter names, and each is answered with a Results object. Every operation takes deviceId
 * first. Two fetch a single lift by code and companyCode, and two page through lists.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using RenbeRex.ElevApp.Services.Model;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// Lifts: list, search, detail and registry card.
    /// </summary>
    [ServiceContract]
    public interface IElevatorsServices
    {
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_ElevatorDetail(string deviceId, string code, string companyCode);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_ElevatorRegistry(string deviceId, string code, string companyCode);

        /// <summary>
        /// The parameter names, IdRisorsa included, are the JSON keys clients send, so renaming one
        /// changes the wire contract. Of these parameters, only visualizzaCessati may be null.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results List_Elevator(string deviceId, string typeSearch, string search, bool? visualizzaCessati, int index, int top, string IdRisorsa);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results List_ElevatorSearch(string deviceId, string typeSearch, string search, bool? visualizzaCessati, int index, int top, string IdRisorsa);
    }
}
