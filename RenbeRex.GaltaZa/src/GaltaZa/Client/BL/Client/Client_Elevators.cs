/*
 * Wraps the elevators service for a search list, an elevator's details and its registry. Each
 * method first clears Result, then makes the call with App.BL.DeviceId first. An exception is
 * swallowed and leaves Result null, and only an OperationOK reply has its DataResult cast and
 * returned.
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
    public class Client_Elevators : ClientBase
    {
        private ElevatorsClient client;

        /// <summary>
        /// Hides the inherited Result, so replies stored here are not visible through the base
        /// class's public Result property.
        /// </summary>
        private Results Result;

        public Client_Elevators(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            address = new EndpointAddress(UrlBase + "/ElevatorsServices.svc");
            client = new ElevatorsClient(UrlBase, Credential);
        }

        public ElevatorsClient Client()
        {
            AddHeader();
            return client;
        }

        public List<Elevator_ListItem> Get_ElencoImpianti(string Typesearch, string search, bool? VisualizzaImpCessati)
        {
            // Clearing Result first matters because the catch below is empty: without this line, a
            // failed call would fall back to the previous reply.
            Result = null;
            try
            {
                // Besides the search arguments, the call passes the fixed values 0 and 50 and the
                // currently selected user from App.BL. VisualizzaImpCessati may be null and is
                // forwarded as is.
                Result = client.List_ElevatorSearch(App.BL.DeviceId, Typesearch, search, VisualizzaImpCessati, 0, 50, App.BL.UtenteSelezionato);
            }
            catch (Exception)
            {
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (List<Elevator_ListItem>)Result.DataResult;
                }
            return null;
        }
        
        public Elevator_Details Get_ElencoElevator(string Code, string companyCode)
        {
            Result = null;
            try
            {
                Result = client.Get_ElevatorDetail(App.BL.DeviceId, Code, companyCode);
            }
            catch
            {
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (Elevator_Details)Result.DataResult;
                }
            return null;
        }

        public Elevator_Registry Get_ElevatorRegistry(string Code, string companyCode)
        {
            Result = null;
            try
            {
                Result = client.Get_ElevatorRegistry(App.BL.DeviceId, Code, companyCode);
            }
            catch
            {
            }
            if (Result != null)
                if (Result.ResultCode == EnResultsType.OperationOK)
                {
                    return (Elevator_Registry)Result.DataResult;
                }
            return null;
        }
    }
}
