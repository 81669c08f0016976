/*
 * Wraps the administrators service with the same call pattern as the other clients. Each call is
 * forwarded with App.BL.DeviceId first, exceptions become a null result, and DataResult is cast
 * only when ResultCode is OperationOK. It covers an administrator search, one administrator's
 * details and statement, and elevator lists by administrator or by customer.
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
    public class Client_Administrators : ClientBase
    {
        private AdministratorsClient client;

        /// <summary>
        /// This private field hides the inherited public Result, so calls here store their replies
        /// only in this field. Base-class code such as Client_Opened, and any caller reading Result
        /// through the base property, see the base value instead.
        /// </summary>
        private Results Result;

        public Client_Administrators(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            address = new EndpointAddress(UrlBase + "/AdministratorsServices.svc");
            client = new AdministratorsClient(UrlBase, Credential);
        }

        public AdministratorsClient Client()
        {
            AddHeader();
            return client;
        }

        public List<Amministrator_ListItem> Get_ElencoAmministratori(string TypeSearch, string filter)
        {
            try
            {
                // The last two arguments are the fixed values 0 and 50; callers cannot change
                // them.
                Result = client.List_AdministratorSearch(App.BL.DeviceId, TypeSearch, filter, 0, 50);
            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    // The cast is outside the try, so a DataResult that is not this list type
                    // throws to the caller.
                    return (List<Amministrator_ListItem>)Result.DataResult;
                }
            return null;
        }

        public Amministrator_Details Get_AdministratorDetail(int code, string companyCode)
        {
            try
            {
                // The numeric code is sent in its string form, so 42 becomes "42".
                Result = client.Get_AdministratorDetail(App.BL.DeviceId, code.ToString(), companyCode);
            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (Amministrator_Details)Result.DataResult;
                }
            return null;
        }

        public Amministrator_Statement_Details Get_AdministratorStatementDetails(string code, string companyCode)
        {
            try
            {
                // Catching Exception here behaves the same as the bare catch used elsewhere in
                // this class.
                Result = client.Get_Administrator_StatementDetail(App.BL.DeviceId, code, companyCode);
            }
            catch (Exception)
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (Amministrator_Statement_Details)Result.DataResult;
                }

            return null;
        }

        public List<Elevator_ListItem> Get_ElencoElevator(string CodeAdmin, string companyCode)
        {
            try
            {
                // An empty string is sent as the third argument; the customer variant below does
                // the same.
                Result = client.List_Elevators_Administrator(App.BL.DeviceId, CodeAdmin, "", companyCode);
            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (List<Elevator_ListItem>)Result.DataResult;
                }
            return null;
        }

        public List<Elevator_ListItem> Get_ElencoElevator_Customer(string CodeCustomer, string companyCode)
        {
            try
            {
                Result = client.List_Elevators_Customer(App.BL.DeviceId, CodeCustomer, "", companyCode);
            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (List<Elevator_ListItem>)Result.DataResult;
                }
            return null;
        }
    }
}
