/*
 * Wraps the interventions WCF service for the mobile app. It covers calls, maintenance visits and
 * their rounds, repairs, inspection visits, activities, work lines, attachments, signatures and
 * participants. Most methods call one operation on the shared InterventiClient, passing the device
 * id and a user code from App.BL. They store the reply in the inherited Result member and swallow
 * any exception, then turn Result into a typed value, an empty list or null according to
 * ResultCode or the type of DataResult. Callers that need the server's message read Result
 * afterwards. When the cache settings in App.BL are on, call lists, call details, maintenance
 * rounds and work families go through the local tables of App.BL.DataContext. Call state changes
 * are also written there, so the local copy reflects them without a server reply.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ServiceModel;
using RenbeRex.GaltaZa.BL.Control;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.AppMag.Model;
using RenbeRex.Global.Model;
using ChiamataDetail = RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail;
using Impianto = RenbeRex.GaltaZa.BL.DataModel.Impianto;
using Lavoro = RenbeRex.GaltaZa.BL.DataModel.Lavoro;
using FamigliaLavoro = RenbeRex.GaltaZa.BL.DataModel.FamigliaLavoro;
using Lista_Chiamate_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_Chiamate_Item;
using Lista_VisitaManutenzione_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_VisitaManutenzione_Item;
using Lista_VisitaManutenzione_Giro_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_VisitaManutenzione_Giro_Item;
using EnStatoVisitaManutenzione = RenbeRex.GaltaZa.BL.DataModel.EnStatoVisitaManutenzione;
using ModelBase = RenbeRex.Global.Model.ModelBase;
using Validation = RenbeRex.Global.Model.Validation;
using EnResultsType = RenbeRex.ElevApp.Services.Model.EnResultsType;
using Results = RenbeRex.ElevApp.Services.Model.Results;
using Risorsa = RenbeRex.ZenteniaMobile.Model.Risorsa;

namespace GaltaZa.Client.BL.Client
{
    /// <summary>
    /// One instance holds a single InterventiClient built in the constructor. Every method sends
    /// its request through it and leaves the reply in Result, so the caller can read
    /// Result.ResultCode or MessageResult after a method returns to learn more than the returned
    /// value tells.
    /// </summary>
    public class Client_Interventi : ClientBase
    {
        //Velocita fase 2
        public RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.InterventiClient client;


        public Client_Interventi(BasicHttpBinding binding, string urlBase)
        {
            // UrlBase is set first because the endpoint address and the proxy on the next lines
            // are both built from it.
            UrlBase = urlBase;
            // Result starts empty, so anything reading it before the first request sees null
            // rather than a reply.
            Result = null;
            // The endpoint is UrlBase with the service file name appended as given. A base that
            // already ends in a slash would produce a double slash, since nothing here trims it.
            address = new EndpointAddress(UrlBase + "/InterventiServices.svc");
            // The proxy is created here and lives as long as this object; the Opened handler is
            // attached right after, before any request is made.
            client = new InterventiClient(UrlBase, Credential);
            //Velocita fase 2
            client.Opened += Client_Opened;

        }

        /// <summary>
        /// Turns the service's call detail into the local ChiamataDetail through ReflectionCopy.
        /// The call operations below that get a detail back from the server use this to hand the
        /// caller the local type.
        /// </summary>
        public ChiamataDetail ConvertToChiamataDetail(RenbeRex.ZenteniaMobile.Model.ChiamataDetail chiamata)
        {
            return ReflectionCopy.Copy<RenbeRex.ZenteniaMobile.Model.ChiamataDetail, ChiamataDetail>(chiamata);
        }

        /// <summary>
        /// Same copy from the service plant type to the local Impianto.
        /// </summary>
        public Impianto ConvertToImpianto(RenbeRex.ZenteniaMobile.Model.Impianto impianto)
        {
            return ReflectionCopy.Copy<RenbeRex.ZenteniaMobile.Model.Impianto, Impianto>(impianto);
        }

        /// <summary>
        /// Prescribed works and plain works (next overload) both end up as the local Lavoro list
        /// through the same reflection copy.
        /// </summary>
        internal List<Lavoro> ConvertToLavoriList(List<RenbeRex.ZenteniaMobile.Model.Lavoro_Prescritto> list)
        {
            return ReflectionCopy.Copy<List<RenbeRex.ZenteniaMobile.Model.Lavoro_Prescritto>, List<Lavoro>>(list);
        }

        internal List<Lavoro> ConvertToLavoriList(List<RenbeRex.ZenteniaMobile.Model.Lavoro> list)
        {
            return ReflectionCopy.Copy<List<RenbeRex.ZenteniaMobile.Model.Lavoro>, List<Lavoro>>(list);
        }

        /// <summary>
        /// Component lines keep their own local type, Lavoro_Componenti, rather than being folded
        /// into Lavoro.
        /// </summary>
        internal List<RenbeRex.GaltaZa.BL.DataModel.Lavoro_Componenti> ConvertToComponenteLavoriList(List<RenbeRex.ZenteniaMobile.Model.Lavoro_Componenti> list)
        {
            return ReflectionCopy.Copy<List<RenbeRex.ZenteniaMobile.Model.Lavoro_Componenti>, List<RenbeRex.GaltaZa.BL.DataModel.Lavoro_Componenti>>(list);
        }

        /// <summary>
        /// Returns the list of calls. With UsaCache and UsaDisconesso_Chiamate both on and
        /// typeSearch other than "10", the list always comes from the local table, which is
        /// refreshed first when a connection is found; otherwise the server is asked and nothing is
        /// stored. Example: both settings true, typeSearch "0", online → download, replace the
        /// table, return the local rows; same settings offline → the rows stored last time.
        /// </summary>
        public List<Lista_Chiamate_Item> Get_ElencoChiamate(string user, string typeSearch, DateTime? lastDate)
        {
            // typeSearch "10" skips the local table entirely; note that Get_ElencoChiamate_wcf
            // itself always sends "10" to the server, whatever this method received.
            if (RenbeRex.GaltaZa.MasterDetail.App.BL.UsaCache && RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate && typeSearch != "10")
            {

                if (RenbeRex.GaltaZa.MasterDetail.App.VerificaConnessioneAttiva(false)) //false controlla solo la const intero
                {
                    lastDate = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.Chiamate.LastDate(RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato);
                    lastDate = null;

                    // This download sets Result, which the next lines read to decide whether the
                    // stored calls may be removed, so nothing may run in between that replaces
                    // Result.
                    List<Lista_Chiamate_Item> lastList = Get_ElencoChiamate_wcf(user, lastDate);

                    // The local table is emptied only once the server has sent the list, or said
                    // there is none. If the call fails, Get_ElencoChiamate_wcf returns an empty
                    // list and the cached calls stay for the offline list.
                    if (Result != null && (Result.ResultCode == EnResultsType.OK || Result.ResultCode == EnResultsType.NoData))
                        RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.Chiamate.DeleteAll();

                    //potrebbero esserci informazioni da salvare prima di aggiornare la chiamata
                    //se sto facendo un update
                    if (lastDate.HasValue)
                    {
                        foreach (var item in lastList)
                        {
                            Lista_Chiamate_Item itemSaved = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.Chiamate.GetItem(item.Chiamata_Anno, item.Chiamata_Numero);

                            if (itemSaved != null)
                            {
                                item.ID = itemSaved.ID;
                            }
                        }
                    }

                    // The downloaded list is written after any deletion above. When the download
                    // failed the list is empty, so this adds nothing and the old rows remain.
                    RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.Chiamate.SaveItems(lastList);

                }

                // The table is read back for App.BL.UtenteSelezionato, not for the user argument,
                // so the cached list returned is the selected user's.
                return RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.Chiamate.Get_Elenco_Chiamate(RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato);
            }
            else
                return Get_ElencoChiamate_wcf(user, lastDate); 
        }
           

        /// <summary>
        /// Latest activity of the selected user on this device for the current company. Null comes
        /// back both when there is no OK reply and when the request throws, so a null does not tell
        /// the two apart; Result does.
        /// </summary>
        public RenbeRex.ZenteniaMobile.Model.AttivitaDetail Attivita_LastDetail()
        {
            try
            {
                Result = client.Attivita_LastDetail(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato, RenbeRex.GaltaZa.MasterDetail.App.BL.Ditta.Codice);

                if (Result != null && Result.ResultCode == EnResultsType.OK)
                    return (RenbeRex.ZenteniaMobile.Model.AttivitaDetail)Result.DataResult;
            }
            catch
            { }

            return null;
        }

        /// <summary>
        /// Starts the activity with the given code. OK returns the server's detail; Invalid returns
        /// a new empty AttivitaDetail whose validation list holds the server's message, so the
        /// caller can show why it was refused; any other code, or no reply at all, returns null.
        /// </summary>
        public RenbeRex.ZenteniaMobile.Model.AttivitaDetail Inizia_Attivita(string activityCode)
        {
            try
            {
                Result = client.Attivita_Inizia(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato, RenbeRex.GaltaZa.MasterDetail.App.BL.Ditta.Codice, activityCode);
            }
            catch
            {

            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                {
                    RenbeRex.ZenteniaMobile.Model.AttivitaDetail actDetail = (RenbeRex.ZenteniaMobile.Model.AttivitaDetail)Result.DataResult;

                    return actDetail;
                }

                if (Result.ResultCode == EnResultsType.Invalid)
                {
                    // Built through a ModelBase variable to reach validation. The object really is
                    // an AttivitaDetail, so the cast on return always succeeds.
                    ModelBase obj = new RenbeRex.ZenteniaMobile.Model.AttivitaDetail();
                    obj.validation = new List<Validation>();
                    obj.validation.Add(
                    new Validation
                    {
                        Text = Result.MessageResult
                    });
                    return (RenbeRex.ZenteniaMobile.Model.AttivitaDetail)obj;
                }
            }

            return null;
        }

        /// <summary>
        /// Ends the activity. Unlike Inizia_Attivita an Invalid reply is not wrapped: anything but
        /// OK gives null and the message stays only in Result.MessageResult.
        /// </summary>
        public RenbeRex.ZenteniaMobile.Model.AttivitaDetail Termina_Attivita(string activityCode)
        {
            try
            {
                Result = client.Attivita_Fine(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato, RenbeRex.GaltaZa.MasterDetail.App.BL.Ditta.Codice, activityCode);
            }
            catch
            { }

            if (Result != null && Result.ResultCode == EnResultsType.OK)
                return (RenbeRex.ZenteniaMobile.Model.AttivitaDetail)Result.DataResult;

            return null;

        }

        /// <summary>
        /// Inspection visit types for the current company and the selected user; the list is
        /// returned only on an OK reply, null otherwise.
        /// </summary>
        public List<TipoVisitaIspettiva> Get_List_TipoVisitaIspettiva()
        {

            // Result is cleared before the request, so when the request throws the check below
            // sees null and the method returns null.
            Result = null;
            try
            {
                Result = client.Get_List_TipoVisitaIspettivacc(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.Ditta.Codice, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato);
            }
            catch (Exception)
            { }

            if (Result != null && Result.ResultCode == EnResultsType.OK)
                return (List<TipoVisitaIspettiva>)Result.DataResult;
            else
                return null;

        }

        /// <summary>
        /// Activities of the given linked resource and company. On failure an empty list is
        /// returned instead of null, so callers can bind or iterate it directly.
        /// </summary>
        public List<Lista_Attivita_Item> Get_ElencoAttivita(string idRisorsaCollegata, string ditta)
        {
            try
            {
                Result = client.Attivita_Elenco(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, idRisorsaCollegata, ditta);
            }
            catch
            { }

            if (Result != null && Result.ResultCode == EnResultsType.OK)
                return (List<Lista_Attivita_Item>)Result.DataResult;

            return new List<Lista_Attivita_Item>();

        }


        /// <summary>
        /// Asks the server whether the maintenance visits for this device are still being loaded;
        /// no reply at all also gives false.
        /// </summary>
        public bool VisiteManutenzioneInLoading()
        {
            try
            {
                Result = client.VisiteManutenzioneInLoading(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId);

            }
            catch
            {
            }

            // A reply without a bool (a refusal, e.g. an expired session) counts as not loading.
            return (Result != null && Result.DataResult is bool && (bool)Result.DataResult);


        }

        /// <summary>
        /// Document types of the given kind for repairs; an empty list stands for both no types and
        /// a failed request.
        /// </summary>
        public List<TipologiaDocumentiRiparazione> Get_ElencoTipologiaDocumenti_Riparazioni(RenbeRex.ZenteniaMobile.Model.EnTipologiaDocumenti tipologiaDocumenti)
        {
            try
            {
                Result = client.Get_ElencoTipologiaDocumenti_Riparazioni(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, tipologiaDocumenti);

            }
            catch
            {

            }

            if (Result != null && Result.ResultCode == EnResultsType.OK)
                return (List<RenbeRex.ZenteniaMobile.Model.TipologiaDocumentiRiparazione>)Result.DataResult;

            return new List<RenbeRex.ZenteniaMobile.Model.TipologiaDocumentiRiparazione>();
        }


        // FASE 2
        /// <summary>
        /// Get_ElencoChiamate
        /// </summary>
        /// <returns></returns>
        public List<Lista_Chiamate_Item> Get_ElencoChiamate_wcf(string user, DateTime? dateLastUpdate)
        {
            try
            {

                // Besides user and dateLastUpdate, every request sends the logged user's
                // Enable_Supervisione flag and the fixed values "10", "", 0 and 0, so callers
                // cannot change the search kind here.
                Result = Result = client.Get_ElencoChiamate(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, user, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.Enable_Supervisione, "10", "", 0, 0, dateLastUpdate); 
            }
            catch (Exception)
            {
            }


            // Only OK yields items. NoData gives the same empty list as a failure;
            // Get_ElencoChiamate tells them apart by reading Result.ResultCode, not this return
            // value.
            if (Result != null && Result.ResultCode == EnResultsType.OK)
            {
                return ReflectionCopy.Copy<List<RenbeRex.ZenteniaMobile.Model.Lista_Chiamate_Item>, List<Lista_Chiamate_Item>>
                    ((List<RenbeRex.ZenteniaMobile.Model.Lista_Chiamate_Item>)Result.DataResult);
            }

            return new List<Lista_Chiamate_Item>();
        }

        /// <summary>
        /// Get_RiparazioniElenco
        /// </summary>
        /// <returns></returns>
        public List<Lista_Riparazioni_Item> Get_ElencoRiparazioni(string user, string typeSearch, DateTime? lastDate)
        {
            // Repairs always come straight from the server; nothing is read from or written to the
            // local tables.
            return Get_ElencoRiparazioni_wcf(user, lastDate);
        }
        /// <summary>
        /// Get_RiparazioniElencowcf
        /// </summary>
        /// <returns></returns>
        public List<Lista_Riparazioni_Item> Get_ElencoRiparazioni_wcf(string user, DateTime? dateLastUpdate)
        {
            try
            {
                // The company sent is App.BL.Ditta.Codice, and the logged user's supervision flag
                // goes last, after the date.
                Result = Result = client.Get_ElencoRiparazioni(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, user
                                , RenbeRex.GaltaZa.MasterDetail.App.BL.Ditta.Codice, "", "", 0, 100, dateLastUpdate
                                , RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.Enable_Supervisione);
            }
            catch (Exception)
            {
            }

            if (Result != null && Result.ResultCode == EnResultsType.OK)
            {
                // The service answers with Lista_Riparazione_Item objects, copied field by field
                // into the local Lista_Riparazioni_Item type; any code but OK gives an empty list.
                return ReflectionCopy.Copy<List<Lista_Riparazione_Item>, List<Lista_Riparazioni_Item>>((List<Lista_Riparazione_Item>)Result.DataResult);
            }

            return new List<Lista_Riparazioni_Item>();
        }
        /// <summary>
        /// Get_RiparazioneDetail
        /// </summary>
        /// <returns></returns>
        public RiparazioneDetail Get_RiparazioneDetail(string idCommessa, string IdRisorsa)
        {
            try
            {
                // The company comes from App.BL.Ditta.Codice; idCommessa and IdRisorsa pick the
                // repair and the resource.
                Result = client.Get_RiparazioneDetail(
                            RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                            RenbeRex.GaltaZa.MasterDetail.App.BL.Ditta.Codice,idCommessa, IdRisorsa);
            }
            catch
            { }

            if (Result != null && Result.ResultCode == EnResultsType.OK)
                return (RiparazioneDetail)Result.DataResult;

            // On failure a new empty RiparazioneDetail comes back instead of null, so callers
            // recognise a missing repair by its empty fields rather than by a null check.
            return new RiparazioneDetail();
        }

        // FINE FASE 2

        // FASE 3

        /// <summary>
        /// Get_Elenco_ImpianticVicini_Giro
        /// </summary>
        /// <returns></returns>
        public List<Lista_ImpiantiVicini_Item> Get_Elenco_Impianti_Vicini_Giro(string typeSearch, string codiceImpianto)
        {
            // Builds the nearby-plants list from the round list searched by codiceImpianto. It
            // keeps the first 20 items in the order that list returns them, each paired with its
            // distance.
            List<Lista_ImpiantiVicini_Item> impiantiVicini = new List<Lista_ImpiantiVicini_Item>();

            // lastDate goes in as null. In the cached branch the stored date replaces it anyway;
            // in the direct branch the server gets no date and sends the full list.
            foreach (Lista_VisitaManutenzione_Giro_Item visitaImpianto in Get_VisiteManutenzione_Giro_Elenco(typeSearch,null,codiceImpianto).Take(20))
            {
                Lista_ImpiantiVicini_Item item = new Lista_ImpiantiVicini_Item();

                item.Intervento = visitaImpianto;
                // Each item must carry a distance: reading .Value on an empty one throws, and this
                // method has no try around it.
                item.Distanza = visitaImpianto.distance.Value;

                impiantiVicini.Add(item);
            }

            return impiantiVicini;
        }

        /// <summary>
        /// Ritorna le visite manutenzione giro
        /// se dataupdate è null allora fa la chiamata normale
        /// altrimenti va a vedere se va a ricaricare dal server o se è ancora buono quello in locale
        /// </summary>
        /// <returns></returns>
        public List<Lista_VisitaManutenzione_Giro_Item> Get_VisiteManutenzione_Giro_Elenco(string typeSearch, DateTime? lastDate, string codiceImpianto)
        {
            // When the logged user is looking at their own round, the local table may be used.
            // When a supervisor has selected another technician, the server's automatic-round
            // cache is fetched and converted field by field in the else branch.
            if (RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.UserId == RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato)
            {
                // The local table is used only when the device parameter UsaCacheGiroImpianti is
                // "1" and typeSearch is not "10"; otherwise the complete paged list comes straight
                // from the server and nothing is stored.
                if (RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Users.Get_DeviceParameter(RenbeRex.ElevApp.Model.EnDeviceParameter.UsaCacheGiroImpianti, RenbeRex.ElevApp.Model.EnDeviceParameterFuncion.Valore) == "1" && typeSearch != "10")
                {

                    // The date of the last local save decides between a full and an incremental
                    // download.
                    lastDate = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione_Giro.LastDate();
                    List<Lista_VisitaManutenzione_Giro_Item> lastList = new List<Lista_VisitaManutenzione_Giro_Item>();

                    //cancello visite di ieri, dato che ogni periodo di tempo, devo forzare un reload
                    if (lastDate.HasValue)
                    {
                        // Example: last save at 08:00, now 20:30 → 08:00 + 12h = 20:00 is earlier
                        // than now, so the table is emptied and lastDate cleared for a full
                        // reload. At 19:00 instead, 20:00 is still later, the stored rows stay,
                        // and only changes since 08:00 are asked for.
                        if (lastDate.Value.AddHours(12) < DateTime.Now)
                        {
                            RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione_Giro.DeleteAll();
                            lastDate = null;
                        }
                    }
                    // Always "10" and all pages, so the cached branch downloads the whole set of
                    // changes rather than one filtered view; typeSearch only chose the branch.
                    lastList = Get_VisiteManutenzione_Giro_Elenco_wcf_All("10", lastDate, codiceImpianto);

                    //potrebbero esserci informazioni da salvare prima di aggiornare la chiamata
                    //se sto facendo un update
                    if (lastDate.HasValue)
                    {
                        foreach (var item in lastList)
                        {
                            // A stored visit is matched by IdRiga together with the plant code. A
                            // match gives the item its local ID, so SaveItem overwrites that row
                            // instead of adding a second one.
                            Lista_VisitaManutenzione_Giro_Item itemSaved = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione_Giro.Get_VisitaProgrammata(item.IdRiga, item.Impianto_Codice);

                            if (itemSaved != null)
                            {
                                item.ID = itemSaved.ID;
                                RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione_Giro.SaveItem(item);
                            }
                            else
                            {
                                // With no exact match, every stored visit of the same plant is
                                // deleted first, and then the downloaded one is saved in their
                                // place.
                                List<Lista_VisitaManutenzione_Giro_Item> listaNoOriginalItem = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione_Giro.Get_VisitaProgrammata(item.Impianto_Codice);

                                if (listaNoOriginalItem != null)
                                {
                                    foreach (var itemNO in listaNoOriginalItem)
                                    {
                                        RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione_Giro.DeleteItem(itemNO.ID);
                                    }
                                }
                                RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione_Giro.SaveItem(item);
                            }
                        }
                    }
                    else
                        RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione_Giro.SaveItems(lastList);

                    List<Lista_VisitaManutenzione_Giro_Item> dataUpdate = new List<Lista_VisitaManutenzione_Giro_Item>();
                    // The answer is the whole local table, not only the downloaded part, so visits
                    // unchanged since lastDate are still listed.
                    return RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione_Giro.Get_Elenco_Visite();
                }
                else
                    return Get_VisiteManutenzione_Giro_Elenco_wcf_All(typeSearch, lastDate, codiceImpianto);
            }
            else
            {
                // Another technician's round comes from the server's automatic-round cache for
                // App.BL.UtenteSelezionato, fetched through App.BL.Client.client_Interventi.
                List<Cache_Intervento_VisitaManutenzione> cacheGiro = RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Interventi.Cache_Get_ElencoVisiteGiroAutomatico();
                List<Lista_VisitaManutenzione_Giro_Item> giroResult = new List<Lista_VisitaManutenzione_Giro_Item>();
                // A failed call (null) gives an empty giroResult, as an empty list does.
                foreach (Cache_Intervento_VisitaManutenzione giro in cacheGiro ?? new List<Cache_Intervento_VisitaManutenzione>())
                {
                    Lista_VisitaManutenzione_Giro_Item item = new Lista_VisitaManutenzione_Giro_Item();
                    item.amministratore_Descrizione = giro.Intervento.amministratore_Descrizione;
                    item.annoProssimaVisita = giro.Intervento.annoProssimaVisita;
                    item.Cliente_NomeCompleto = giro.Intervento.Cliente_NomeCompleto;
                    item.CompanyCode = giro.Intervento.CompanyCode;
                    item.CustomerCode = giro.Intervento.CustomerCode;
                    item.Data = giro.Intervento.Data;
                    item.DataPrevista = giro.Intervento.DataPrevista;
                    item.DataProxVisitaManutenzione = giro.Intervento.DataProxVisitaManutenzione;
                    item.DataProxVisitaManutenzioneDescrizione = giro.Intervento.DataProxVisitaManutenzioneDescrizione;
                    item.DataProxVisitaSemestrale = giro.Intervento.DataProxVisitaSemestrale;
                    item.DataProxVisitaSemestraleDescrizione = giro.Intervento.DataProxVisitaSemestraleDescrizione;
                    item.DataUltimaVisitaManutenzione = giro.Intervento.DataUltimaVisitaManutenzione;
                    item.DescrizioneGiroAutomatico = giro.Intervento.DescrizioneGiroAutomatico;
                    item.distance = giro.Intervento.distance;
                    item.GiorniTraVisite = giro.Intervento.GiorniTraVisite;
                    // ID is the cache entry's own id, not a field of Intervento, so each row keeps
                    // the identity of its cache entry.
                    item.ID = giro.id;
                    item.IdRiga = giro.Intervento.IdRiga;
                    item.Impianto_CodFabbr = giro.Intervento.Impianto_CodFabbr;
                    item.Impianto_Codice = giro.Intervento.Impianto_Codice;
                    item.Impianto_Descrizione = giro.Intervento.Impianto_Descrizione;
                    item.Impianto_Indirizzo = giro.Intervento.Impianto_Indirizzo;
                    item.Impianto_Latitude = giro.Intervento.Impianto_Latitude;
                    item.Impianto_Longitude = giro.Intervento.Impianto_Longitude;
                    item.Impianto_Matricola = giro.Intervento.Impianto_Matricola;
                    item.Impianto_PossessoreChiavi = giro.Intervento.Impianto_PossessoreChiavi;
                    item.Impianto_TipoContratto = giro.Intervento.Impianto_TipoContratto;
                    item.meseProssimaVisita = giro.Intervento.meseProssimaVisita;
                    item.meseProssimaVisita_description = giro.Intervento.meseProssimaVisita_description;
                    item.MnNumVis = giro.Intervento.MnNumVis;
                    item.NoteGiroAutomatico = giro.Intervento.NoteGiroAutomatico;
                    item.NotePerChiamatista = giro.Intervento.NotePerChiamatista;
                    item.OrdiniCount = giro.Intervento.OrdiniCount;
                    item.PreventiviCount = giro.Intervento.PreventiviCount;
                    item.RisorsaAssegnata = giro.Intervento.RisorsaAssegnata;
                    // The numeric state is cast into the local EnStatoVisitaManutenzione, so both
                    // enums must give the same number to the same state for the value to keep its
                    // meaning.
                    item.Stato = (EnStatoVisitaManutenzione)giro.Intervento.Stato;
                    item.StatoVisitaManutenzione_description = giro.Intervento.StatoVisitaManutenzione_description;
                    item.validation = giro.Intervento.validation;
                    item.Visita_Data = giro.Intervento.Visita_Data;
                    item.Visita_Data_int = giro.Intervento.Visita_Data_int;
                    item.Visita_Stato = giro.Intervento.Visita_Stato;
                    item.Visita_Tipo = giro.Intervento.Visita_Tipo;
                    item.Visita_Tipo_ToString = giro.Intervento.Visita_Tipo_ToString;
                    item.Impianto_PresenzaDisabile = giro.Intervento.Impianto_PresenzaDisabile;
                    giroResult.Add(item);
                }
                return giroResult;
            }
        }

        /// <summary>
        /// Ritorna le visite manutenzione per la supervisione
        /// </summary>
        /// <param name="typeSearch"></param>
        /// <returns></returns>
        public List<Lista_VisitaManutenzione_Giro_Item> Get_VisiteManutenzione_Giro_Elenco_wcf_All(string typeSearch, DateTime? dateLastUpdate, string codiceImpianto)
        {
            // Pages through the round list 200 rows at a time and joins the pages. Example: pages
            // of 200, 200 and 37 → requests at index 0, 200 and 400, total 437. Exactly 400 rows →
            // a third request returns 0 and ends the loop. A failed page (null) also ends it,
            // keeping what was already read, so the result is never null.
            List<Lista_VisitaManutenzione_Giro_Item> result = new List<Lista_VisitaManutenzione_Giro_Item>();
            // Starts as an empty list only so the loop is entered; null is the stop signal.
            List<Lista_VisitaManutenzione_Giro_Item> retur_con_records = new List<Lista_VisitaManutenzione_Giro_Item>();

            int counter = 0;
            int numero = 200;
            while (retur_con_records != null)
            {
                retur_con_records = Get_VisiteManutenzione_Giro_Elenco_wcf(typeSearch, counter, numero, dateLastUpdate, codiceImpianto);
                if (retur_con_records != null)
                {
                    result.AddRange(retur_con_records);
                    // A full page moves the index on by 200; an empty or short page is the last
                    // one and sets null to stop.
                    if ((retur_con_records.Count > 0) && (retur_con_records.Count == numero))
                        counter += numero;
                    else
                        retur_con_records = null;
                }
            }

            return result;
        }
        /// <summary>
        /// Server cache of the automatic round for the selected user, with null as the third
        /// argument. Any reply is cast without checking its code; null means no reply was stored,
        /// and the caller above then treats it as an empty list.
        /// </summary>
        public List<Cache_Intervento_VisitaManutenzione> Cache_Get_ElencoVisiteGiroAutomatico()
        {
            try
            {
                Result = client.Cache_Get_ElencoVisiteGiroAutomatico(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato, null);
            }
            catch { }
            if (Result != null)
                return (List<Cache_Intervento_VisitaManutenzione>)Result.DataResult;

            return null;
        }
        /// <summary>
        /// Saves a suggestion for one visit, named by plant, date and visit type. Both the logged
        /// user's CodeUser and the User argument are sent; the outcome is only in Result.
        /// </summary>
        public void Set_VisitaManutenzione_Suggerimento_Salva(string ditta, string codiceImpianto, DateTime Datavisita, string TipoVisita, string User, string Suggerimento)
        {
            try
            {
                Result = client.Set_VisitaManutenzione_Suggerimento_Salva(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta, codiceImpianto, Datavisita, TipoVisita, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, User, Suggerimento);

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// One page of the round list: index is the first row to return and top the page size, as
        /// the pager above uses them.
        /// </summary>
        public List<Lista_VisitaManutenzione_Giro_Item> Get_VisiteManutenzione_Giro_Elenco_wcf(string typeSearch, int index, int top, DateTime? lastDate, string codiceImpianto)
        {

            try
            {
                Result = client.Cache_Get_VisiteManutenzione_Giro_Elenco(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato, typeSearch, "", index, top, lastDate, codiceImpianto);
            }
            catch (Exception)
            {

            }


            // NoData counts as an answer just like OK, so an empty last page ends the pager
            // normally. Any other code, or no reply, gives null.
            if (Result != null && (((Result.ResultCode == EnResultsType.NoData) || (Result.ResultCode == EnResultsType.OK))))
                return ReflectionCopy.Copy<List<RenbeRex.ZenteniaMobile.Model.Lista_VisitaManutenzione_Item>, List<Lista_VisitaManutenzione_Giro_Item>>((List<RenbeRex.ZenteniaMobile.Model.Lista_VisitaManutenzione_Item>)Result.DataResult);

            return null;
        }

        /// <summary>
        /// Ritorna le visite manutenzione
        /// se dataupdate è null allora fa la chiamata normale
        /// altrimenti va a vedere se va a ricaricare dal server o se è ancora buono quello in locale
        /// </summary>
        /// <returns></returns>
        public List<Lista_VisitaManutenzione_Item> Get_VisiteManutenzione_Elenco(string typeSearch, DateTime? lastDate = null)
        {
            bool Usa = false;
            // The logged user's own list comes straight from the server; for another selected user
            // the supervised list is used instead.
            if (RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.UserId == RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato)
            {
                if (Usa && RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Users.Get_DeviceParameter(RenbeRex.ElevApp.Model.EnDeviceParameter.UsaCacheGiroImpianti, RenbeRex.ElevApp.Model.EnDeviceParameterFuncion.Valore) == "1" && typeSearch != "10")
                {
                    lastDate = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione.LastDate();

                    //cancello visite di ieri, dato che ogni periodo di tempo, devo forzare un reload
                    if (lastDate.HasValue)
                    {
                        if (lastDate.Value.AddHours(12) < DateTime.Now)
                        {
                            RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione.DeleteAll();
                            lastDate = null;
                        }
                    }

                    List<Lista_VisitaManutenzione_Item> lastList = Get_VisiteManutenzione_Elenco_wcf("10", lastDate);

                    //potrebbero esserci informazioni da salvare prima di aggiornare la chiamata
                    //se sto facendo un update
                    if (lastDate.HasValue)
                    {
                        foreach (var item in lastList)
                        {
                            Lista_VisitaManutenzione_Item itemSaved = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione.Get_VisitaProgrammata(item.IdRiga, item.Impianto_Codice);

                            if (itemSaved != null)
                            {
                                item.ID = itemSaved.ID;
                                RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione.SaveItem(item);
                            }
                            else
                            {
                                List<Lista_VisitaManutenzione_Item> listaNoOriginalItem = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione.Get_VisitaProgrammata(item.Impianto_Codice);

                                if (listaNoOriginalItem != null)
                                {
                                    foreach (var itemNO in listaNoOriginalItem)
                                    {
                                        RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione.DeleteItem(itemNO.ID);
                                    }
                                }
                                RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione.SaveItem(item);
                            }
                        }
                    }
                    else
                    {
                        RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione.SaveItems(lastList);
                    }

                    List<Lista_VisitaManutenzione_Item> dataUpdate = new List<Lista_VisitaManutenzione_Item>();
                    List<Lista_VisitaManutenzione_Item> listAppo = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.VisiteManutenzione.Get_Elenco_Visite();
                    dataUpdate.AddRange(listAppo.Where(M => M.Stato == EnStatoVisitaManutenzione.Fatturazione));
                    dataUpdate.AddRange(listAppo.Where(M => M.Stato == EnStatoVisitaManutenzione.Preparazione));
                    dataUpdate.AddRange(listAppo.Where(M => M.Stato == EnStatoVisitaManutenzione.Azzerata));
                    dataUpdate.AddRange(listAppo.Where(M => M.Stato == EnStatoVisitaManutenzione.Sospesa));
                    dataUpdate.AddRange(listAppo.Where(M => M.Stato == EnStatoVisitaManutenzione.InLavorazione));
                    return dataUpdate;
                }
                else
                    return Get_VisiteManutenzione_Elenco_wcf(typeSearch, lastDate);
            }
            else
            {
                // Supervised list of the selected technician; it may also be null.
                return Get_ElencoVisiteManutenzioneSupervisionate();
            }
        }

        /// <summary>
        /// First 100 visits of the selected user with typeSearch "10" and no date. Any reply is
        /// copied whatever its code, and null comes back only when there is no reply.
        /// </summary>
        public List<Lista_VisitaManutenzione_Item> Get_ElencoVisiteManutenzioneSupervisionate()
        {
            try
            {
                Result = client.Get_VisiteManutenzione_Elenco(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato, "10", "", 0, 100, null);
            }
            catch (Exception)
            {

            }

            if (Result != null)
                return ReflectionCopy.Copy<List<RenbeRex.ZenteniaMobile.Model.Lista_VisitaManutenzione_Item>, List<Lista_VisitaManutenzione_Item>>((List<RenbeRex.ZenteniaMobile.Model.Lista_VisitaManutenzione_Item>)Result.DataResult);

            return null;
        }

        public List<Lista_VisitaManutenzione_Item> Get_VisiteManutenzione_Elenco_wcf(string typeSearch, DateTime? lastDate)
        {
            try
            {
                // One request for the whole list (index and top both 0), limited to changes since
                // lastDate when a date is given.
                Result = client.Cache_Get_VisiteManutenzione_Elenco(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato, typeSearch, "", 0, 0, lastDate);
            }
            catch
            {
            }

            // App.BL.VerifyResult decides whether the reply is usable; when it refuses, the method
            // returns null rather than an empty list.
            if (RenbeRex.GaltaZa.MasterDetail.App.BL.VerifyResult(Result))
            {
                return ReflectionCopy.Copy<List<RenbeRex.ZenteniaMobile.Model.Lista_VisitaManutenzione_Item>, List<Lista_VisitaManutenzione_Item>>((List<RenbeRex.ZenteniaMobile.Model.Lista_VisitaManutenzione_Item>)Result.DataResult);
            }
            return null;
        }


        /// <summary>
        /// Technicians a supervisor can choose for an intervention, which is named by whichever key
        /// arguments apply to it (call year and number, plant, visit date and type, or commessa).
        /// visualizzaTutti is passed through; null unless OK.
        /// </summary>
        public List<Risorsa> Supervisore_Tecnici_Elenco(string ditta, int? annoChiamata, int? numChiamata, string codImpianto, DateTime? dataVisita, string codTipoVisita, string IdCommessa,
            bool visualizzaTutti)
        {

            try
            {
                Result = client.Supervisore_Tecnici_Elenco(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, annoChiamata, numChiamata, codImpianto, dataVisita, codTipoVisita, IdCommessa, visualizzaTutti);
            }
            catch
            {
            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (List<Risorsa>)Result.DataResult;
            }

            return null;

        }

        /// <summary>
        /// recupera l'ultima visita Ispettiva effettuata dall'ingegnere 
        /// </summary>
        /// <param name="ditta"></param>
        /// <param name="codiceImpianto"></param>
        /// <returns></returns>
        public VisitaIspettivaDetail Get_UltimaVisitaIspettiva(string ditta, string codiceImpianto)
        {
            try
            {
                // Latest inspection visit of the plant for the given company; null unless the
                // reply is OK.
                Result = client.Get_UltimaVisitaIspettiva(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta, codiceImpianto);
            }
            catch
            {
            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (VisitaIspettivaDetail)Result.DataResult;
            }

            return null;
        }

        public List<MotivazioneCondizioneImpianto> Get_List_MotivazioneCondizioneImpianto(string ditta)
        {
            try
            {
                // Reasons for a plant condition, for the company and the logged user; null unless
                // OK.
                Result = client.Get_List_MotivazioneCondizioneImpianto(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta);
            }
            catch
            {
            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (List<MotivazioneCondizioneImpianto>)Result.DataResult;
            }

            return null;
        }


        //deleg
        internal bool Supervisore_Assegna_Tecnico(string ditta, int? annoChiamata, int? numChiamata, string codImpianto, string dataVisita, string codTipoVisita, string IdCommessa, string codTecnico)
        {
            try
            {
                // Assigns the technician codTecnico to the intervention named by the key
                // arguments; dataVisita travels as a string here, unlike the DateTime? of
                // Supervisore_Tecnici_Elenco. The server's outcome is only in Result.
                Result = client.Supervisore_Assegna_Tecnico(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, annoChiamata, numChiamata, codImpianto, dataVisita, codTipoVisita, IdCommessa, codTecnico);
            }
            catch { }
            return false;
        }

        public List<CondizioneImpiantoChiamata> Get_List_CondizioneImpianto(string ditta, bool arrivo)
        {
            try
            {
                // arrivo is passed to the server as given together with the company and the logged
                // user; null unless OK.
                Result = client.Get_List_CondizioneImpianto(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, arrivo);
            }
            catch
            {
            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (List<CondizioneImpiantoChiamata>)Result.DataResult;
            }

            return null;
        }


        public List<TipoVisitaManutenzione> Get_List_TipoVisitaManutenzione(string ditta)
        {
            try
            {
                // Maintenance visit types for the company; null unless OK.
                Result = client.Get_List_TipoVisitaManutenzione(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta);
            }
            catch
            {
            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (List<TipoVisitaManutenzione>)Result.DataResult;
            }

            return null;
        }



        //delegPartecipanti
        internal List<Risorsa> Partecipanti_Ricerca(string ditta, int? annoChiamata, int? numChiamata, string codImpianto, DateTime? dataVisita, string codTipoVisita, string IdCommessa)
        {
            try
            {
                // Searches resources that can join the intervention named by the key arguments;
                // null unless OK.
                Result = client.Partecipanti_Ricerca(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, annoChiamata, numChiamata, codImpianto, dataVisita, codTipoVisita, IdCommessa);
            }
            catch
            {
            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (List<Risorsa>)Result.DataResult;
            }

            return null;

        }

        //delegAllegati
        internal DocumentoAllegato VisitaManutenzione_Allegati_Aggiungi(string ditta, string codice, DateTime dataVisita, string tipoVisita, string note, string fileName, string DocumentID)
        {
            try
            {
                // Links a document already uploaded, named by DocumentID, to the maintenance visit
                // with file name and note; the server's attachment is returned only on OK.
                Result = client.VisitaManutenzione_Allegati_Aggiungi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser,
                                                                        ditta, codice, dataVisita, tipoVisita, note, fileName, DocumentID);
            }
            catch (Exception)
            {

            }
            if (Result != null && Result.ResultCode == EnResultsType.OK)
            {
                return (DocumentoAllegato)Result.DataResult;
            }
            return null;
        }

        //delegChiamata
        internal ChiamataDetail Chiamata_Termina_Partecipazione(ChiamataDetail chiamataDetail, string descrizioneChiusura)
        {
            try
            {
                // Ends only this user's part in the call. The reply's detail is used whenever
                // DataResult is a call detail, whatever the code, so a Warning that carries a
                // detail still returns it.
                Result = client.Chiamata_Termina_Partecipazione(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, chiamataDetail.CompanyCode, chiamataDetail.Anno, chiamataDetail.Progressivo, descrizioneChiusura);
            }
            catch
            {
            }

            if (Result != null)
            {
                if (Result.DataResult is RenbeRex.ZenteniaMobile.Model.ChiamataDetail)
                {
                    return ConvertToChiamataDetail((RenbeRex.ZenteniaMobile.Model.ChiamataDetail)Result.DataResult);
                }
            }

            return null;
        }

        /// <summary>
        /// Removes a participant. The server's ModelBase is returned, its validation possibly
        /// carrying messages; with no such reply a new empty ModelBase comes back instead of null.
        /// </summary>
        internal ModelBase Partecipanti_Rimuovi(string ditta, int? chiamataAnno, int? chiamataProg, string codice, DateTime? dataVisita, string tipoVisita, string idRisorsaPartecipante, string IdCommessa)
        {
            try
            {
                Result = client.Partecipanti_Rimuovi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, chiamataAnno, chiamataProg, codice, dataVisita, tipoVisita, idRisorsaPartecipante, IdCommessa);
            }
            catch
            {
            }
 
            if (Result != null)
            {
                if (Result.DataResult is ModelBase)
                {
                    return (ModelBase)Result.DataResult;
                }
            }

            return new ModelBase();
        }

        /// <summary>
        /// Changes the engineer of a visit, sending the logged user's CodeUser and UserDescription
        /// with the new engineer's code and name; success is only visible in Result.
        /// </summary>
        public void Set_Cambio_Ingegnere(string ditta, string codImpianto, DateTime? datavisita, string tipovisita, string CodiceIngegnere, string NomeIngegnere)
        {
            try
            {
                Result = client.Set_Cambio_Ingegnere(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.UserDescription, codImpianto, datavisita, tipovisita, CodiceIngegnere, NomeIngegnere);

            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends the logged user's UserId and the selected user, where Set_Cambio_Ingegnere sends
        /// CodeUser and description; only Result reports the outcome.
        /// </summary>
        internal void Set_Cambio_Ente(string ditta, string codImpianto, DateTime? dataVisita, string tipoVisita, string Ente)
        {

            try
            {
                Result = client.Set_Cambio_Ente(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.UserId,
                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato, codImpianto, dataVisita, tipoVisita, Ente);
            }
            catch
            {
            }

        }

        /// <summary>
        /// The outcome code esito travels as a byte; as with the other Set_Cambio methods, only
        /// Result reports success.
        /// </summary>
        internal void Set_Cambio_Esito(string ditta, string codImpianto, DateTime? dataVisita, string tipoVisita, byte esito)
        {


            try
            {
                Result = client.Set_Cambio_Esito(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.UserId,
                 RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato, codImpianto, dataVisita, tipoVisita, esito);
            }
            catch
            {
            }

        }

        internal List<Ente> Get_Ente_Elenco(string ditta)
        {
            try
            {
                // Bodies (Ente) of the company; null unless OK.
                Result = client.Get_Ente_Elenco(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta);

            }
            catch
            {
            }
            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (List<Ente>)Result.DataResult;
            }

            return null;
        }

        internal List<DocumentoAllegato> VisitaIspettiva_Allegati_Lista(string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita)
        {
            try
            {
                // Attachments of an inspection visit, keyed by plant, date and visit type code;
                // null unless OK.
                Result = client.VisitaIspettiva_Allegati_Lista(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, codImpianto, dataVisita, codTipoVisita);
            }
            catch
            {
            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (List<DocumentoAllegato>)Result.DataResult;
            }

            return null;
        }

        internal List<Ingegnere> Get_Elenco_Ingegnere(string ditta)
        {
            try
            {
                // Engineers of the company; null unless OK.
                Result = client.Get_Elenco_Ingegnere(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta);

            }
            catch
            {
            }
            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (List<Ingegnere>)Result.DataResult;
            }

            return null;
        }

        //delegPartecipanti
        internal List<Risorsa> Partecipanti_Aggiungi(string ditta, int? chiamataAnno, int? chiamataProg, string codice, DateTime? dataVisita, string tipoVisita, string idRisorsaPartecipante, string IdCommessa)
        {
            try
            {
                // Adds a participant to the intervention named by the key arguments; on OK the
                // reply is cast to a List<Risorsa> and returned, otherwise null.
                Result = client.Partecipanti_Aggiungi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, chiamataAnno, chiamataProg, codice, dataVisita, tipoVisita, idRisorsaPartecipante, IdCommessa);
            }
            catch
            {
            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (List<Risorsa>)Result.DataResult;
            }

            return null;

        }


        internal List<Risorsa> Partecipanti_Lista(string ditta, int? anno, int? numero, string codImpianto, DateTime? datavisita, string codTipoVsita, string IdCommessa)
        {
            try
            {
                // Current participants of the intervention named by the key arguments; null unless
                // OK.
                Result = client.Partecipanti_Lista(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, anno, numero, codImpianto, datavisita, codTipoVsita, IdCommessa);
            }
            catch
            {
            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (List<Risorsa>)Result.DataResult;
            }

            return null;
        }

        /// <summary>
        /// Creates an inspection visit. The whole Results is returned for any code, so the caller
        /// must check ResultCode itself; null only when there was no reply.
        /// </summary>
        public Results VisitaIspettiva_NuovaVisita_Salva(string ditta, string codiceImpianto, string idTipoVisita, string tipoVisita)
        {
            try
            {
                // The selected user, not the logged one, is sent as the committing user.
                string codeCommit = RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato;

                Result = client.VisitaIspettiva_NuovaVisita_Salva(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                        ditta, codeCommit, codiceImpianto, idTipoVisita, tipoVisita);
            }
            catch
            {
            }

            if (Result != null)
            {
                return Result;
            }
            return null;
        }

        /// <summary>
        /// Ends this user's part in the repair. OK and Warning both return the detail, and no alert
        /// is shown for the Warning here; other codes give null.
        /// </summary>
        public RiparazioneDetail Set_Riparazioni_Termina_Partecipazione(string ditta, string IdCommessa)
        {
            try
            {
                Result = client.Set_Riparazioni_Termina_Partecipazione(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato, IdCommessa);
            }
            catch
            {

            }


            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                {
                    return (RiparazioneDetail)Result.DataResult;
                }

                if (Result.ResultCode == EnResultsType.Warning)
                {
                    return (RiparazioneDetail)Result.DataResult;
                }

            }

            return null;
        }


        /// <summary>
        /// Creates a maintenance visit. Only OK and Warning return Result; Error and other codes
        /// give null, with the message still readable in Result.
        /// </summary>
        public Results VisitaManutenzione_NuovaVisita_Salva(string ditta, string codiceImpianto, string idTipoVisita, string tipoVisita)
        {
            try
            {
                // The logged user's CodeUser is sent, and it goes before ditta, the reverse of the
                // order in VisitaIspettiva_NuovaVisita_Salva.
                string codiceConto = RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser;

                Result = client.VisitaManutenzione_NuovaVisita_Salva(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                        codiceConto, ditta, codiceImpianto, idTipoVisita, tipoVisita);
            }
            catch
            {

            }


            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return Result;


                if (Result.ResultCode == EnResultsType.Warning)
                    return Result;

            }

            return null;
        }

        //delegAllegati
        internal DocumentoAllegato VisitaManutenzione_Allegati_Modifica(string ditta, string id, string codice, DateTime dataVisita, string tipoVisita, string note, string fileName, Byte[] data)
        {
            try
            {
                // Replaces an attachment of the visit, sending the new bytes in data together with
                // its id, note and file name; returned only on OK.
                Result = client.VisitaManutenzione_Allegati_Modifica(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser,
                                                                        ditta, id, codice, dataVisita, tipoVisita, note, fileName, data);
            }
            catch (Exception)
            {

            }
            if (Result != null && Result.ResultCode == EnResultsType.OK)
            {
                return (DocumentoAllegato)Result.DataResult;
            }
            return null;
        }

        //delegAllegati
        internal void VisitaManutenzione_Allegati_Elimina(string ditta, string id, string codice, DateTime dataVisita, string tipoVisita)
        {
            try
            {
                // Deletes an attachment of the visit by id; the outcome is only in Result.
                Result = client.VisitaManutenzione_Allegati_Elimina(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, id, codice, dataVisita, tipoVisita);
            }
            catch
            {

            }


            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return;
            }

        }

        //delegAllegati
        internal List<DocumentoAllegato> VisitaManutenzione_Allegati_Lista(string ditta, string codice, DateTime dataVisita, string tipoVisita)
        {
            try
            {
                // Attachments of the maintenance visit; null unless OK.
                Result = client.VisitaManutenzione_Allegati_Lista(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, codice, dataVisita, tipoVisita);
            }
            catch
            {

            }


            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (List<DocumentoAllegato>)Result.DataResult;
            }

            return null;
        }

        //DELEGATE CHIAMATA
        internal void Chiamata_DescrizioneApertura_Salva(string ditta, int anno, int numero, string text, string condizioneImpiantoCode, string motivazioneCondizioneImpianto, string condizioneImpiantoNote)
        {
            try
            {

                // Saves the opening text of the call together with the plant condition code, its
                // reason and note; the outcome is only in Result.
                Result = client.Chiamata_DescrizioneApertura_Salva(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                                                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, anno, numero, text, condizioneImpiantoCode, motivazioneCondizioneImpianto, condizioneImpiantoNote);

            }
            catch
            {

            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return;
            }


        }

        //delegate
        internal void Chiamata_DescrizioneChiusura_Salva(string ditta, int anno, int numero, string text, string condizioneImpiantoCode, string condizioneImpiantoNote)
        {
            try
            {
                // Saves the closing text with the plant condition code and note; there is no
                // reason field here, unlike the opening text.
                Result = client.Chiamata_DescrizioneChiusura_Salva(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                                                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, anno, numero, text, condizioneImpiantoCode, condizioneImpiantoNote);

            }
            catch
            {

            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return;
            }


        }

        //delegate
        internal void Chiamata_Allegati_Elimina(string id, string ditta, int anno, int numero)
        {
            try
            {
                // The service takes ditta before id, the reverse of this method's parameter order.
                Result = client.Chiamata_Allegati_Elimina(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, id, anno, numero);

            }
            catch
            {

            }


            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return;
            }


        }

        //delegate
        internal DocumentoAllegato Chiamata_Allegati_Modifica(string id, string ditta, int anno, int numero, string note, string fileName, byte[] data)
        {
            try
            {
                // Replaces an attachment of the call, sending the new bytes; returned only on OK.
                Result = client.Chiamata_Allegati_Modifica(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, id, anno, numero, note, fileName, data);

            }
            catch
            {

            }


            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (DocumentoAllegato)Result.DataResult;
            }

            return null;
        }

        //delegate
        internal DocumentoAllegato Chiamata_Allegati_Aggiungi(string ditta, int anno, int numero, string note, string fileName, string documentId)
        {
            try
            {
                // Links an uploaded document, named by documentId, to the call; returned only on
                // OK.
                Result = client.Chiamata_Allegati_Aggiungi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, anno, numero, note, fileName, documentId);
            }
            catch (Exception)
            {

            }

            if (Result != null && Result.ResultCode == EnResultsType.OK)
            {
                return (DocumentoAllegato)Result.DataResult;
            }

            return null;

        }

        //delegate
        internal void Chiamata_Firma_Aggiungi(string ditta, int anno, int numero, string firmatario, byte[] firma)
        {
            // The flag given to VerificaConnessioneAttiva is true only when disconnected mode is
            // off; when the check passes, the signature is sent to the server.
            if (RenbeRex.GaltaZa.MasterDetail.App.VerificaConnessioneAttiva(!RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate))
                Chiamata_Firma_Aggiungi_WCF(ditta, anno, numero, firmatario, firma);

            // With cache and disconnected mode on, the signature is also stored locally. This runs
            // after the server attempt, whether or not that attempt was made.
            if (RenbeRex.GaltaZa.MasterDetail.App.BL.UsaCache && RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate)
                RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.ChiamateDetail.SaveFirma(ditta, anno, numero, firmatario, firma);

        }

        //delegate
        internal void Chiamata_Firma_Aggiungi_WCF(string ditta, int anno, int numero, string firmatario, byte[] firma)
        {
            try
            {
                // The signature bytes are wrapped as a Firma document so the document client can
                // upload them.
                RenbeRex.ZenteniaMobile.Model.DocumentoAllegato documentoAllegato = new RenbeRex.ZenteniaMobile.Model.DocumentoAllegato()
                {
                    Data = firma,
                    Type = RenbeRex.ZenteniaMobile.Model.enTipoDocumento.Firma
                };

                //Upload
                RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Document.UploadAsynk(documentoAllegato);

                //Richiesta di restiturie del DocumentId
                string DocumentID = RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Document.StartUploadDocument();

                // The call is linked through the DocumentID from StartUploadDocument, so the steps
                // run in this order: upload, obtain the id, link it, then remove the temporary
                // document. A throw at any step skips the steps after it.
                Result = client.Chiamata_Firma_Aggiungi_Asynk(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, anno, numero, firmatario, DocumentID);
                //elimina il tempdocument
                RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Document.RemoveDocument(documentoAllegato.Id);
            }
            catch
            {

            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return;
            }


        }


        //delegate
        internal VisitaManutenzioneDetail Visita_Inizia(Lista_VisitaManutenzione_Giro_Item visita, string tipoVisita)
        {
            try
            {
                // Sends the round item's IDCache and IdRiga, the visit kind as an int, and
                // tipoVisita. The detail is returned whenever the reply holds one, whatever its
                // code.
                Result = client.VisitaManutenzione_Inizia(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                                                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, visita.CompanyCode, visita.IDCache, visita.IdRiga, visita.Impianto_Codice, (int)visita.Visita_Tipo, tipoVisita);
            }
            catch (Exception)
            {

            }

            if (Result != null)
            {
                if (Result.DataResult is RenbeRex.ZenteniaMobile.Model.VisitaManutenzioneDetail)
                {
                    return (VisitaManutenzioneDetail)Result.DataResult;
                }
            }
            return null;
        }

        //delegate
        internal VisitaManutenzioneDetail VisitaManutenzione_Termina(VisitaManutenzioneDetail visitaDetail)
        {
            // Read before the request and sent exactly as read, possibly empty.
            // Set_Interventi_MaterialiUtilizzati instead turns an empty value into "0".
            string retuen_associa_schedule_ricambi_al_consuntivo = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_DeviceParameter(RenbeRex.ElevApp.Model.EnDeviceParameter.AssociaScheduleRicambiAlConsuntivo, RenbeRex.ElevApp.Model.EnDeviceParameterFuncion.Valore);
            try
            {
                Result = client.VisitaManutenzione_Termina(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                                                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, visitaDetail.CompanyCode, visitaDetail.Impianto.Codice, visitaDetail.DataVisita, visitaDetail.TipoVisita, retuen_associa_schedule_ricambi_al_consuntivo);
            }
            catch (Exception)
            {

            }


            if (Result != null)
            {
                // A Warning shows its message but still yields null, because only OK and
                // Incomplete hand back the detail.
                if (Result.ResultCode == EnResultsType.Warning)
                {
                    RenbeRex.GaltaZa.MasterDetail.App.displayAlert("Attenzione", Result.MessageResult, "Cancel");
                }

                if (Result.ResultCode == EnResultsType.OK)
                    return (VisitaManutenzioneDetail)Result.DataResult;

                if (Result.ResultCode == EnResultsType.Incomplete)
                    return (VisitaManutenzioneDetail)Result.DataResult;
            }

            return null;
        }

        //delegate
        internal VisitaManutenzioneDetail VisitaManutenzione_Riprendi(VisitaManutenzioneDetail visitaDetail)
        {

            try
            {
                // Resumes the visit. A Warning shows its message and returns null; only OK returns
                // the detail.
                Result = client.VisitaManutenzione_Riprendi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                                                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, visitaDetail.CompanyCode, visitaDetail.Impianto.Codice, visitaDetail.DataVisita, visitaDetail.TipoVisita);
            }
            catch (Exception)
            {
            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.Warning)
                {
                    RenbeRex.GaltaZa.MasterDetail.App.displayAlert("Attenzione", Result.MessageResult, "Cancel");
                }
                if (Result.ResultCode == EnResultsType.OK)
                    return (VisitaManutenzioneDetail)Result.DataResult;
            }

            return null;
        }

        internal VisitaManutenzioneDetail VisitaManutenzione_Sospendi(VisitaManutenzioneDetail visitaDetail, string noteSospensione)
        {

            try
            {
                // Suspends the visit with noteSospensione; as with resuming, only OK returns the
                // detail, and a Warning shows an alert and gives null.
                Result = client.VisitaManutenzione_Sospendi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                                                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, visitaDetail.CompanyCode, visitaDetail.Impianto.Codice, visitaDetail.DataVisita, visitaDetail.TipoVisita, noteSospensione);
            }
            catch (Exception)
            {

            }
            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.Warning)
                {
                    RenbeRex.GaltaZa.MasterDetail.App.displayAlert("Attenzione", Result.MessageResult, "Cancel");
                }
                if (Result.ResultCode == EnResultsType.OK)
                    return (VisitaManutenzioneDetail)Result.DataResult;
            }

            return null;
        }


        //delegate
        internal ChiamataDetail Chiamata_NuovaChiamata_Salva(string codiceImpianto, string ditta, string idVoceApertura, string voceApertura, string richiedente, string descrizioneApertura)
        {

            try
            {
                // The logged user's CodeUser is used twice, as the operator and again further down
                // as the committing user.
                string codeCommit = RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser;

                // Only company, plant, requester, opening entry id and text, and description carry
                // values; the other positions are sent empty or null, and the last two flags are
                // true.
                Result = client.Chiamata_NuovaChiamata_Salva(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                        RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser,
                        ditta,
                        codiceImpianto,
                        richiedente,
                        "",
                        "",
                        "",
                        idVoceApertura,
                        voceApertura,
                        descrizioneApertura,
                        null,
                        "",
                        null,
                        codeCommit,
                        "",
                        null,
                        null,
                        "",
                        null,
                        null,
                        "",
                        "",
                        null,
                        "",
                        null,
                        null,
                        "", true,
                        true);
            }
            catch
            {

            }
            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return ConvertToChiamataDetail((RenbeRex.ZenteniaMobile.Model.ChiamataDetail)Result.DataResult);
            }

            return null;
        }


        internal void Set_Riparazioni_Note_Aggiungi(string ditta, string IdCommessa, string Note)
        {
            try
            {

                // Adds a note to the repair, sent with the logged user's UserId; the outcome is
                // only in Result.
                Result = client.Set_Riparazioni_Note_Aggiungi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                                                    ditta, IdCommessa, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.UserId, Note);

            }
            catch
            {

            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return;
            }


        }



        //homedetail

        /// <summary>
        /// Restituisce un nuovo RiparazioneDetail se creata un nuova riparazione per quell'impianto o se torvato uno stato aperta per riprenderla
        /// </summary>
        /// <returns></returns>
        internal Results Set_Riparazione_Creazione(string ditta, string CodiceImpianto, string TipoDocumento)
        {
            try
            {
                // The reply goes straight to the caller and Result is not updated. The company is
                // the first entry of the logged user's ListCompany; an empty list throws inside
                // the try, and null comes back.
                return client.Set_Riparazione_Creazione(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.ListCompany[0].Codice, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.UserId, CodiceImpianto, TipoDocumento);
            }
            catch
            {
            }
            return null;
        }

        internal void Set_Riparazione_Firma_Aggiungi_Asynk(string Ditta, string IdCommessa, string firmatario, byte[] firma)
        {

            try
            {
                // Same flow as the call signature: wrap, upload, obtain the id, link it, remove
                // the temporary document. The repair request sends UserId where the call and visit
                // versions send CodeUser.
                RenbeRex.ZenteniaMobile.Model.DocumentoAllegato documentoAllegato = new RenbeRex.ZenteniaMobile.Model.DocumentoAllegato()
                {
                    Data = firma,
                    Type = RenbeRex.ZenteniaMobile.Model.enTipoDocumento.Firma
                };

                //Upload
                RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Document.UploadAsynk(documentoAllegato);

                //Richiesta di restiturie del DocumentId
                string DocumentID = RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Document.StartUploadDocument();

                Result = client.Set_Riparazione_Firma_Aggiungi_Asynk(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, Ditta, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.UserId, IdCommessa, firmatario, DocumentID);

                //elimina il tempdocument
                RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Document.RemoveDocument(documentoAllegato.Id);
            }
            catch
            {

            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return;
            }
        }


        /// <summary>
        /// Adds a work line to one of four kinds of intervention chosen by tipo, and reads only the
        /// argument of that kind (chiamata, visita, riparazione or visitaIspettivaDetail), so the
        /// others may be null. The three strings map to the family as famiglia → CodeFamiglia,
        /// descrSint → Code and descrCompleta → Descrizione. On OK the server's Lavoro is copied
        /// into a local one, except for repairs, which return early with a Lavoro built from the
        /// inserted component.
        /// </summary>
        internal Lavoro Lavori_Aggiungi(ChiamataDetail chiamata, VisitaManutenzioneDetail visita, string famiglia, string descrSint, string descrCompleta, string note, EnTipo_InterventiLavori tipo, RiparazioneDetail riparazione, RenbeRex.ZenteniaMobile.Model.VisitaIspettivaDetail visitaIspettivaDetail)
        {
            try
            {
                RenbeRex.ZenteniaMobile.Model.FamigliaLavoro fam;
                switch (tipo)
                {
                    case EnTipo_InterventiLavori.LavoriEseguiti_Chiamate:
                        // The last flag marks the line as suggested: false here for work done,
                        // true in the next case for suggested work.
                        Result = client.Chiamata_Lavori_Aggiungi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, chiamata.CompanyCode, chiamata.Anno, chiamata.Progressivo, famiglia, descrSint, descrCompleta, note, false);
                        break;
                    case EnTipo_InterventiLavori.LavoriSuggeriti_Chiamate:
                        Result = client.Chiamata_Lavori_Aggiungi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, chiamata.CompanyCode, chiamata.Anno, chiamata.Progressivo, famiglia, descrSint, descrCompleta, note, true);
                        break;
                    case EnTipo_InterventiLavori.LavoriEseguiti_VisiteManutenzione:
                        // For maintenance visits the work travels as a Lavoro whose family carries
                        // the codes; descrCompleta also fills DescrizioneSinteticaConSostituzioni.
                        RenbeRex.ZenteniaMobile.Model.Lavoro lav = new RenbeRex.ZenteniaMobile.Model.Lavoro();
                        lav.Famiglia = new RenbeRex.ZenteniaMobile.Model.FamigliaLavoro();
                        lav.CodiceImpianto = visita.Impianto.Codice;
                        lav.Famiglia = new RenbeRex.ZenteniaMobile.Model.FamigliaLavoro();
                        lav.Famiglia.CodeFamiglia = famiglia;
                        lav.Famiglia.Code = descrSint;
                        lav.DescrizioneSinteticaConSostituzioni = descrCompleta;
                        lav.Famiglia.Descrizione = descrCompleta;
                        

                        Result = client.VisitaManutenzione_Lavori_Aggiungi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                            RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser,
                            visita.CompanyCode,
                            visita.Impianto.Codice,
                            visita.DataVisita,
                            visita.TipoVisita,
                            lav,
                            note, 
                            false);
                        break;
                    case EnTipo_InterventiLavori.LavoriSuggeriti_VisiteManutenzione:
                        RenbeRex.ZenteniaMobile.Model.Lavoro lavoro = new RenbeRex.ZenteniaMobile.Model.Lavoro();
                        lavoro.Famiglia = new RenbeRex.ZenteniaMobile.Model.FamigliaLavoro();
                        lavoro.CodiceImpianto = visita.Impianto.Codice;
                        lavoro.Famiglia.CodeFamiglia = famiglia;
                        lavoro.Famiglia.Code = descrSint;
                        lavoro.DescrizioneSinteticaConSostituzioni = descrCompleta;
                        lavoro.Famiglia.Descrizione = descrCompleta;


                        // Same object as the branch above; the final true marks it as suggested
                        // work.
                        Result = client.VisitaManutenzione_Lavori_Aggiungi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                            RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser,
                            visita.CompanyCode,
                            visita.Impianto.Codice,
                            visita.DataVisita,
                            visita.TipoVisita,
                            lavoro,
                            note,
                            true);
                        break;
                    case EnTipo_InterventiLavori.LavoriEseguiti_Riparazioni:
                        RenbeRex.ZenteniaMobile.Model.Lavoro fr = new RenbeRex.ZenteniaMobile.Model.Lavoro()
                        {
                            Famiglia = new RenbeRex.ZenteniaMobile.Model.FamigliaLavoro()
                            {
                                Code = descrSint,
                                Descrizione = descrCompleta,
                                CodeFamiglia = famiglia,
                            }
                        };
                        // The parameter is read for each request and sent along with the selected
                        // user and whether the repair is currently SOSPESO.
                        string return_associa_schedule_ricambi_al_consuntivo = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_DeviceParameter(RenbeRex.ElevApp.Model.EnDeviceParameter.AssociaScheduleRicambiAlConsuntivo, RenbeRex.ElevApp.Model.EnDeviceParameterFuncion.Valore);

                        Result = client.Set_Riparazione_Lavoro_Aggiungi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, riparazione.CompanyCode, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato,
                                                    fr,
                                                    riparazione.IdCommessa, note, riparazione.StatoRiparazione == EnStatoRiparazione.SOSPESO, return_associa_schedule_ricambi_al_consuntivo);
                        // The reply is read as the inserted component. Its CodiceComponente,
                        // FamigliaComponente and DescrizioneSintetica become Code, CodeFamiglia
                        // and Descrizione of the returned family.
                        RenbeRex.ZenteniaMobile.Model.Lavoro_Componenti lavoroInserito = (RenbeRex.ZenteniaMobile.Model.Lavoro_Componenti)Result.DataResult;

                        RenbeRex.GaltaZa.BL.DataModel.Lavoro wrapper_lavoroInserto = new RenbeRex.GaltaZa.BL.DataModel.Lavoro();
                        wrapper_lavoroInserto.Famiglia = new RenbeRex.GaltaZa.BL.DataModel.FamigliaLavoro()
                        {
                            Code = lavoroInserito.CodiceComponente,
                            CodeFamiglia = lavoroInserito.FamigliaComponente,
                            Descrizione = lavoroInserito.DescrizioneSintetica
                        };
                        // Returns only on OK. Any other code breaks out to the shared check below,
                        // which also requires OK, so the method then returns null.
                        if (Result.ResultCode == EnResultsType.OK)
                        {
                            return wrapper_lavoroInserto;
                        }

                        break;
                    case EnTipo_InterventiLavori.LavoriPrescritti_VisiteIspettive:

                        fam = new RenbeRex.ZenteniaMobile.Model.FamigliaLavoro()
                        {
                            Code = descrSint,
                            Descrizione = descrCompleta,
                            CodeFamiglia = famiglia,
                        };
                        // Inspection visits send the family object and the note, keyed by company,
                        // plant, date and visit type of visitaIspettivaDetail.
                        Result = client.VisitaIspettivaLavori_Aggiungi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, visitaIspettivaDetail.CompanyCode, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, visitaIspettivaDetail.Impianto.Codice, visitaIspettivaDetail.DataVisita, visitaIspettivaDetail.TipoVisita, fam, note);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {


            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                {
                    try
                    {
                        // A reply whose DataResult is not a server Lavoro makes the cast throw; it
                        // is caught here and the method returns null.
                        Lavoro lavoro = ReflectionCopy.Copy<RenbeRex.ZenteniaMobile.Model.Lavoro, Lavoro>
                       ((RenbeRex.ZenteniaMobile.Model.Lavoro)Result.DataResult);


                        return lavoro;
                    }
                    catch (Exception)
                    {
                    }
                }

            }

            return null;
        }

        internal void Set_VisitaIspettiva_Prescrizioni_Salva(string ditta, string User, string CodImpianto, DateTime? dataVisita, string TipoVisita, string Testo)
        {
            try
            {
                // The user sent is the logged one, by CodeUser and UserDescription, together with
                // the prescription text for the visit; the outcome is only in Result.
                Result = client.Set_VisitaIspettiva_Prescrizioni_Salva(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.UserDescription, CodImpianto, dataVisita, TipoVisita, Testo);

            }
            catch { }

        }

        /// <summary>
        /// Deletes a work line by its date and row number. Every kind except repairs needs
        /// datalavoro: a null one throws on .Value, the throw is caught and no request is made.
        /// Repairs send the row number as text, an empty last argument and the logged user's
        /// CodeUser.
        /// </summary>
        internal void Lavori_Elimina(ChiamataDetail chiamata, VisitaManutenzioneDetail visita, int? datalavoro, int numRigaLavoro, EnTipo_InterventiLavori tipo, RiparazioneDetail riparazione, RenbeRex.ZenteniaMobile.Model.VisitaIspettivaDetail visitaIspettivaDetail)
        {
            try
            {
                switch (tipo)
                {
                    case EnTipo_InterventiLavori.LavoriEseguiti_Chiamate:
                    case EnTipo_InterventiLavori.LavoriSuggeriti_Chiamate:
                        // Done and suggested lines of a call share one request; the call's plant
                        // code is sent as well.
                        Result = client.Chiamata_Lavori_Elimina(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, chiamata.CompanyCode, chiamata.Anno, chiamata.Progressivo, datalavoro.Value, numRigaLavoro, chiamata.Impianto.Codice);
                        break;
                    case EnTipo_InterventiLavori.LavoriEseguiti_VisiteManutenzione:
                    case EnTipo_InterventiLavori.LavoriSuggeriti_VisiteManutenzione:
                        Result = client.VisitaManutenzione_Lavori_Elimina(
                         RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                         RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser,
                         visita.CompanyCode,
                         visita.Impianto.Codice,
                         visita.DataVisita,
                         visita.TipoVisita,
                         datalavoro.Value,
                         numRigaLavoro);

                        break;
                    case EnTipo_InterventiLavori.LavoriEseguiti_Riparazioni:
                        Result = client.Set_Riparazione_Lavoro_Elimina(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                            riparazione.CompanyCode,
                            RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser,
                            numRigaLavoro.ToString(),
                            riparazione.IdCommessa, ""
                            );
                        break;
                    case EnTipo_InterventiLavori.LavoriPrescritti_VisiteIspettive:
                        Result = client.VisitaIspettiva_Lavori_Elimina(
                              RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                               visitaIspettivaDetail.CompanyCode,
                               RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser,
                               visitaIspettivaDetail.Impianto.Codice,
                               visitaIspettivaDetail.DataVisita,
                               visitaIspettivaDetail.TipoVisita,
                               datalavoro.Value, numRigaLavoro);
                        break;

                    default:
                        break;
                }

            }
            catch
            {

            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return;
            }
        }

        /// <summary>
        /// Updates a work line. Calls, visits and inspections need both datalavoro and
        /// numRigaLavoro, since .Value throws on null and the request is skipped. Repairs send the
        /// row as text: a null numRigaLavoro becomes an empty string through Nullable.ToString.
        /// </summary>
        public void Lavori_Salva(ChiamataDetail chiamata, VisitaManutenzioneDetail visita, int? datalavoro, int? numRigaLavoro, string famiglia, string descrSint, string descrCompleta, string note, EnTipo_InterventiLavori tipo,
            RiparazioneDetail riparazione, RenbeRex.ZenteniaMobile.Model.VisitaIspettivaDetail visitaIspettivaDetail)
        {
            try
            {
                switch (tipo)
                {
                    case EnTipo_InterventiLavori.LavoriEseguiti_Chiamate:
                    case EnTipo_InterventiLavori.LavoriSuggeriti_Chiamate:
                        Result = client.Chiamata_Lavori_Salva(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, chiamata.CompanyCode, chiamata.Anno, chiamata.Progressivo, datalavoro.Value, numRigaLavoro.Value, famiglia, descrSint, descrCompleta, note);
                        break;
                    case EnTipo_InterventiLavori.LavoriEseguiti_VisiteManutenzione:
                    case EnTipo_InterventiLavori.LavoriSuggeriti_VisiteManutenzione:


                        Result = client.VisitaManutenzione_Lavori_Salva(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                            RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, visita.CompanyCode, visita.Impianto.Codice, visita.DataVisita, visita.TipoVisita, datalavoro.Value, numRigaLavoro.Value, famiglia, descrSint,
                            descrCompleta, note);
                        break;
                    case EnTipo_InterventiLavori.LavoriEseguiti_Riparazioni:
                        RenbeRex.ZenteniaMobile.Model.FamigliaLavoro fam = new RenbeRex.ZenteniaMobile.Model.FamigliaLavoro()
                        {
                            Code = descrSint,
                            CodeFamiglia = famiglia,
                            Descrizione = descrCompleta,
                        };
                        Result = client.Set_Riparazione_Lavoro_Salva(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                            riparazione.CompanyCode,
                            RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, numRigaLavoro.ToString(),
                            fam, riparazione.IdCommessa, note);
                        break;
                    case EnTipo_InterventiLavori.LavoriPrescritti_VisiteIspettive:
                        RenbeRex.ZenteniaMobile.Model.FamigliaLavoro famm = new RenbeRex.ZenteniaMobile.Model.FamigliaLavoro()
                        {
                            Code = descrSint,
                            CodeFamiglia = famiglia,
                            Descrizione = descrCompleta,
                        };
                        Result = client.VisitaIspettiva_Lavori_Salva(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, visitaIspettivaDetail.CompanyCode, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, visitaIspettivaDetail.Impianto.Codice, visitaIspettivaDetail.DataVisita, visitaIspettivaDetail.TipoVisita, datalavoro.Value, numRigaLavoro.Value, famm, note);
                        break;
                    default:
                        break;
                }

            }
            catch
            {

            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return;
            }
        }

        internal List<FamigliaLavoro> Get_Elenco_LavoriEseguiti(string ditta, string typeSearch, string filter, EnTipo_InterventiLavori tipo, DateTime? lastDate = null)
        {

            // With UsaCacheGiroImpianti "1" and typeSearch not "10", families come from the local
            // table; otherwise the server is asked directly with the caller's values.
            if (RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Users.Get_DeviceParameter(RenbeRex.ElevApp.Model.EnDeviceParameter.UsaCacheGiroImpianti, RenbeRex.ElevApp.Model.EnDeviceParameterFuncion.Valore) == "1" && typeSearch != "10")
            {
                // Only a search without a filter refreshes the table, downloading changes since
                // the last stored date with "10" and no filter. A filtered search reads local data
                // only, so typing a filter makes no request.
                if (string.IsNullOrEmpty(filter))
                {
                    lastDate = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.FamiglieLavori.LastDate();
                    List<FamigliaLavoro> LavoriEseguiti = Get_Elenco_LavoriEseguiti_wcf(ditta, "10", "", tipo, lastDate);
                    RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.FamiglieLavori.SaveItems(LavoriEseguiti);
                }
                // The local query receives lastDate: the stored date after a refresh, or the
                // caller's value when a filter skipped it.
                return RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.FamiglieLavori.Get_Elenco_Lavori(typeSearch, filter, tipo, lastDate);
            }
            else
                return Get_Elenco_LavoriEseguiti_wcf(ditta, typeSearch, filter, tipo, lastDate);
        }

        internal List<FamigliaLavoro> Get_Elenco_LavoriEseguiti_wcf(string ditta, string typeSearch, string filter, EnTipo_InterventiLavori tipo, DateTime? dateLastUpdate)
        {
            try
            {
                // tipo is sent as its int value, and filter goes before typeSearch in the service
                // call.
                Result = client.Get_Elenco_Lavori(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta, filter, typeSearch, (int)tipo, dateLastUpdate);
            }
            catch
            { }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                {
                    // Only OK is copied into the local FamigliaLavoro type; every other outcome is
                    // null.
                    return ReflectionCopy.Copy<List<RenbeRex.ZenteniaMobile.Model.FamigliaLavoro>, List<FamigliaLavoro>>((List<RenbeRex.ZenteniaMobile.Model.FamigliaLavoro>)Result.DataResult);
                }

            }

            return null;
        }


        /// <summary>
        /// Ottiene totale articoli inseriti in una operazione
        /// </summary>
        /// <param name="Ditta"></param>
        /// <param name="Anno"></param>
        /// <param name="NumeroChiamata"></param>
        /// <param name="IdCommessa"></param>
        /// <param name="CodiceImpianto"></param>
        /// <param name="DataVisita"></param>
        /// <param name="TipoVisita"></param>
        /// <returns></returns>
        public int Get_TotaleArticoliSalvati(string Ditta, int? Anno, int? NumeroChiamata, string IdCommessa, string CodiceImpianto, int? DataVisita, string TipoVisita)
        {
            try
            {
                // Counts the articles saved on the intervention named by the key arguments;
                // DataVisita is an int here, not a date.
                Result = client.Get_TotaleArticoliSalvati(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, Ditta, Anno, NumeroChiamata, IdCommessa, CodiceImpianto, DataVisita, TipoVisita);
            }
            catch { }

            // 0 stands for both no articles and no answer; Result tells them apart.
            if (Result != null && Result.ResultCode == EnResultsType.OK)
                return (int)Result.DataResult;

            return 0;
        }

        /// <summary>
        /// Short form that uses typeSearch "0" and no date, so with the cache settings on it goes
        /// through the stored copy.
        /// </summary>
        public ChiamataDetail Get_ChiamataDetail(string user, string ditta, int anno, int numero)
        {
            return Get_ChiamataDetail(user, ditta, anno, numero, "0", null);
        }

        /// <summary>
        /// With UsaCache, disconnected mode on and typeSearch not "10", an online read downloads
        /// the detail, gives it the stored row's ID so SaveItem overwrites that row, saves it and
        /// returns it. Otherwise the server is asked directly.
        /// </summary>
        public ChiamataDetail Get_ChiamataDetail(string user, string ditta, int anno, int numero, string typeSearch, DateTime? lastDate)
        {

            if (RenbeRex.GaltaZa.MasterDetail.App.BL.UsaCache && RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate && typeSearch != "10")
            {
                if (RenbeRex.GaltaZa.MasterDetail.App.VerificaConnessioneAttiva(false)) //false controlla solo la const intero
                {

                    lastDate = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.ChiamateDetail.LastDate(ditta, anno, numero);

                    // True when nothing is stored or the stored date is earlier than now. Example:
                    // a copy saved at 09:00 and read at 09:05 is refreshed.
                    if (!lastDate.HasValue || (lastDate.HasValue && lastDate.Value < DateTime.Now))
                    {
                        // Get_ChiamataDetail_WCF returns null when the download fails; the stored
                        // copy is then returned below.
                        ChiamataDetail item = Get_ChiamataDetail_WCF(user, ditta, anno, numero, typeSearch, lastDate);
                        if (item != null)
                        {
                            // The stored row is matched by the downloaded item's company, year and
                            // number, not by the arguments.
                            ChiamataDetail itemSaved = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.ChiamateDetail.GetItem(item.CompanyCode, item.Anno, item.Progressivo);

                            if (itemSaved != null)
                                item.ID = itemSaved.ID;

                            RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.ChiamateDetail.SaveItem(item);
                            return item;
                        }
                    }
                }

                // Offline, when no refresh was needed or when the download failed, the stored copy
                // is returned. This is null if the call was never cached.
                return RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.ChiamateDetail.GetItem(ditta, anno, numero);
            }
            else
                return Get_ChiamataDetail_WCF(user, ditta, anno, numero, typeSearch, lastDate);
        }

        /// <summary>
        /// The company sent is App.BL.Ditta.Codice; only user, year and number come from the
        /// arguments.
        /// </summary>
        public ChiamataDetail Get_ChiamataDetail_WCF(string user, string ditta, int anno, int numero, string typeSearch, DateTime? lastDate)
        {
            try
            {
                Result = client.Get_ChiamataDetail(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, user, RenbeRex.GaltaZa.MasterDetail.App.BL.Ditta.Codice, anno, numero);
            }
            catch
            { }

            if (RenbeRex.GaltaZa.MasterDetail.App.BL.VerifyResult(Result))
            {
                try
                {
                    // A copy that throws is caught and gives null, the same as a rejected reply.
                    return ReflectionCopy.Copy<RenbeRex.ZenteniaMobile.Model.ChiamataDetail, ChiamataDetail>((RenbeRex.ZenteniaMobile.Model.ChiamataDetail)Result.DataResult);
                }
                catch (Exception)
                { }
            }
            return null;
        }



        internal List<ArticoloInterventi> Get_ElencoArticoli_Lavori(string ditta, string IdRisorsa, int? numeroChiamata, int? AnnoChiamata, int? DataVisita, string TipoVisita, string CodiceImpianto, string IdCommessa)
        {
            try
            {
                // Articles used on the intervention named by the key arguments, for the given
                // resource.
                Result = client.Get_ElencoArticoli_Lavori(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta, IdRisorsa, numeroChiamata, AnnoChiamata, DataVisita, TipoVisita, CodiceImpianto, IdCommessa);
            }
            catch { }

            // ToList returns a new list, so changes by the caller do not touch the list held in
            // Result.
            if (Result != null && Result.ResultCode == EnResultsType.OK)
                return ((List<ArticoloInterventi>)Result.DataResult).ToList();

            return null;
        }

        internal ChiamataDetail Chiamata_Inizia(ChiamataDetail chiamataDetail)
        {
            // The server call runs only when VerificaConnessioneAttiva agrees, and its answer
            // replaces the argument.
            if (RenbeRex.GaltaZa.MasterDetail.App.VerificaConnessioneAttiva(!RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate))
                chiamataDetail = Chiamata_Inizia_WCF(chiamataDetail);

            // In disconnected mode the state is set locally to Iniziata with resource state None
            // and the detail is saved. The user then sees the change even if the server was not
            // reached.
            if (RenbeRex.GaltaZa.MasterDetail.App.BL.UsaCache && RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate)
            {
                chiamataDetail.StatoChiamata_description = EnStatoChiamata.Iniziata.ToString();
                chiamataDetail.StatoChiamataRisorsa_description = EnStatoChiamataRisorsa.None.ToString();
                chiamataDetail.StatoChiamata = EnStatoChiamata.Iniziata;
                chiamataDetail.StatoChiamataRisorsa = EnStatoChiamataRisorsa.None;

                RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.ChiamateDetail.SaveItem(chiamataDetail);
            }

            return chiamataDetail;
        }

        public ChiamataDetail Chiamata_Inizia_WCF(ChiamataDetail chiamataDetail)
        {
            try
            {
                // Starts the call on the server for the logged user, keyed by company, year and
                // number.
                Result = client.Chiamata_Inizia(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                                RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, chiamataDetail.CompanyCode, chiamataDetail.Anno, chiamataDetail.Progressivo);
            }
            catch
            {
            }

            // If the call threw, Result is null (Client_Opened clears it) and the detail comes
            // back unchanged, as below.
            if (Result?.DataResult is RenbeRex.ZenteniaMobile.Model.ChiamataDetail)
                return ConvertToChiamataDetail((RenbeRex.ZenteniaMobile.Model.ChiamataDetail)Result.DataResult);


            return chiamataDetail;
        }


        //DELEGATE VISITA

        internal void Visita_Firma_Aggiungi(string ditta, string codice, DateTime dataVisita, string tipoVisita, string firmatario, byte[] firma)
        {
            try
            {
                // Same signature flow for a maintenance visit: wrap, upload, obtain the id, link
                // it to the visit, then remove the temporary document.
                RenbeRex.ZenteniaMobile.Model.DocumentoAllegato documentoAllegato = new RenbeRex.ZenteniaMobile.Model.DocumentoAllegato()
                {
                    Data = firma,
                    Type = RenbeRex.ZenteniaMobile.Model.enTipoDocumento.Firma
                };

                //Upload
                RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Document.UploadAsynk(documentoAllegato);

                //Richiesta di restiturie del DocumentId
                string DocumentID = RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Document.StartUploadDocument();

                Result = client.VisitaManutenzione_Firma_Aggiungi_Asynk(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser,
                ditta, codice, dataVisita, tipoVisita, firmatario, DocumentID);
                //elimina il tempdocument
                RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_Document.RemoveDocument(documentoAllegato.Id);
            }
            catch
            {

            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return;
            }


        }



        //DELEGATE CHIAMATA
        internal ChiamataDetail Chiamata_Termina(ChiamataDetail chiamataDetail, string descrizioneChiusura, string Magazzino_PerScaricoInterventoSelezionato)
        {
            // The warehouse argument is passed on to the server. Any Warning alert from
            // Chiamata_Termina_WCF appears before the local save below.
            if (RenbeRex.GaltaZa.MasterDetail.App.VerificaConnessioneAttiva(!RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate))
                chiamataDetail = Chiamata_Termina_WCF(chiamataDetail, descrizioneChiusura, Magazzino_PerScaricoInterventoSelezionato) ?? (RenbeRex.GaltaZa.MasterDetail.App.BL.UsaCache && RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate ? chiamataDetail : null);

            // In disconnected mode the call is marked Terminata locally and saved. This happens
            // whether or not the server was reached: in this mode a failed server call keeps the
            // caller's detail (here and in the other changes of state below); otherwise it gives null.
            if (RenbeRex.GaltaZa.MasterDetail.App.BL.UsaCache && RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate)
            {
                chiamataDetail.StatoChiamata_description = EnStatoChiamata.Terminata.ToString();
                chiamataDetail.StatoChiamataRisorsa_description = EnStatoChiamataRisorsa.None.ToString();
                chiamataDetail.StatoChiamata = EnStatoChiamata.Terminata;
                chiamataDetail.StatoChiamataRisorsa = EnStatoChiamataRisorsa.None;

                RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.ChiamateDetail.SaveItem(chiamataDetail);
            }
            return chiamataDetail;
        }


        //DELEGATE DETAILCHIAMATA
        internal RenbeRex.ElevApp.Services.Model.Results Set_Interventi_MaterialiUtilizzati(ChiamataDetail Chiamata, string IdCommessa, VisitaManutenzioneDetail visitaManutenzione, List<RenbeRex.AppMag.Model.ArticoloLetto_ListItem> Articoli)
        {
            try
            {
                // Records the materials used, with an empty device parameter turned into "0". Up
                // to three requests run in order (call, commessa, visit), each overwriting Result,
                // and the last one made is returned. Example: a call with IdCommessa "C1" → the
                // call request, which also carries "C1", then the commessa request, whose reply is
                // returned.
                string return_associa_schedule_ricambi_al_consuntivo = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_DeviceParameter(RenbeRex.ElevApp.Model.EnDeviceParameter.AssociaScheduleRicambiAlConsuntivo, RenbeRex.ElevApp.Model.EnDeviceParameterFuncion.Valore);
                if (String.IsNullOrEmpty(return_associa_schedule_ricambi_al_consuntivo))
                    return_associa_schedule_ricambi_al_consuntivo = "0";

                if (Chiamata != null)
                {
                    Result = client.Set_Interventi_MaterialiUtilizzati(
                        RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                        RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser,
                        Chiamata.CompanyCode,
                        Chiamata.Progressivo,
                        Chiamata.Anno,
                        null,
                        null,
                        Chiamata.Impianto.Codice,
                        IdCommessa,
                        return_associa_schedule_ricambi_al_consuntivo,
                        Articoli);
                }


                if (!String.IsNullOrEmpty(IdCommessa))
                {
                    // A commessa takes the first company of the logged user and sends nulls for
                    // the call and visit keys.
                    Result = client.Set_Interventi_MaterialiUtilizzati(
                        RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                        RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser,
                        RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.ListCompany[0].Codice,
                        null,
                        null,
                        null,
                        null,
                        null,
                        IdCommessa,
                        return_associa_schedule_ricambi_al_consuntivo,
                        Articoli);
                }


                if (visitaManutenzione != null)
                {
                    // A visit sends its date as an int and an empty commessa.
                    Result = client.Set_Interventi_MaterialiUtilizzati(
                        RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                        RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser,

                        RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.ListCompany[0].Codice,
                        null,
                        null,
                        visitaManutenzione.DataVisita_int,
                        visitaManutenzione.TipoVisita,
                        visitaManutenzione.Impianto.Codice,
                        "",
                        return_associa_schedule_ricambi_al_consuntivo,
                        Articoli);
                }

                if (Result != null)
                    return Result;
            }
            catch (Exception ef)
            {
                // A throw anywhere, such as an empty ListCompany, becomes an Error result carrying
                // the exception's message instead of null.
                return new Results(EnResultsType.Error, ef.Message);
            }

            return null;
        }




        internal ChiamataDetail Chiamata_Termina_WCF(ChiamataDetail chiamataDetail, string descrizioneChiusura, string Magazzino_PerScaricoInterventoSelezionato)
        {

            try
            {
                Result = client.Chiamata_Termina(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, chiamataDetail.CompanyCode, chiamataDetail.Anno,
                                                    chiamataDetail.Progressivo, descrizioneChiusura, Magazzino_PerScaricoInterventoSelezionato);
            }
            catch
            { }

            if (Result != null)
            {
                // A Warning shows its message, yet the detail is still returned when the reply
                // holds one, whatever the code.
                if (Result.ResultCode == EnResultsType.Warning)
                {
                    RenbeRex.GaltaZa.MasterDetail.App.displayAlert("Attenzione", Result.MessageResult, "Cancel");
                }
                if (Result.DataResult is RenbeRex.ZenteniaMobile.Model.ChiamataDetail)
                {
                    return ConvertToChiamataDetail((RenbeRex.ZenteniaMobile.Model.ChiamataDetail)Result.DataResult);
                }
            }

            return null;

        }



        //DELEGATE DETAILCHIAMATA
        internal ChiamataDetail Chiamata_StampaRapportino(ChiamataDetail chiamataDetail)
        {
            try
            {
                // Asks the server to print the report; the detail is returned whenever the reply
                // holds one, whatever the code.
                Result = client.Chiamata_StampaRapportino(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, chiamataDetail.CompanyCode, chiamataDetail.Anno,
                                                    chiamataDetail.Progressivo);
            }
            catch
            { }

            if (Result != null && Result.DataResult is RenbeRex.ZenteniaMobile.Model.ChiamataDetail)
            {
                return ConvertToChiamataDetail((RenbeRex.ZenteniaMobile.Model.ChiamataDetail)Result.DataResult);
            }

            return null;

        }


        //DELEGATE DETAILCHIAMATA
        internal ChiamataDetail Chiamata_Riprendi(ChiamataDetail chiamataDetail)
        {
            // Same pattern as Chiamata_Termina, but the local state becomes Iniziata.
            if (RenbeRex.GaltaZa.MasterDetail.App.VerificaConnessioneAttiva(!RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate))
                chiamataDetail = Chiamata_Riprendi_WCF(chiamataDetail) ?? (RenbeRex.GaltaZa.MasterDetail.App.BL.UsaCache && RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate ? chiamataDetail : null);

            if (RenbeRex.GaltaZa.MasterDetail.App.BL.UsaCache && RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate)
            {
                chiamataDetail.StatoChiamata_description = EnStatoChiamata.Iniziata.ToString();
                chiamataDetail.StatoChiamataRisorsa_description = EnStatoChiamataRisorsa.None.ToString();
                chiamataDetail.StatoChiamata = EnStatoChiamata.Iniziata;
                chiamataDetail.StatoChiamataRisorsa = EnStatoChiamataRisorsa.None;

                RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.ChiamateDetail.SaveItem(chiamataDetail);
            }

            return chiamataDetail;
        }


        //DELEGATE DETAILCHIAMATA
        internal ChiamataDetail Chiamata_Riprendi_WCF(ChiamataDetail chiamataDetail)
        {
            try
            {
                // Resumes the call; any reply that carries a call detail is taken, whatever its
                // code.
                Result = client.Chiamata_Riprendi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, chiamataDetail.CompanyCode, chiamataDetail.Anno,
                                                    chiamataDetail.Progressivo);
            }
            catch
            { }

            if (Result != null && Result.DataResult is RenbeRex.ZenteniaMobile.Model.ChiamataDetail)
            {
                return ConvertToChiamataDetail((RenbeRex.ZenteniaMobile.Model.ChiamataDetail)Result.DataResult);
            }

            return null;

        }

        //DELEGATE DETAILCHIAMATA
        internal ChiamataDetail Chiamata_Sospendi(ChiamataDetail chiamataDetail, string note)
        {
            // Same pattern again; the local state becomes Sospesa.
            if (RenbeRex.GaltaZa.MasterDetail.App.VerificaConnessioneAttiva(!RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate))
                chiamataDetail = Chiamata_Sospendi_WCF(chiamataDetail, note) ?? (RenbeRex.GaltaZa.MasterDetail.App.BL.UsaCache && RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate ? chiamataDetail : null);

            if (RenbeRex.GaltaZa.MasterDetail.App.BL.UsaCache && RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate)
            {
                chiamataDetail.StatoChiamata_description = EnStatoChiamata.Sospesa.ToString();
                chiamataDetail.StatoChiamataRisorsa_description = EnStatoChiamataRisorsa.None.ToString();
                chiamataDetail.StatoChiamata = EnStatoChiamata.Sospesa;
                chiamataDetail.StatoChiamataRisorsa = EnStatoChiamataRisorsa.None;

                // The suspension note is kept on the local copy as well.
                chiamataDetail.NoteSospensione = note;

                RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.ChiamateDetail.SaveItem(chiamataDetail);
            }
            return chiamataDetail;
        }


        internal ChiamataDetail Chiamata_Sospendi_WCF(ChiamataDetail chiamataDetail, string note)
        {
            try

            {
                // Suspends the call on the server with the note; any reply carrying a detail is
                // taken.
                Result = client.Chiamata_Sospendi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, chiamataDetail.CompanyCode, chiamataDetail.Anno,
                                                    chiamataDetail.Progressivo, note);
            }
            catch
            { }

            if (Result != null && Result.DataResult is RenbeRex.ZenteniaMobile.Model.ChiamataDetail)
            {
                return ConvertToChiamataDetail((RenbeRex.ZenteniaMobile.Model.ChiamataDetail)Result.DataResult);
            }

            return null;

        }

        //DELEGATE DETAILCHIAMATA
        internal ChiamataDetail Chiamata_Accetta(ChiamataDetail chiamataDetail)
        {
            // Accepting sets the local state to InAttesaDiInizio in disconnected mode.
            if (RenbeRex.GaltaZa.MasterDetail.App.VerificaConnessioneAttiva(!RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate))
                chiamataDetail = Chiamata_Accetta_WCF(chiamataDetail) ?? (RenbeRex.GaltaZa.MasterDetail.App.BL.UsaCache && RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate ? chiamataDetail : null);

            if (RenbeRex.GaltaZa.MasterDetail.App.BL.UsaCache && RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate)
            {
                chiamataDetail.StatoChiamata_description = EnStatoChiamata.InAttesaDiInizio.ToString();
                chiamataDetail.StatoChiamataRisorsa_description = EnStatoChiamataRisorsa.None.ToString();
                chiamataDetail.StatoChiamata = EnStatoChiamata.InAttesaDiInizio;
                chiamataDetail.StatoChiamataRisorsa = EnStatoChiamataRisorsa.None;

                RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.ChiamateDetail.SaveItem(chiamataDetail);
            }

            return chiamataDetail;
        }

        internal ChiamataDetail Chiamata_Accetta_WCF(ChiamataDetail chiamataDetail)
        {
            try
            {
                // Accepts the call on the server; any reply carrying a detail is taken, whatever
                // its code.
                Result = client.Chiamata_Accetta(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, chiamataDetail.CompanyCode, chiamataDetail.Anno,
                                                    chiamataDetail.Progressivo);
            }
            catch (Exception)
            { }

            if (Result != null && Result.DataResult is RenbeRex.ZenteniaMobile.Model.ChiamataDetail)
            {
                return ConvertToChiamataDetail((RenbeRex.ZenteniaMobile.Model.ChiamataDetail)Result.DataResult);
            }

            return null;

        }

        //DELEGATE DETAILCHIAMATA
        internal ChiamataDetail Chiamata_Restituisci(ChiamataDetail chiamataDetail, string noteRifiuto)
        {
            // Handing the call back sets the local state to InAttesaPresaInCarico in disconnected
            // mode.
            if (RenbeRex.GaltaZa.MasterDetail.App.VerificaConnessioneAttiva(!RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate))
                chiamataDetail = Chiamata_Restituisci_WCF(chiamataDetail, noteRifiuto) ?? (RenbeRex.GaltaZa.MasterDetail.App.BL.UsaCache && RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate ? chiamataDetail : null);

            if (RenbeRex.GaltaZa.MasterDetail.App.BL.UsaCache && RenbeRex.GaltaZa.MasterDetail.App.BL.UsaDisconesso_Chiamate)
            {
                chiamataDetail.StatoChiamata_description = EnStatoChiamata.InAttesaPresaInCarico.ToString();
                chiamataDetail.StatoChiamataRisorsa_description = EnStatoChiamataRisorsa.None.ToString();
                chiamataDetail.StatoChiamata = EnStatoChiamata.InAttesaPresaInCarico;
                chiamataDetail.StatoChiamataRisorsa = EnStatoChiamataRisorsa.None;

                RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.ChiamateDetail.SaveItem(chiamataDetail);
            }

            return chiamataDetail;
        }

        internal ChiamataDetail Chiamata_Restituisci_WCF(ChiamataDetail chiamataDetail, string noteRifiuto)
        {
            try
            {
                Result = client.Chiamata_Restituisci(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, chiamataDetail.CompanyCode, chiamataDetail.Anno,
                                                    chiamataDetail.Progressivo, noteRifiuto);
            }
            catch
            {

            }

            // Unlike the other call changes, only an OK reply counts here; a Warning that carries
            // a detail still gives null.
            if (Result != null && Result.ResultCode == EnResultsType.OK)
                return ConvertToChiamataDetail((RenbeRex.ZenteniaMobile.Model.ChiamataDetail)Result.DataResult);

            return null;

        }

        //DELEGATE NUOVACHIAMATA
        internal List<VoceAperturaChiamata> Get_List_VociApertura(string ditta)
        {
            try
            {
                // Opening entries available for new calls of the company; null unless OK.
                Result = client.Get_List_VociApertura(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta);
            }
            catch
            {
            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (List<VoceAperturaChiamata>)Result.DataResult;
            }

            return null;
        }


        /// <summary>
        /// Chiamata_Allegati_Lista
        /// </summary>
        /// <param name="ditta"></param>
        /// <param name="anno"></param>
        /// <param name="numero"></param>
        /// <returns></returns>
        public List<DocumentoAllegato> Chiamata_Allegati_Lista(string ditta, int anno, int numero)
        {
            try
            {
                // Attachments of the call; null unless OK.
                Result = client.Chiamata_Allegati_Lista(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, anno, numero);
            }
            catch
            {
            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (List<DocumentoAllegato>)Result.DataResult;
            }

            return null;

        }

        public VisitaManutenzioneDetail Get_VisitaManutenzioneDetail(string ditta, string codImpianto, DateTime? dataVisita, string tipo, string idRiga = null)
        {
            try
            {
                // idRiga is optional and is sent as null when omitted.
                Result = client.Get_VisitaManutenzioneDetail(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, ditta, codImpianto, dataVisita, tipo, idRiga);
            }
            catch (Exception ex)
            {
                // The exception is handed to App.BL.CallClientResult; this is the only catch here
                // that passes it on to App.BL.
                RenbeRex.GaltaZa.MasterDetail.App.BL.CallClientResult(ex);
            }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (VisitaManutenzioneDetail)Result.DataResult;
            }

            return null;
        }



        public RiparazioneDetail Set_Riparazione_Riprendi(string Ditta, string IdCommessa)
        {
            try
            {
                // Resumes the repair for the logged user.
                Result = client.Set_Riparazione_Riprendi(
                            RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, Ditta, IdCommessa, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser);
            }
            catch
            { }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                {
                    // On OK a confirmation is shown, its text looked up by App.BL.GetLabelText
                    // with this.ToString() as the key and an Italian default. The detail is
                    // returned for any reply, whatever the code.
                    RenbeRex.GaltaZa.MasterDetail.App.displayAlert(
                        RenbeRex.GaltaZa.MasterDetail.App.BL.GetLabelText(this.ToString(), "Messaggio_RiparazioneRipresa", "Riparazione ripresa"),
                        "",
                        "OK");
                }
                return (RiparazioneDetail)Result.DataResult;
            }

            return null;
        }


        public RiparazioneDetail Set_Riparazione_Inizia(string Ditta, string IdCommessa)
        {
            try
            {
                Result = client.Set_Riparazione_Riprendi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, Ditta, IdCommessa, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser);
            }
            catch
            {
            }

            // A Warning shows the server's message and OK shows a started text; in both cases, and
            // for any other code, the reply's detail is returned.
            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.Warning)
                {
                    RenbeRex.GaltaZa.MasterDetail.App.displayAlert("Attenzione", Result.MessageResult, "Cancel");
                }

                if (Result.ResultCode == EnResultsType.OK)
                {
                    RenbeRex.GaltaZa.MasterDetail.App.displayAlert(
                        RenbeRex.GaltaZa.MasterDetail.App.BL.GetLabelText(this.ToString(), "Messaggio_RiparazioneInizia", "Riparazione iniziata"),
                        "",
                        "OK");
                }
                return (RiparazioneDetail)Result.DataResult;
            }

            return null;
        }

        public RiparazioneDetail Set_Riparazione_Sospendi(string Ditta, string IdCommessa)
        {
            try
            {
                // Suspends the repair; the confirmation appears only on OK, but the detail is
                // returned for any reply.
                Result = client.Set_Riparazione_Sospendi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, Ditta, IdCommessa, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser);
            }
            catch
            { }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                {
                    RenbeRex.GaltaZa.MasterDetail.App.displayAlert(
                        RenbeRex.GaltaZa.MasterDetail.App.BL.GetLabelText(this.ToString(), "Messaggio_RiparazioneSospesa", "Riparazione sospesa"),
                        "",
                        "OK");
                }
                return (RiparazioneDetail)Result.DataResult;
            }

            return null;
        }


        public RiparazioneDetail Set_Riparazione_Termina(string Ditta, string IdCommessa,
            string CodiceImpianto,
            string Magazzino_PerScaricoInterventoSelezionato)
        {
            try
            {
                Result = client.Set_Riparazione_Termina(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, Ditta, IdCommessa,
                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser,
                    Magazzino_PerScaricoInterventoSelezionato,
                    CodiceImpianto);
            }
            catch
            {

            }

            if (Result != null)
            {
                // One alert per code: a Warning with the server's message, OK with a done text,
                // Error with a fixed label. The reply's detail is returned in every case, even on
                // Error.
                if (Result.ResultCode == EnResultsType.Warning)
                {
                    RenbeRex.GaltaZa.MasterDetail.App.displayAlert(
                        RenbeRex.GaltaZa.MasterDetail.App.BL.GetLabelText(this.ToString(), "Messaggio_RiparazioneAttenzione", "Attenzione"),
                        Result.MessageResult, "Cancel");

                }
                if (Result.ResultCode == EnResultsType.OK)
                {
                    RenbeRex.GaltaZa.MasterDetail.App.displayAlert(
                        RenbeRex.GaltaZa.MasterDetail.App.BL.GetLabelText(this.ToString(), "Messaggio_RiparazioneTerminata", "Riparazione terminata"),
                        "",
                        "OK");
                }

                if (Result.ResultCode == EnResultsType.Error)
                {
                    RenbeRex.GaltaZa.MasterDetail.App.displayAlert(
                        RenbeRex.GaltaZa.MasterDetail.App.BL.GetLabelText(this.ToString(), "Messaggio_RiparazioneError", "error"),
                        "",
                        "OK");
                }

                return (RiparazioneDetail)Result.DataResult;
            }

            return null;
        }



        /// <summary>
        /// StoricoInterventi_Lista
        /// </summary>
        /// <param name="ditta"></param>
        /// <param name="typeSearch"></param>
        /// <param name="Search"></param>
        /// <param name="codImpianto"></param>
        /// <param name="index"></param>
        /// <param name="top"></param>
        /// <param name="DatelastUpdate"></param>
        /// <returns></returns>
        public List<Lista_Intervento_Item> StoricoInterventi_Lista(string ditta, string typeSearch, string Search, string codImpianto, int index, int top, DateTime? DatelastUpdate)
        {
            try
            {
                // Intervention history of the logged user, paged by index and top and limited to
                // changes since DatelastUpdate when given; null unless OK.
                Result = client.StoricoInterventi_Lista(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, typeSearch, Search, codImpianto, index, top, DatelastUpdate);
            }
            catch
            { }

            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.OK)
                    return (List<Lista_Intervento_Item>)Result.DataResult;
            }

            return null;
        }



        public void Set_Cambio_Impianto(string ditta, string idRisorsaCollegata, RenbeRex.ZenteniaMobile.Model.EnTipologiaInterventi Intervento, short? anno, int? numero, string CodiceImpianto,
            DateTime? dataVisita, string tipoVisita)
        {
            try
            {
                // Sends the kind of intervention with the keys that apply to it (year and number,
                // or visit date and type) and CodiceImpianto; the outcome is only in Result.
                Result = client.Set_Cambio_Impianto(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteSelezionato,
                   idRisorsaCollegata, Intervento, anno, numero, CodiceImpianto, dataVisita, tipoVisita);
            }
            catch
            { }
        }



        internal VisitaManutenzioneDetail VisitaManutenzione_Termina_Partecipazione(VisitaManutenzioneDetail visitaDetail)
        {
            try
            {
                // Ends this user's part in the maintenance visit; the detail is returned whenever
                // the reply holds one, whatever the code.
                Result = client.VisitaManutenzione_Termina_Partecipazione(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                                                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, visitaDetail.CompanyCode, visitaDetail.Impianto.Codice, visitaDetail.DataVisita, visitaDetail.TipoVisita);
            }
            catch
            {

            }


            if (Result != null)
            {
                if (Result.DataResult is RenbeRex.ZenteniaMobile.Model.VisitaManutenzioneDetail)
                {
                    return (VisitaManutenzioneDetail)Result.DataResult;
                }
            }
            return null;
        }
        /// <summary>
        /// viene legato da ogni impianto diverso
        /// </summary>
        /// <param name="codImpianto"></param>
        /// <param name="dataVisita"></param>
        /// <param name="tipoVisita"></param>
        /// <returns></returns>
        internal VisitaIspettivaDetail Get_VisitaIspettivaDetail(string idRisorsaCollegata, string codImpianto, DateTime? dataVisita, string tipoVisita)
        {
            try
            {
                // Company from the first ListCompany entry and the logged user's CodeUser. Any
                // reply is cast without a code check, and a null DataResult gives null.
                Result = client.Get_VisitaIspettivaDetail(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.ListCompany[0].Codice,
                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser,  codImpianto, dataVisita, tipoVisita);
            }
            catch
            {

            }


            if (Result != null)
            {

                    return (VisitaIspettivaDetail)Result.DataResult;
            }
            return null;
        }

        internal List<Lista_VisitaIspettive_Item> Get_VisitaIspettiva_Elenco(string idRisorsaCollegata, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate)
        {
            try
            {
                // Inspection visit list for the logged user, paged by index and top; the reply is
                // cast whatever its code.
                Result = client.Get_VisitaIspettiva_Elenco(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.ListCompany[0].Codice,
                    RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, typeSearch, search, index, top, dateLastUpdate);
            }
            catch
            {

            }


            if (Result != null)
            {

                return (List<Lista_VisitaIspettive_Item>)Result.DataResult;
            }
            return null;
        }

        internal DocumentoAllegato Set_VisitaIspettiva_Allegati_Aggiungi(string ditta, string codImpianto, DateTime datavisita, string codTipoVisita, string filename, string note, string documentId)
        {
            try
            {
                // Here filename goes before note, the reverse of
                // VisitaManutenzione_Allegati_Aggiungi. The reply is cast without a code check.
                Result = client.Set_VisitaIspettiva_Allegati_Aggiungi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, codImpianto, datavisita, codTipoVisita, filename, note, documentId);
            }
            catch
            {

            }

            if (Result != null)
            {
                return (DocumentoAllegato)Result.DataResult;
            }

            return null;
        }

        internal void Set_VisitaIspettiva_Allegati_Elimina(string ditta, string id, string codImpianto, DateTime datavisita, string codTipoVisita)
        {
            try
            {
                // Deletes an inspection attachment by id; the outcome is only in Result.
                Result = client.Set_VisitaIspettiva_Allegati_Elimina(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, id, codImpianto, datavisita, codTipoVisita);
            }
            catch
            {
            }
        }


        internal DocumentoAllegato Set_VisitaIspettiva_Allegati_Modifica(string ditta, string id, string codImpianto, DateTime datavisita, string codTipoVisita, string fileName, string note, Byte[] data)
        {
            try
            {

                // fileName again comes before note. The new bytes are sent and the reply is cast
                // whatever its code.
                Result = client.Set_VisitaIspettiva_Allegati_Modifica(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId,
                                                                        ditta, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, id, codImpianto, datavisita, codTipoVisita, fileName, note, data);
            }
            catch (Exception)
            {

            }

            if (Result != null)
            {
                return (DocumentoAllegato)Result.DataResult;
            }
            return null;
        }


        internal VisitaIspettivaDetail Set_VisitaIspettiva_Termina(string ditta, string CodiceImpianto, DateTime dataVisita, string tipoVisita)
        {
            try
            {
                // Closes the inspection visit. The service takes the logged user's CodeUser before
                // ditta here, while the other inspection state changes send ditta first.
                Result = client.Set_VisitaIspettiva_Termina(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser,
                    ditta, CodiceImpianto, dataVisita, tipoVisita);
            }
            catch (Exception)
            {

            }


            if (Result != null)
            {
                // All four inspection state changes return the cast DataResult for any reply and
                // null only without one; unlike the maintenance and repair ones they show no
                // alert.
                return (VisitaIspettivaDetail)Result.DataResult;
            }

            return null;

        }


        internal VisitaIspettivaDetail Set_VisitaIspettiva_Riprendi(string ditta, string CodiceImpianto, DateTime datavisita, string TipoVisita)
        {
            try
            {

                // Resumes the inspection visit for the logged user.
                Result = client.Set_VisitaIspettiva_Riprendi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, CodiceImpianto, datavisita, TipoVisita);
            }
            catch (Exception)
            {
            }
            if (Result != null)
            {
                return (VisitaIspettivaDetail)Result.DataResult;
            }
            return null;
        }

        internal VisitaIspettivaDetail Set_VisitaIspettiva_Sospendi(string ditta, string CodiceImpianto, DateTime datavisita, string TipoVisita, string NoteSospensione)
        {
            try
            {
                // Suspends the inspection visit with its note.
                Result = client.Set_VisitaIspettiva_Sospendi(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, CodiceImpianto, datavisita, TipoVisita, NoteSospensione);

            }
            catch (Exception)
            {
            }
            if (Result != null)
            {
                return (VisitaIspettivaDetail)Result.DataResult;

            }
            return null;
        }

        internal VisitaIspettivaDetail Set_VisitaIspettiva_Inizia(string ditta, string CodiceImpianto, DateTime dataVisita, string tipoVisita)
        {
            try
            {

                // Starts the inspection visit; as above, any reply's DataResult is returned.
                Result = client.Set_VisitaIspettiva_Inizia(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, ditta, RenbeRex.GaltaZa.MasterDetail.App.BL.UtenteLoggato.CodeUser, CodiceImpianto, dataVisita, tipoVisita);

            }
            catch (Exception)
            {
            }
            if (Result != null)
            {
                return (VisitaIspettivaDetail)Result.DataResult;
            }
            return null;
        }


    }

}
