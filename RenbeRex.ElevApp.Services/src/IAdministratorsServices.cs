using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using RenbeRex.ElevApp.Services.Model;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// Gestione chiamate per condomini  (Bilancio o Anagrafica) (Amministratori)
    /// </summary>
    [ServiceContract]
    public interface IAdministratorsServices
    {
        /// <summary>
        /// Returns list of Administrators (and their elevator, balance sheet) with filter and order by flag
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <param name="typeSearch">Search type</param>
        /// <param name="search">Filter</param>
        /// <param name="index">Index</param>
        /// <param name="top">Amount</param>
        [WebGet(UriTemplate = "List_AdministratorSearch.json?deviceId={deviceId}&typeSearch={typeSearch}&search={search}&index={index}&top={top}",
          BodyStyle = WebMessageBodyStyle.Bare,
          RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results List_AdministratorSearch(string deviceId, string typeSearch, string search, int index, int top);

        /// <summary>
        /// Returns list of Administrators with filter and order by flag (array of RenbeRex.ElevApp.Model.List_Administrators)
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <param name="typeSearch">Search type</param>
        /// <param name="search">Filter</param>
        /// <param name="index">Index</param>
        /// <param name="top">Amount</param>
        /// <param name="companyCode">Company Code</param>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results List_Administrator(string deviceId, string typeSearch, string search, int index, int top, string companyCode);

        /// <summary>
        /// Returns chosen Administrators detail
        /// It uses RenbeRex.ElevApp.Model.Get_Administrator
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <param name="code">Id</param>
        /// <param name="companyCode">Company Code</param>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results Get_AdministratorDetail(string deviceId, string code, string companyCode);

        /// <summary>
        /// Returns the list of customers of a property
        /// It uses RenbeRex.ElevApp.Model.Elevators_Customer
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <param name="code">Condominio Code</param>
        /// <param name="search">Search filter</param>
        /// <param name="companyCode">Company Code</param>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results List_Customer(string deviceId, string code, string search, string companyCode);

        /// <summary>
        /// Returns the list of Elevator of an Administrator
        /// It uses RenbeRex.ElevApp.Model.Elevators_Administrator
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <param name="code">Condominio Code</param>
        /// <param name="search">Search filter</param>
        /// <param name="companyCode">Company Code</param>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results List_Elevators_Administrator(string deviceId, string code, string search, string companyCode);

        /// <summary>
        /// Returns the list of Elevator of an Customers
        /// It uses RenbeRex.ElevApp.Model.Elevators_Customer
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <param name="code">Condominio Code</param>
        /// <param name="search">Search filter</param>
        /// <param name="companyCode">Company Code</param>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results List_Elevators_Customer(string deviceId, string code, string search, string companyCode);
        

        /// <summary>
        /// Returns a list of statement
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <param name="code">Administrator Code</param>
        /// <param name="companyCode">Company Code</param>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results Get_Administrator_StatementDetail(string deviceId, string code, string companyCode);

    }    
}
