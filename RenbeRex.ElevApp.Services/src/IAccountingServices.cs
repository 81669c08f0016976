using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// Interfaccia servizio di contabilità
    /// </summary>
    [ServiceContract]
    public interface IAccountingServices
    {
        /// <summary>
        /// Dettaglio Estratto Conto
        /// </summary>
        /// <param name="deviceId">Identificativo dispositivo</param>
        /// <param name="CustomerCode">Codice Cliente</param>
        /// <param name="AdministratorCode">Codice Condominio</param>
        /// <param name="NumRif">Numero Riferimento</param>
        /// <param name="DateRif">Data Riferimento</param>
        /// <param name="companyCode">Codice Azienda (Console/Studio)</param>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results Get_Statement_Details(string deviceId, string CustomerCode, string AdministratorCode, string NumRif, string DateRif, string companyCode);

        /// <summary>
        /// Lista Customer Statement Search
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results Get_Accounting_Encashment_List(string deviceId, string customerCode, string administratorCode, string numDoc, string dateDoc, bool onlyPayment, bool loadExpandAll, string companyCode);

        /// <summary>
        /// Salvataggio Incasso singolo Elemento
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results Save_Accounting_Encashment_Item(string deviceId, string customerCode, string customerCodeFilter, string administratorCode, string numRif, string dateRif, string pay_Type_Net_Gross, string pay_Type_Down_Balance, string pay_Down, string residualCrossAmount, string residualNetAmount, string residualWithholdingTax, string assessable, string companyCode);


        /// <summary>
        /// Salvataggio Incasso multiplo Elemento (Pagante Tutto)
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results Save_Accounting_Encashment_Items_PayAll(string deviceId, string customerCode, string customerCodeFilter, string administratorCode, List<Accounting_Encashment_Customer_Statement_Details> statements, string companyCode);

        /// <summary>
        /// Get Acconting Pagnament List
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results Get_Accounting_Payments_Temp(string deviceId, string customerCode, string administratorCode, string companyCode);

        /// <summary>
        /// Salvo un temporaneo di un pagamento
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results Save_Accounting_Payment_Temp(string deviceId, string customerCode, string administratorCode, int id, string amount, string note, string bankCheck_Number, string bankCheck_Date, string photoData, int paymentType, string companyCode);

        /// <summary>
        /// Delete Payment temporary row
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results Delete_Accounting_Payment_Temp(string deviceId, string customerCode, string administratorCode, int id, string companyCode);

        /// <summary>
        /// Salva il record definitivo sulle tabelle definitive
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results Save_Accounting_Payments_Temp(string deviceId, string customerCode, string administratorCode, string companyCode);

        /// <summary>
        /// Elimina Incasso singolo Elemento
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results Delete_Accounting_Encashment_Item(string deviceId, string customerCode, string administratorCode, string numDoc, string dateDoc, string numRif, string dateRif, string companyCode);

        /// <summary>
        /// Verifica esistenza pagamento
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results Verify_Payment_Temp(string deviceId, string customerCode, string administratorCode, string companyCode);

        /// <summary>
        /// Salva le note sul condominio
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results Save_Accounting_Notes(string deviceId, string customerCode, string administratorCode, string notes, string companyCode);

        /// <summary>
        /// Legge le note sul condominio
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results Get_Accounting_Notes(string deviceId, string customerCode, string administratorCode, string companyCode);

        /// <summary>
        /// Delete Temporary row
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            BodyStyle = WebMessageBodyStyle.Wrapped,
            ResponseFormat = WebMessageFormat.Json)]
        Results Delete_Accounting_Encashment_Customer(string deviceId, string customerCode, string administratorCode, string companyCode);
    }
}
