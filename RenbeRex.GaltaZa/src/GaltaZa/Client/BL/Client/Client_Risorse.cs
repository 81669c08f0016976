using System.Collections.Generic;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ZenteniaMobile.Model;
using System.ServiceModel;

namespace GaltaZa.Client.BL.Client
{
    /// <summary>
    /// Wraps the resources service: the technicians a supervisor follows.
    /// </summary>
    public class Client_Risorse : ClientBase
    {
        RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.RisorseClient client;

        public Client_Risorse(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            address = new EndpointAddress(UrlBase + "/RisorseServices.svc");
            client = new RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.RisorseClient(UrlBase, Credential);
        }

        /// <summary>
        /// Technicians followed by the logged-in supervisor, unfiltered. An empty list when the call
        /// fails.
        /// </summary>
        public List<Lista_Risorse_Supervisore> Get_List_RisorseSupervisore()
        {
            try
            {
                // The logged-in user's company is sent as the customer code.
                Result = client.Get_List_RisorseSupervisore(App.BL.DeviceId, App.BL.UtenteLoggato.CompanyCode, App.BL.UtenteLoggato.CodeUser, "");
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.OK)
                return (List<Lista_Risorse_Supervisore>)Result.DataResult;
            return new List<Lista_Risorse_Supervisore>();
        }
    }
}
