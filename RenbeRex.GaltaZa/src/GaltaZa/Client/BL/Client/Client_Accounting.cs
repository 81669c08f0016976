/*
 * Wraps the accounting service, forwarding each method's arguments to the matching call on the
 * stored AccountingClient with App.BL.DeviceId first. Every method uses the same pattern: any
 * exception becomes a null Result, and an OperationOK reply has its DataResult cast to the
 * expected model. Anything else returns null, or nothing for the void methods. The raw reply stays
 * in the inherited Result property, so a caller can tell a service error code apart from a failed
 * call, where Result is null.
 */
using System.Collections.Generic;
using System.ServiceModel;

using RenbeRex.Global.Model;
using RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile;
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.GaltaZa.MasterDetail;

namespace GaltaZa.Client.BL.Client
{
    public class Client_Accounting : ClientBase
    {
        /// <summary>
        /// Created once in the constructor and reused by every method. The methods call it
        /// directly, so they never run AddHeader themselves; only Client() does.
        /// </summary>
        private AccountingClient client;

        public Client_Accounting(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            // The address is the base URL with the service file appended as is: a base 'X' becomes
            // 'X/AccountingServices.svc', and a base ending in '/' gives a double slash.
            address = new EndpointAddress(UrlBase + "/AccountingServices.svc");
            // The service client receives the base URL and the credentials, not the address built
            // above; AddHeader rewrites only the address.
            client = new AccountingClient(UrlBase, Credential);
        }

        public AccountingClient Client()
        {
            // Attaches the security header to the address before handing out the client; a second
            // call adds nothing because the address already has a header.
            AddHeader();
            return client;
        }

        public Accounting_Statement_Details Get_Statement_Details(string CustomerCode, string AdminCode, string NRif, string DateRif, string companyCode)
        {
            try
            {
                // App.BL.DeviceId is read inside the try, so a null App.BL ends as a null Result
                // and a null return rather than an exception.
                Result = client.Get_Statement_Details(App.BL.DeviceId, CustomerCode, AdminCode, NRif, DateRif, companyCode);

            }
            catch
            {
                Result = null;
            }
            // A null Result (the call threw) and a non-OK code both fall through to null. The cast
            // sits outside the try, so a DataResult of another type throws InvalidCastException to
            // the caller. A null DataResult simply returns null.
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (Accounting_Statement_Details)Result.DataResult;
                }
            return null;
        }

        public Accounting_Encashment_List Get_Encashment_List(string CustomerCode, string AdminCode, string NumDoc, string DateDoc, bool OnlyPayment, bool loadExpandAll, string companyCode)
        {
            try
            {
                Result = client.Get_Accounting_Encashment_List(App.BL.DeviceId, CustomerCode, AdminCode, NumDoc, DateDoc, OnlyPayment, loadExpandAll, companyCode);

            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    // Only OperationOK returns the list; with any other code the reply is still in
                    // Result for the caller to inspect.
                    return (Accounting_Encashment_List)Result.DataResult;
                }
            return null;
        }
        /// <summary>
        /// Despite the Get_ prefix, this sends a save request. All amounts and payment-type values
        /// travel as strings, passed through with no conversion here.
        /// </summary>
        public Accounting_Encashment_List Get_Save_Accounting_Encashment_Item(string customerCode, string customerCodeFilter, string administratorCode,
            string numRif, string dateRif, string pay_Type_Net_Gross,
            string pay_Type_Down_Balance, string pay_Down, string residualCrossAmount, string residualNetAmount,
            string residualWithholdingTax, string assessable, string companyCode)
        {
            try
            {
                Result = client.Save_Accounting_Encashment_Item(App.BL.DeviceId, customerCode, customerCodeFilter, administratorCode,
                     numRif, dateRif, pay_Type_Net_Gross,
                     pay_Type_Down_Balance, pay_Down, residualCrossAmount, residualNetAmount, residualWithholdingTax, assessable, companyCode);
            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (Accounting_Encashment_List)Result.DataResult;
                }
            return null;
        }

        /// <summary>
        /// Returns nothing: the outcome of the delete can be read only through Result afterwards,
        /// which is null when the call threw.
        /// </summary>
        internal void Delete_Accounting_Encashment_Item(string customerCode, string administrator, string NumDoc, string dateDoc, string numRif, string dateRif, string companyCode)
        {
            try
            {
                Result = client.Delete_Accounting_Encashment_Item(App.BL.DeviceId,
                    customerCode, administrator, NumDoc, dateDoc, numRif, dateRif, companyCode);

            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {

                }
        }

        /// <summary>
        /// The statement list is forwarded as given, with no check or filtering, so a null or empty
        /// list reaches the service unchanged.
        /// </summary>
        internal Accounting_Encashment_List Save_Accounting_Encashment_Items_PayAll(string CustomerCode, string CustomerCodeFilter,
            string AdminCode, List<Accounting_Encashment_Customer_Statement_Details> statement, string companyCode)
        {
            try
            {
                Result = client.Save_Accounting_Encashment_Items_PayAll(App.BL.DeviceId,
                    CustomerCode, CustomerCodeFilter, AdminCode, statement, companyCode);

            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (Accounting_Encashment_List)Result.DataResult;
                }
            return null;
        }

        /// <summary>
        /// On OperationOK it returns the list carried by the delete reply, otherwise null.
        /// </summary>
        public Accounting_Encashment_List Delete_Accounting_Encashment_Customer(string customerCode, string adminCode, string companyCode)
        {
            try
            {
                Result = client.Delete_Accounting_Encashment_Customer(App.BL.DeviceId,
                    customerCode, adminCode, companyCode);

            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (Accounting_Encashment_List)Result.DataResult;
                }
            return null;
        }

        /// <summary>
        /// Void like the delete methods. To see whether the notes were saved, check Result
        /// afterwards: null means the call threw, otherwise ResultCode holds the service's answer.
        /// </summary>
        public void Save_Accounting_Notes(string customer, string administrator, string notes, string companyCode)
        {
            try
            {
                Result = client.Save_Accounting_Notes(App.BL.DeviceId, customer, administrator, notes, companyCode);

            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {

                }

        }
        public string Get_Accounting_Notes(string customer, string administrator, string companyCode)
        {
            try
            {
                Result = client.Get_Accounting_Notes(App.BL.DeviceId, customer, administrator, companyCode);

            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    // If DataResult is null this returns null, the same value returned on failure,
                    // so the two cases differ only in Result.
                    return (string)Result.DataResult;
                }
            return null;
        }

        public Accounting_Payments_Temp_Details Get_Accounting_Payments_Temp(string customerCode, string adminCode, string companyCode)
        {
            try
            {
                Result = client.Get_Accounting_Payments_Temp(App.BL.DeviceId, customerCode, adminCode, companyCode);
            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (Accounting_Payments_Temp_Details)Result.DataResult;
                }
            return null;
        }

        /// <summary>
        /// id and paymentType are ints passed unchanged. photoData is a string, so any image data
        /// must already be in text form when it reaches this method.
        /// </summary>
        public Accounting_Payments_Temp_Details Save_Accounting_Payment_Temp(string customer, string administrator, int id,
            string amount, string note, string bankCheck_Number, string bankCheck_Date, string photoData, int paymentType, string companyCode)
        {
            try
            {
                Result = client.Save_Accounting_Payment_Temp(App.BL.DeviceId, customer, administrator, id,
                    amount, note, bankCheck_Number, bankCheck_Date, photoData, paymentType, companyCode);
            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (Accounting_Payments_Temp_Details)Result.DataResult;
                }
            return null;
        }

        /// <summary>
        /// As with the other void calls, the outcome shows only through Result.
        /// </summary>
        internal void Delete_Accounting_Payment_Temp(string customerCode, string administratorCode, int id, string companyCode)
        {
            try
            {
                Result = client.Delete_Accounting_Payment_Temp(App.BL.DeviceId, customerCode, administratorCode,
                    id, companyCode);
            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {

                }
        }

        /// <summary>
        /// Same shape as Get_Accounting_Payments_Temp: it returns Accounting_Payments_Temp_Details
        /// on OperationOK and null otherwise.
        /// </summary>
        public Accounting_Payments_Temp_Details Verify_Payment_Temp(string customerCode, string administratorCode, string companyCode)
        {
            try
            {
                Result = client.Verify_Payment_Temp(App.BL.DeviceId, customerCode, administratorCode, companyCode);
            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (Accounting_Payments_Temp_Details)Result.DataResult;
                }
            return null;
        }

        /// <summary>
        /// On OperationOK this returns an Accounting_Encashment_List, not payment details.
        /// </summary>
        public Accounting_Encashment_List Save_Accounting_Payments_Temp(string CustomerCode, string AdminCode, string companyCode)
        {
            try
            {
                Result = client.Save_Accounting_Payments_Temp(App.BL.DeviceId, CustomerCode, AdminCode, companyCode);
            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (Accounting_Encashment_List)Result.DataResult;
                }
            return null;
        }
    }
}
