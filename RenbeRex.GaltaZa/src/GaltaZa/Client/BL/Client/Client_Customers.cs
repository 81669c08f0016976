/*
 * Wraps a CustomersClient service proxy to search customers, fetch one customer's detail and fetch
 * a customer statement. Each lookup passes App.BL.DeviceId first, stores the answer in this
 * class's own Result field, and returns DataResult cast to the expected type only when ResultCode
 * is OperationOK. Any exception or other result code yields null. Client() adds the security
 * header through AddHeader before handing out the proxy, whereas the lookup methods call the proxy
 * without adding it.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using RenbeRex.Global.Model;
using RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile;
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.GaltaZa.MasterDetail;

namespace GaltaZa.Client.BL.Client
{
    /// <summary>
    /// Customer lookups, following the same null-on-failure pattern as the other clients.
    /// </summary>
    public class Client_Customers : ClientBase
    {
        private CustomersClient client;

        /// <summary>
        /// This field hides ClientBase.Result, so Client_Opened does not clear it.
        /// </summary>
        private Results Result;

        public Client_Customers(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            // UrlBase must not end with a slash, or the address gets "//CustomersServices.svc".
            address = new EndpointAddress(UrlBase + "/CustomersServices.svc");
            client = new CustomersClient(UrlBase, Credential);
        }

        public CustomersClient Client()
        {
            AddHeader();
            return client;
        }

        public List<Customer_ListItem> Get_ElencoClienti(string typeSearch, string filter)
        {
            try
            {
                // The search is limited to the first 50 matches.
                Result = client.List_CustomerSearch(App.BL.DeviceId, typeSearch, filter, 0, 50);
            }
            catch
            {
                // Transport and proxy errors become null here, so callers cannot tell them apart
                // from a non-OK result code.
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    // The cast sits outside the try, so a DataResult of another type throws
                    // InvalidCastException to the caller.
                    return (List<Customer_ListItem>)Result.DataResult;
                }
            return null;
        }

        public Customer_Details Get_CustomerDetail(int code, string companyCode)
        {
            try
            {
                // Unlike the administrator detail call, the code is sent as an int.
                Result = client.Get_CustomerDetail(App.BL.DeviceId, code, companyCode);
            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (Customer_Details)Result.DataResult;
                }
            return null;
        }

        public Customer_Statement_Details Get_CustomerStatementDetails(string codeCliente, string codeAmmini, string companyCode)
        {
            try
            {
                // Needs both the customer code and the administrator code.
                Result = client.Get_Customer_StatementDetail(App.BL.DeviceId, codeCliente, codeAmmini, companyCode);
            }
            catch (Exception)
            {
                // Catching Exception behaves like the bare catch blocks above.
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (Customer_Statement_Details)Result.DataResult;
                }

            return null;
        }
    }
}
