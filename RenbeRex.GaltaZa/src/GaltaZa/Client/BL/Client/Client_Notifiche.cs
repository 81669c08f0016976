using System;
using System.Collections.Generic;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.Global.Model;
using System.ServiceModel;

namespace GaltaZa.Client.BL.Client
{
    /// <summary>
    /// Wraps the notification service: the user's notifications and their read state.
    /// </summary>
    public class Client_Notifiche : ClientBase
    {
        RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.NotificationClient client;

        public Client_Notifiche(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            address = new EndpointAddress(UrlBase + "/NotificationServices.svc");
            client = new RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.NotificationClient(UrlBase, Credential);
        }

        /// <summary>
        /// Number of notifications of the logged-in user, shown on the toolbar icon. Any failure,
        /// including nobody logged in, gives 0.
        /// </summary>
        public int Get_TotalNotify()
        {
            try
            {
                Result = client.Get_TotalNotify(App.BL.UtenteLoggato.CodeUser);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.OK)
                return (int)Result.DataResult;
            return 0;
        }

        /// <summary>
        /// Notifications of the logged-in user. An empty list when the call fails.
        /// </summary>
        public List<Notify> Get_List_Notify()
        {
            try
            {
                Result = client.Get_List_Notify(App.BL.DeviceId, App.BL.UtenteLoggato.CodeUser);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.OK)
                return (List<Notify>)Result.DataResult;
            return new List<Notify>();
        }

        /// <summary>
        /// Records that the notification was seen now; letta is true when it was opened. The
        /// outcome is not reported.
        /// </summary>
        public void Set_Nitifica_Vista(int id, bool letta)
        {
            try
            {
                Result = client.Set_Notifica_Vista(id, DateTime.Now, letta);
            }
            catch
            {
                Result = null;
            }
        }
    }
}
