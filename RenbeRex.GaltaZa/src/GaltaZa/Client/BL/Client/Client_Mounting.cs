using System.Collections.Generic;
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.GaltaZa.MasterDetail;
using System.ServiceModel;

namespace GaltaZa.Client.BL.Client
{
    /// <summary>
    /// Wraps the installation-order service: list, detail, start and end of work. Every method
    /// returns null on any failure or on a result other than OperationOK; a refused start or end
    /// comes back as the order's detail with the reason in its validation.
    /// </summary>
    public class Client_Mounting : ClientBase
    {
        RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.MountingClient client;

        public Client_Mounting(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            address = new EndpointAddress(UrlBase + "/MountingOrderServices.svc");
            client = new RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.MountingClient(UrlBase, Credential);
        }

        public List<MountingOrder_ListItem> List_MountingOrderSearch(string typeSearch, string search, int index, int top)
        {
            try
            {
                Result = client.List_MountingOrder(App.BL.DeviceId, typeSearch, search, index, top);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.OperationOK)
                return (List<MountingOrder_ListItem>)Result.DataResult;
            return null;
        }

        public MountingOrder_Details MountingOrder_Details(string code)
        {
            try
            {
                Result = client.Get_MountingOrderDetail(App.BL.DeviceId, code);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.OperationOK)
                return (MountingOrder_Details)Result.DataResult;
            return null;
        }

        /// <summary>
        /// An empty activity code starts work on the order without an activity.
        /// </summary>
        public MountingOrder_Details StartWork(string code, string activityCode)
        {
            try
            {
                Result = client.Start_Work(App.BL.DeviceId, code, activityCode);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.OperationOK)
                return (MountingOrder_Details)Result.DataResult;
            return null;
        }

        /// <summary>
        /// With endActivity true the activity is closed for good; with false work only stops.
        /// </summary>
        public MountingOrder_Details EndWork(string code, string activityCode, bool endActivity)
        {
            try
            {
                Result = client.End_Work(App.BL.DeviceId, code, activityCode, endActivity);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.OperationOK)
                return (MountingOrder_Details)Result.DataResult;
            return null;
        }
    }
}
