/*
 * Wraps the remote ImpiantiClient service for the app. Each query method clears the shared Result
 * field, calls one remote operation with App.BL.DeviceId, swallows any exception, and returns the
 * typed DataResult only when the result code is Corretto; otherwise it returns null, or an empty
 * list for the plant-list query. Because Result is overwritten on every call, Get_ElencoImpianti
 * reads it right after Get_ElencoImpianti_wcf to tell an empty page from a failure. Depending on a
 * device parameter, the plant list is either synced into the local data context and queried there,
 * or fetched from the server directly. The two Set_ methods catch nothing.
 */
using RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.GaltaZa.Model;
using RenbeRex.Global.Model;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.ElevApp.Services.Model;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace GaltaZa.Client.BL.Client
{
    public class Client_Impianti : ClientBase
    {
        /// <summary>
        /// Created once in the constructor and reused by every call. Client() hands out this same
        /// instance.
        /// </summary>
        ImpiantiClient client;
        /// <summary>
        /// Holds the response of the most recent call. Each method sets it to null first, so a call
        /// that throws leaves null rather than an earlier response.
        /// </summary>
        Results Result;
        public Client_Impianti(BasicHttpBinding binding, string urlBase)
        {

            this.UrlBase = urlBase;

            // The endpoint address is kept on the base class. The client below is built from
            // UrlBase and Credential instead, so Credential must already be set when the
            // constructor runs.
            this.address = new EndpointAddress(UrlBase + "/ImpiantiServices.svc");
            client = new ImpiantiClient(UrlBase, this.Credential);
        }


        public RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.ImpiantiClient Client()
        {
            // AddHeader runs on every request for the client, so callers that use the client
            // directly still go through it.
            this.AddHeader();
            return client;
        }

        public RenbeRex.ElevApp.Model.TagNfc Get_Tag(string idTag)
        {
            Result = null;

            // Any exception, including a network failure, is dropped here and ends as a null
            // return.
            try
            {
                Result = client.Get_Tag(App.BL.DeviceId, idTag);
            }
            catch { }

            if (Result != null && Result.ResultCode == EnResultsType.Corretto)
            {
                // The cast is outside the try, so a DataResult of another type throws
                // InvalidCastException to the caller.
                return (RenbeRex.ElevApp.Model.TagNfc)Result.DataResult;
            }

            return null;
        }

        public RenbeRex.ElevApp.Model.TagNfc Set_Tag_Impianto(RenbeRex.ElevApp.Model.TagNfc tag)
        {
            Result = null;

            try
            {
                Result = client.Set_Tag_Impianto(App.BL.DeviceId, tag);
            }
            catch { }

            if (Result != null && Result.ResultCode == EnResultsType.Corretto)
            {
                return (RenbeRex.ElevApp.Model.TagNfc)Result.DataResult;
            }

            return null;
        }

        public List<RenbeRex.ZenteniaMobile.Model.DocumentoAllegato> Get_CertificatiConformita(string CodiceImpianto)
        {
            Result = null;

            try
            {
                // Only the first company of the logged-in user is sent. Since this is evaluated
                // inside the try, an empty ListCompany ends as null, not as an exception.
                Result = client.Get_CertificatiConformita(App.BL.DeviceId, App.BL.UtenteLoggato.ListCompany[0].Codice, CodiceImpianto);
            }
            catch { }

            if (Result != null && Result.ResultCode == EnResultsType.Corretto)
            {
                return (List<RenbeRex.ZenteniaMobile.Model.DocumentoAllegato>)Result.DataResult;
            }

            return null;
        }


        public List<Lista_ImpiantiVicini_Item> Get_ListaImpiantiVicini(double latitude, double longitude,
           EnOperazioniImpiantiVicini tipoRicerca, int tipoIntervento, string CodiceImpianto)
        {
            Result = null;

            try
            {
                // The search type enum is sent as its int value, together with the selected user
                // and the current Ditta code.
                Result = client.Get_ListaImpiantiVicini(App.BL.DeviceId, App.BL.UtenteSelezionato, latitude, longitude, (int)tipoRicerca, tipoIntervento, App.BL.Ditta.Codice, CodiceImpianto);

            }
            catch { }


            if (Result != null && Result.ResultCode == EnResultsType.Corretto)
            {
                return (List<Lista_ImpiantiVicini_Item>)Result.DataResult;
            }

            return null;
        }

        public RenbeRex.ZenteniaMobile.Model.Impianto_Detail Get_ImpiantoDetail(string user, string progImpianto, string ditta)
        {
            Result = null;

            try
            {
                Result = client.Get_ImpiantoDetail(App.BL.DeviceId, user, progImpianto, ditta);

            }
            catch (Exception e)
            {
            }



            // App.BL.VerifyResult takes the place of the plain null check used by the other
            // methods. The result code is still checked afterwards.
            if (App.BL.VerifyResult(Result) && Result.ResultCode == EnResultsType.Corretto)
            {
                return (Impianto_Detail)Result.DataResult;
            }
            return null;
        }

        public List<RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item> Get_ElencoImpianti(string typeSearch, string search, int? lenghtSearchStart, int index = 0, int top = 0, DateTime? dateLastUpdate = null)
        {


            // Sync mode applies when the device parameter reads "1" and typeSearch is not "10".
            // "10" is the type the sync loop sends itself, so such a search always goes to the
            // server.
            if (App.BL.Client.client_Users.Get_DeviceParameter(RenbeRex.ElevApp.Model.EnDeviceParameter.SincronizzaListaImpianti,
                RenbeRex.ElevApp.Model.EnDeviceParameterFuncion.Scaricamento) == "1" && typeSearch != "10")
            {
                // The download runs only for an empty search. With a search term, the local table
                // is queried as it stands.
                if (string.IsNullOrEmpty(search))
                {

                    // Only rows changed since the newest local date are requested, so each sync is
                    // incremental.
                    dateLastUpdate = App.BL.DataContext.Lista_Impianto_Item.LastDate();

                    List<RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item> list = new List<RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item>();
                    List<RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item> scaricati = new List<RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item>();
                    index = 0;
                    top = 200;
                    // Pages of 200 are fetched from index 0 upward (0, 200, 400, ...) until a page
                    // comes back empty. Get_ElencoImpianti_wcf returns an empty list on any failure
                    // too, so the pages are saved together only when the server sent the empty
                    // page or said there is none: after a failed page none is saved, and the next
                    // sync starts again from the same date instead of skipping the rows that never
                    // came.
                    while (list != null)
                    {
                        list = Get_ElencoImpianti_wcf("10", "", lenghtSearchStart, index, top, dateLastUpdate);
                        // For example, 450 new rows come as pages of 200, 200 and 50 at index 0,
                        // 200 and 400. Index 600 then returns an empty page, and all 450 rows are
                        // saved together.
                        if (list.Count > 0)
                        {
                            index += top;
                            scaricati.AddRange(list);
                        }
                        else
                        {
                            // NoData also counts as a clean end, so a first page with no changes
                            // ends the loop without an error. An empty scaricati list is passed to
                            // SaveItems in that case.
                            if (Result != null && (Result.ResultCode == EnResultsType.Corretto || Result.ResultCode == EnResultsType.NoData))
                                App.BL.DataContext.Lista_Impianto_Item.SaveItems(scaricati);
                            list = null;
                        }
                    }
                }
                // The caller's index and top are ignored here. At most 100 local rows from
                // position 0 are returned.
                return App.BL.DataContext.Lista_Impianto_Item.Get_ElencoImpianti(typeSearch, search, 0, 100);
            }
            else
            {
                // Without sync, the server is asked for the first 200 rows, whatever index and top
                // were passed.
                return Get_ElencoImpianti_wcf(typeSearch, search, lenghtSearchStart, 0, 200, dateLastUpdate);
            }
        }

        public List<RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item> Get_ElencoImpianti_wcf(string typeSearch, string search, int? lenghtSearchStart, int index, int top, DateTime? dateLastUpdate)
        {
            Result = null;

            try
            {
                Result = client.Get_ListaImpianti(App.BL.DeviceId, typeSearch, search, false, index, top, dateLastUpdate);

            }
            catch (Exception e)
            {
            }


            // Any other result code, or a null Result, falls through to the empty list below.
            if (Result != null && Result.ResultCode == EnResultsType.Corretto)
            {
                var list = (List<RenbeRex.ZenteniaMobile.Model.Lista_Impianto_Item>)Result.DataResult;
                List<RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item> listNew = new List<RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item>();

                foreach (var item in list)
                {
                    // Each server item is copied property by property into the local DataModel
                    // type that SaveItems and the local query use.
                    var itemNew = ReflectionCopy.Copy<RenbeRex.ZenteniaMobile.Model.Lista_Impianto_Item, RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item>(item);
                    // CompanyCode and CustomerCode are set explicitly after the copy, so they hold
                    // the server values whatever the copy did with them.
                    itemNew.CompanyCode = item.CompanyCode;
                    itemNew.CustomerCode = item.CustomerCode;
                    listNew.Add(itemNew);
                }
                return listNew;

            }
            // An empty list rather than null keeps list.Count in the sync loop from throwing.
            // Result tells that loop whether this meant no more data.
            return new List<RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item>();
        }

        public List<CausaleFermoImpianto> Get_CausaleFermoImpianto(string Ditta)
        {
            Result = null;

            try
            {
                Result = client.Get_CausaleFermoImpianto(App.BL.DeviceId, Ditta);
            }
            catch { }

            // Null on failure or on any result code other than Corretto.
            if (Result != null && Result.ResultCode == EnResultsType.Corretto)
            {
                return (List<CausaleFermoImpianto>)Result.DataResult;
            }

            return null;
        }

        public Impianto_DatiTecnici Get_Impianto_DatiTecnici(string Code)
        {
            Result = null;

            try
            {
                Result = client.Get_Impianto_DatiTecnici(App.BL.DeviceId, Code);
            }
            catch { }

            // Same pattern as above: null unless the call succeeded with Corretto.
            if (Result != null && Result.ResultCode == EnResultsType.Corretto)
            {
                return (Impianto_DatiTecnici)Result.DataResult;
            }

            return null;
        }

        /// <summary>
        /// Nothing is returned; a failure reaches the caller as the exception raised by the call.
        /// </summary>
        public void Set_FermaImpianto(string Ditta, string Note, DateTime DataOraInizio, string CausaleKey, string CodiceImpianto, string idCommessa,    int? ChiamataAnno, int? ChiamataNumero , string TipoVis, DateTime?    DataVisita)
        {
            // The logged-in user's CodeUser is sent as the user who stops the plant.
            client.Set_FermaImpianto(App.BL.DeviceId, Ditta, Note, DataOraInizio, CausaleKey, App.BL.UtenteLoggato.CodeUser, CodiceImpianto, idCommessa, ChiamataAnno, ChiamataNumero, TipoVis, DataVisita);
        }

        public void Set_FineFermoImpianto(string ditta, string CodiceImpianto, DateTime? DataAttivazioneImpianto,
            string idCommessa, int? ChiamataAnno, int? ChiamataNumero, string TipoVis, DateTime? DataVisita)
        {
            // Unlike Set_FermaImpianto, this sends App.BL.UtenteSelezionato rather than the
            // logged-in user's code. Exceptions reach the caller here as well.
            client.Set_FineFermoImpianto(App.BL.DeviceId, ditta, App.BL.UtenteSelezionato,
                CodiceImpianto, DataAttivazioneImpianto, idCommessa, ChiamataAnno, ChiamataNumero, TipoVis, DataVisita);
        }
    }
}
