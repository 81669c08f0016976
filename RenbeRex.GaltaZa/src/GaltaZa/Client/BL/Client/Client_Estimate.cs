/*
 * Wraps the estimate service. Get_Elenco_PreventiviOrdini follows the shared pattern: it stores
 * the reply in the inherited Result and returns the list only on OperationOK.
 * Get_EstimateAdministrator_List handles its reply differently.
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
    public class Client_Estimate : ClientBase
    {
        private EstimateClient client;

        public Client_Estimate(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            address = new EndpointAddress(UrlBase + "/EstimateServices.svc");
            client = new EstimateClient(UrlBase, Credential);
        }

        public EstimateClient Client()
        {
            AddHeader();
            return client;
        }

        public List<PreventiviOrdini_Lista> Get_Elenco_PreventiviOrdini(string ImpiantoCodice, DateTime InizioRicerca, int  Filtro)
        {
            try
            {
                // InizioRicerca and Filtro are forwarded unchanged after the device id and
                // elevator code.
                Result = client.Get_Elenco_PreventiviOrdini(App.BL.DeviceId, ImpiantoCodice, InizioRicerca, Filtro);

            }
            catch
            {
                Result = null;
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (List<PreventiviOrdini_Lista>)Result.DataResult;
                }
            return null;
        }

        public Estimate_Administrator_Details Get_EstimateAdministrator_List(string customerCode, string administratorCode,
            string filterViewOrderClosed, string filterEstimateOrderClosed, string elevatorCode, string numDoc, string dateDoc)
        {
            try
            {
                // The reply goes into a local variable, so Result keeps the previous call's value.
                // ResultCode is not checked, and DataResult is returned whatever the code. A null
                // reply or a DataResult of another type throws inside the try, so the method
                // returns null.
                var result = client.Get_EstimateAdministrator_List(App.BL.DeviceId, 
                                customerCode,administratorCode,filterViewOrderClosed, filterEstimateOrderClosed,
                                elevatorCode, numDoc, dateDoc);
                return (Estimate_Administrator_Details)result.DataResult;
            }
            catch
            {
            }
            return null;
        }

    }
}
