/*
 * Declares a WCF service contract for login, device parameters, push registration and GPS
 * positions. Every operation is an HTTP POST with a wrapped body, so request members must be named
 * exactly as the parameters. Results arrive inside a member named after the operation plus Result.
 * Login alone sets no ResponseFormat, so its format comes from the endpoint defaults, while every
 * other operation answers in JSON.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ElevApp.Model;
namespace RenbeRex.ElevApp.Services
{
    [ServiceContract]
    public interface IUsersServices
    {

        /// <summary>
        /// A client of Login sends eight members, deviceId through idLanguage. Of these,
        /// savePassword and idLanguage are non-nullable, so null is not an accepted value for them.
        /// </summary>
        [OperationContract]       
        [WebInvoke(Method="POST", BodyStyle=WebMessageBodyStyle.Wrapped)]
        Results Login(string deviceId, string companyCode, string username, string password, bool savePassword, string infoDevice, string version,int idLanguage);


        /// <summary>
        /// LoginHttps takes the same eight parameters as Login plus isHttpsCall, and unlike Login
        /// it declares a JSON response.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results LoginHttps(string deviceId, string companyCode, string username, string password, bool savePassword, string infoDevice, string version, int idLanguage,bool isHttpsCall);
        
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results GetDataLogin(string deviceId);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Set_InfoDevice(string deviceId, string infoDevice);

        /// <summary>
        /// GetDeviceParameter and SetDeviceParameter pass the parameter and function as plain
        /// strings, while Set_DeviceParameter takes enums instead. The member name funcion is part
        /// of the wire contract as spelled.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results GetDeviceParameter(string deviceId, string parameter, string funcion);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results SetDeviceParameter(string deviceId, string parameter, string value, string funcion);


        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results RegisterPushNotification(string deviceId, string pushRegisterId);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_Ditta(string deviceId);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_ParametriMobile(string deviceId);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Set_LanguageUser(string deviceId, int languageId);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results GetDeviceParameters(string deviceId); 

        /// <summary>
        /// The JSON serializer sends the two enum arguments as their numeric values, so renumbering
        /// those enums changes the meaning of what existing clients send.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Set_DeviceParameter(string deviceId, EnDeviceParameter param, string value,EnDeviceParameterFuncion function);



        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results ChangePassword(string username, string oldPassword, string newPassword);

        /// <summary>
        /// This call identifies the position by deviceId and user, while the variant below uses
        /// userName and idUser with no device id. Both require a non-nullable dataRilevazione,
        /// written in WCF JSON as /Date(milliseconds)/.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Set_GPSPosition(string deviceId, string user, string latitude, string longitude, DateTime dataRilevazione);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Set_GPSPositionZenteniaMobile(string userName, string idUser, string latitude, string longitude, DateTime dataRilevazione);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_GPSPosition(string deviceId, string userName);

    }
}
