/*
 * Declares one POST operation taking device, customer code, user and filter strings.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using RenbeRex.ElevApp.Services.Model;

namespace RenbeRex.ElevApp.Services
{
    [ServiceContract]
    public interface IRisorseServices
    {
        /// <summary>
        /// ResponseFormat is not set, so replies use the WebInvoke default, XML.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_List_RisorseSupervisore(string deviceId, string CustomerCode, string user, string filter);
    }
}
