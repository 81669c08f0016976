/*
 * Declares the WCF contract for customer queries over HTTP: one GET operation bound to a
 * query-string URI and three POST operations that read named arguments from a wrapped body, each
 * returning a Model.Results as JSON.
 */
using RenbeRex.ElevApp.Model;
using System;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace RenbeRex.ElevApp.Services
{
    [ServiceContract]
    public interface ICustomersServices
    {
        /// <summary>
        /// Query values bind to parameters by placeholder name, and index and top must parse as
        /// integers for the call to reach the method.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "List_CustomerSearch.json?deviceId={deviceId}&typeSearch={typeSearch}&search={search}&index={index}&top={top}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Model.Results List_CustomerSearch(string deviceId, string typeSearch, string search, int index, int top);

        [OperationContract]
        [WebInvoke(Method = "POST",
         BodyStyle = WebMessageBodyStyle.Wrapped,
         ResponseFormat = WebMessageFormat.Json)]
        Model.Results List_Customer(string  deviceId,string typeSearch, string search, int index, int top, string companyCode);

        /// <summary>
        /// Wrapped style means the request body must carry deviceId, code and companyCode as named
        /// members of one object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
         BodyStyle = WebMessageBodyStyle.Wrapped,
         ResponseFormat = WebMessageFormat.Json)]
        Model.Results Get_CustomerDetail(string deviceId, int code, string companyCode);

        [OperationContract]
        [WebInvoke(Method = "POST",
         BodyStyle = WebMessageBodyStyle.Wrapped,
         ResponseFormat = WebMessageFormat.Json)]
        Model.Results Get_Customer_StatementDetail(string deviceId, string customerCode, string administratorCode, string companyCode); 
    }
}
