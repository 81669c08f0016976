/*
 * Declares a WCF service contract where every operation is an HTTP POST with a wrapped body. The
 * request is one object whose member names must equal the parameter names exactly. The result
 * comes back inside a member named after the operation plus Result. The first four operations
 * answer in JSON and the last four in XML, so clients must parse each as declared.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using RenbeRex.ElevApp.Services.Model;

namespace RenbeRex.ElevApp.Services
{
    [ServiceContract]
    public interface ISystemServices
    {
        /// <summary>
        /// With the JSON format, a TrackPage call returns an object like {"TrackPageResult": ...}.
        /// TrackPage_End has no return value, so its response carries no result member.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results TrackPage(string deviceId, string page, string user, string companyCode, string id);
        
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        void TrackPage_End(string id);
        
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string Get_Version(string deviceId, string package, string platform);
        
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results VerifyUpdateVersion(string deviceId, string actualVersion, string package, string platform);

        /// <summary>
        /// The response format switches from JSON to XML from here on, so clients of these four
        /// operations need an XML reader.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method="POST", BodyStyle=WebMessageBodyStyle.Wrapped, ResponseFormat=WebMessageFormat.Xml)]
        Results Get_ListLabelText(Int32 idLanguage, DateTime? dateLastUpdate);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Xml)]
        void InsertLabelText(Int32 idLanguage, string pageName, string controlName, string text);

        /// <summary>
        /// These parameter names start with a capital letter, so the wrapped request must use
        /// DeviceId, ErrorMessage, StackTrace, CustomerCode and UserName spelled exactly so.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Xml)]
        void InsertLog(string DeviceId, string ErrorMessage, string StackTrace, string CustomerCode, string UserName);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Xml)]
        Results Get_ListLingue();
    }
}
