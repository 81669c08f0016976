/*
 * Reads, counts and changes post-it notes through a generated service proxy, sending the device id
 * from App.BL with every request. Each method calls the proxy inside a try and stores the reply in
 * the Result field it inherits, or null when the call throws. The readers then unpack DataResult
 * only when ResultCode is OK. The constructor builds the proxy, so it must run before any call,
 * and every method overwrites the same Result, which therefore holds only the latest reply.
 */
using System;
using System.Collections.Generic;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ZenteniaMobile.Model;
using System.ServiceModel;

namespace GaltaZa.Client.BL.Client
{
    /// <summary>
    /// Wraps the post-it service: notes on installations and administrators. Lists come back empty
    /// and the count 0 when a call fails; the changes do not report their outcome.
    /// </summary>
    public class Client_PostIt : ClientBase
    {
        /// <summary>
        /// Generated proxy that every method below calls; it is built once per instance from the
        /// base URL and the inherited Credential.
        /// </summary>
        RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.PostItClient client;

        public Client_PostIt(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            // Full endpoint of the post-it service. A base URL that already ends with a slash
            // would give a double slash before PostItServices.svc.
            address = new EndpointAddress(UrlBase + "/PostItServices.svc");
            client = new RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.PostItClient(UrlBase, Credential);
        }

        public List<PostIt_Detail> Get_PostIt_Administrator_List(string administratorCode)
        {
            try
            {
                Result = client.Get_PostIt_Administrator_List(App.BL.DeviceId, administratorCode);
            }
            catch
            {
                // Any exception, a timeout or a service fault alike, is swallowed here, so the
                // check below falls through to the empty list.
                Result = null;
            }
            // The cast runs outside the try: a DataResult that is not a List<PostIt_Detail> throws
            // InvalidCastException to the caller.
            if (Result != null && Result.ResultCode == EnResultsType.OK)
                return (List<PostIt_Detail>)Result.DataResult;
            return new List<PostIt_Detail>();
        }

        public List<PostIt_Detail> Get_PostIt_Elevator_List(string elevatorCode)
        {
            try
            {
                Result = client.Get_PostIt_Elevator_List(App.BL.DeviceId, elevatorCode);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.OK)
                return (List<PostIt_Detail>)Result.DataResult;
            return new List<PostIt_Detail>();
        }

        /// <summary>
        /// Number of notes on the installation.
        /// </summary>
        public int Get_Total_PostIt(string codiceImpianto)
        {
            try
            {
                Result = client.Get_Total_PostIt_Impianti(App.BL.DeviceId, codiceImpianto);
            }
            catch
            {
                Result = null;
            }
            // Unboxing needs DataResult to be a boxed int exactly; a boxed long, for instance,
            // would throw outside the try.
            if (Result != null && Result.ResultCode == EnResultsType.OK)
                return (int)Result.DataResult;
            return 0;
        }

        /// <summary>
        /// A note on a call carries its number and year, one on a visit its date and type; the
        /// other keys are null.
        /// </summary>
        public void PostIt_Aggiungi(string codImpianto, string testo, int? progChiamata, int? annoChiamata, DateTime? dataVisita, string tipo)
        {
            try
            {
                Result = client.PostIt_Aggiungi(App.BL.DeviceId, codImpianto, testo, progChiamata, annoChiamata, dataVisita, tipo);
            }
            catch
            {
                Result = null;
            }
        }

        public void PostIt_Elimina(string id)
        {
            try
            {
                Result = client.PostIt_Elimina(App.BL.DeviceId, id);
            }
            catch
            {
                Result = null;
            }
        }

        public void PostIt_Evadi(string id)
        {
            try
            {
                Result = client.PostIt_Evadi(App.BL.DeviceId, id);
            }
            catch
            {
                Result = null;
            }
        }

        public void PostIt_Modifica(string id, string testo)
        {
            try
            {
                Result = client.PostIt_Modifica(App.BL.DeviceId, id, testo);
            }
            catch
            {
                Result = null;
            }
        }
    }
}
