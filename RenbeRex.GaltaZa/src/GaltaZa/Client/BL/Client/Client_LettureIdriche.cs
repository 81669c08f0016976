/*
 * Mirrors zones, condomini, contatori and calculation parameters from the LettureIdriche WCF
 * service into the local tables of App.BL.DataContext, and serves lists back from those tables.
 * When a connection is active, the List_* methods ask the matching *_wcf method for rows changed
 * since the table's LastDate watermark. They match those rows to stored ones by code so local IDs
 * are kept, save them, and then always query the local store, so the same result comes back
 * offline. ScaricaDati walks the given zones to pull every condominio and contatore, marking each
 * as IsLocal. SalvaLettura flags a zone, and InviaDatiAdQuanelix later sends every flagged zone's
 * readings. CalcoloCostoConsumo prices a meter's consumption over prorated tiered bands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.ZenteniaMobile.Model;


namespace GaltaZa.Client.BL.Client
{
    /// <summary>
    /// Every *_wcf method calls the service through one client and writes the response into the
    /// shared Result before reading it, so each call replaces the previous response.
    /// </summary>
    public class Client_LettureIdriche : ClientBase
    {
        /// <summary>
        /// Built once in the constructor from UrlBase and Credential. All service calls here use it
        /// except the send in InviaDatiAdQuanelix, which goes through
        /// App.BL.Client.client_LettureIdriche.
        /// </summary>
        private RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.LettureIdricheClient client;
        /// <summary>
        /// Raised by ScaricaDati with each zone, after that zone's condomini, contatori and
        /// calculation parameters have been saved locally and the zone is stored as IsLocal.
        /// </summary>
        public event Aggiornamenti DatiAggiornati;

        /// <summary>
        /// UrlBase is set first because both the endpoint address and the WCF client are built from
        /// it. The client takes whatever Credential holds at this moment.
        /// </summary>
        public Client_LettureIdriche(System.ServiceModel.BasicHttpBinding binding, String urlBase)
        {
            UrlBase = urlBase;
            address = new System.ServiceModel.EndpointAddress(UrlBase + "/LettureIdricheServices.svc");
            client = new RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.LettureIdricheClient(UrlBase, Credential);


        }
        /// <summary>
        /// Prepara la stessa lista che si preleva da WCF ma gestendo la connessione e la cache lato client
        /// </summary>
        /// <param name="typeSearch"></param>
        /// <param name="filter"></param>
        /// <param name="lastDate"></param>
        /// <returns></returns>

        public List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Zona> List_Zone(String typeSearch, String filter, DateTime? lastDate = null)

        {
            // Offline, the whole sync is skipped and the method goes straight to the local query.
            // The typeSearch argument is not used: the service is always asked with "10", no
            // search text and zero paging values.
            if(RenbeRex.GaltaZa.MasterDetail.App.VerificaConnessioneAttiva(false))
            {

                // The caller's lastDate is replaced by the newest date stored locally, so only
                // changes since then are requested. When it has no value, the else branch below
                // treats the download as the first one.
                lastDate = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Zone.LastDate();


                // Returns null when the call throws or the result code isn't OK, so both branches
                // below are skipped and the stored zones are left as they were.
                var l = List_Zone_wcf("10", "", 0, 0, lastDate);

                // With a watermark, each incoming zone is looked up by Codice and takes the stored
                // ID and IsLocal. SaveItem then updates that row, and a zone already downloaded by
                // ScaricaDati stays marked local instead of taking the server's value.
                if (l != null && lastDate.HasValue)
                {
                    foreach(var lettura in l)
                    {
                        var letturaEsistente = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Zone.GetZona(lettura.Codice);
                        if (letturaEsistente != null)
                        {
                            lettura.IsLocal = letturaEsistente.IsLocal;
                            lettura.ID = letturaEsistente.ID;
                        }
                        RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Zone.SaveItem(lettura);
                    }
                }
                else if (l != null)
                {
                    // The first download has no stored rows to match, so the whole list is saved
                    // at once. Nothing is saved if the WCF call failed.
                    RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Zone.SaveItems(l);
                }
            }

           var listaZone = new List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Zona>();


            // The result always comes from the local store, filtered by filter and sorted by
            // Descrizione, whether or not the sync above ran or succeeded.
            return RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Zone.Get_Elenco_Zone(filter)
                                .OrderBy(M => M.Descrizione).ToList();
        }


        /// <summary>
        /// Prende tutte le zone da WCF
        /// </summary>
        /// <param name="typeSearch"></param>
        /// <param name="search"></param>
        /// <param name="index"></param>
        /// <param name="top"></param>
        /// <param name="lastDate"></param>
        /// <returns></returns>
        public List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Zona> List_Zone_wcf(String typeSearch, String search, int index, int top, DateTime? lastDate)
        {
            // Exceptions from the service are swallowed. The method returns a copied list only
            // when Result holds an OK code, and null otherwise.
            try
            { Result = client.List_Zone(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, typeSearch, search, index, top, lastDate); }
            catch { }

            if (Result != null && Result.ResultCode == RenbeRex.ElevApp.Services.Model.EnResultsType.OK)
            {
                // ReflectionCopy maps the service-model list onto the local DataModel list.
                // DataResult is cast with as, so a DataResult of another type reaches Copy as
                // null.
                return RenbeRex.GaltaZa.BL.Control.ReflectionCopy.Copy<List<RenbeRex.ZenteniaMobile.Model.LettureIdriche_Zona>, List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Zona>>
                    (Result.DataResult as List<RenbeRex.ZenteniaMobile.Model.LettureIdriche_Zona>);
            }

            return null;
        }

        /// <summary>
        /// Same pattern as List_Zone_wcf, but for the single parameter object: the service response
        /// is copied into the DataModel type when OK, and null is returned otherwise.
        /// </summary>
        public RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_ParametriCalcolo Get_ParametriCalcolo_wcf(DateTime? lastDate)
        {

              try
            { Result = client.Get_ParametriCalcolo(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, lastDate); }
            catch {
            }

            if (Result != null && Result.ResultCode == RenbeRex.ElevApp.Services.Model.EnResultsType.OK)
            {
                return RenbeRex.GaltaZa.BL.Control.ReflectionCopy.Copy<RenbeRex.ZenteniaMobile.Model.LettureIdriche_ParametriCalcolo, RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_ParametriCalcolo>
                    (Result.DataResult as RenbeRex.ZenteniaMobile.Model.LettureIdriche_ParametriCalcolo);
            }

            return null;
        }

        /// <summary>
        /// When offline is true, the stored parameter set is read. Otherwise the service is asked
        /// and the result is returned without being stored here; ScaricaDati saves it after calling
        /// this.
        /// </summary>
        public RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_ParametriCalcolo Get_ParametriCalcolo(bool offline, DateTime? lastDate)
        {
            if (offline)
            {
                // OFFLINE
                return RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_ParametriCalcolo.GetParametri();
            }
            else
            {

                var paramCalcolo = Get_ParametriCalcolo_wcf(lastDate);

                
                return paramCalcolo;
            }
        }

        /// <summary>
        /// Same sync-then-query pattern as List_Zone, but the sync runs only when typeSearch is
        /// "10", and the watermark is taken per zone through LastDate(codiceZona).
        /// </summary>
        public List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Condominio> List_Condomini(String typeSearch, String codiceZona, String filter, DateTime? lastDate = null)
        {
            if (RenbeRex.GaltaZa.MasterDetail.App.VerificaConnessioneAttiva(false) && typeSearch == "10")
            {
                lastDate = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Condomini.LastDate(codiceZona);

                // Condomini are requested for this zone only; ConvertiParametri is also sent,
                // inside List_Condomini_wcf.
                var condomini = List_Condomini_wcf("10", codiceZona, "", 0, 0, lastDate);
                
                if (lastDate.HasValue)
                {
                    // Matching is by Codice alone. Only the stored ID is carried over, so SaveItem
                    // overwrites that row, and IsLocal comes from the server copy.
                    foreach(var condominio in condomini)
                    {
                        var condominioSalvato = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Condomini.GetCondominio(condominio.Codice);
                        if(condominioSalvato != null)
                        {
                            condominio.ID = condominioSalvato.ID;
                        }
                        RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Condomini.SaveItem(condominio);
                    }
                }
                else
                {
                    RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Condomini.SaveItems(condomini);
                }
            }

           
            var listaCondomini = new List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Condominio>();


            // Filtered by filter and codiceZona, then sorted by Codice. The second OrderBy on the
            // already sorted list leaves the order unchanged.
            return RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Condomini.Get_Elenco_Condomini(filter, codiceZona).ToList().OrderBy(M => M.Codice).ToList()
                                  .OrderBy(M => M.Codice).ToList();
        }

        /// <summary>
        /// Reads straight from the local store with no sync.
        /// </summary>
        public List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Condominio> Get_Elenco_CondominiNonCompletati(String zone)
        {
            return RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Condomini.Get_Elenco_CondominiNonCompletati(zone);
        }
        /// <summary>
        ///Invia al WCF le letture dei contatori delle zone dove 'DaInviareAdQuaneLix' é TRUE, per zona.
        ///Restituisce i dati aggiornati dal WCF
        /// </summary>

        public List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Contatore> InviaDatiAdQuanelix()
        {
            // Collects one response per zone sent, including null ones, so the merge below can
            // pick out the OK responses.
            List<Results> results = new List<Results>();

            try
            {
                //FIND all zones "TO SEND to Quanelix"
                var listaZone = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Zone.Get_Elenco_Zone_Da_Inviare_QuaneLix();

                // Only zones whose DaInviareAdQuaneLix flag was set, for example by SalvaLettura,
                // are sent. Each zone is a separate request.
                foreach (var zona in listaZone)
                {
                    //prelevo tutti i contatori salvati dello stesso codice zona
                    List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Contatore> listaLetture = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Contatori.GetLetture(zona.Codice);

                    //copio manualmente gli elementi prima di inviarli al wcf
                    List<RenbeRex.ZenteniaMobile.Model.LettureIdriche_Contatore> letture = new List<RenbeRex.ZenteniaMobile.Model.LettureIdriche_Contatore>();

                    // Each stored reading is copied into the service model for sending, and is
                    // also saved again locally unchanged before the send.
                    foreach (RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Contatore lettura in listaLetture)
                    {
                        letture.Add(RenbeRex.GaltaZa.BL.Control.ReflectionCopy.Copy<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Contatore, RenbeRex.ZenteniaMobile.Model.LettureIdriche_Contatore>(lettura));
                        RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Contatori.SaveItem(lettura);

                    }

                    // The zone's readings go in a single call. An exception here ends the whole
                    // loop, so zones after the failing one keep DaInviareAdQuaneLix true for the
                    // next send.
                    Result = RenbeRex.GaltaZa.MasterDetail.App.BL.Client.client_LettureIdriche.client.SalvaLetture(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, letture); //allora invio

                    // Added before the OK check, so every response is kept; non-OK and null ones
                    // are skipped when the lists are merged below.
                    results.Add(Result);

                    // The pending flag is cleared only when the server answers OK.
                    if (Result != null && Result.ResultCode == RenbeRex.ElevApp.Services.Model.EnResultsType.OK)
                    {
                        zona.DaInviareAdQuaneLix = false;
                        RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Zone.SaveItem(zona);
                    }
                }
            }
            catch { }


            // results is created at the top, so this branch always runs and the method returns a
            // list, which is empty when no zone got an OK answer.
            if (results != null)
            {
                var tot = new List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Contatore>();

                foreach (var result in results)
                {

                    if (result != null && result.ResultCode == RenbeRex.ElevApp.Services.Model.EnResultsType.OK)
                    {
                        // Each OK response's DataResult is copied back into DataModel contatori
                        // and appended. For example, two zones answering with 3 and 5 meters give
                        // 8 in tot. The returned meters are not saved here.
                        var tempDataResult = RenbeRex.GaltaZa.BL.Control.ReflectionCopy.Copy<List<RenbeRex.ZenteniaMobile.Model.LettureIdriche_Contatore>, List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Contatore>>(result.DataResult as List<RenbeRex.ZenteniaMobile.Model.LettureIdriche_Contatore>);
                        tot.AddRange(tempDataResult);
                    }
                }

                return tot;
            }

            return null;
        }

        internal void SalvaLettura(RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Contatore contatore)
        {
            // The reading is saved first, then its zone is flagged so InviaDatiAdQuanelix picks the
            // zone up. GetZona must find the zone, or the access below throws.
            RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Contatori.SaveItem(contatore);

            RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Zona lettureIdriche_Zona = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Zone.GetZona(contatore.CodiceZona);

            // The check only avoids re-setting a flag that is already true; the zone is saved
            // either way.
            if (!lettureIdriche_Zona.DaInviareAdQuaneLix)
            {
                lettureIdriche_Zona.DaInviareAdQuaneLix = true;
            }

            RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Zone.SaveItem(lettureIdriche_Zona);
        }

        /// <summary>
        /// Crea una lista contenente tre elementi aventi per rispettivo anno [anno-1, anno, anno+1]
        /// </summary>
        /// <returns></returns>
        internal List<PageSearch_ListItem> Lista_RangeAnni()
        {
            // DateTime.Now is read for each item, and Text always equals Value. For year Y, the
            // list is Y-1, Y, Y+1 in that order.
            return new List<PageSearch_ListItem>
            {
                new PageSearch_ListItem
                {
                    Text = (DateTime.Now.Year-1).ToString(),
                    Value = (DateTime.Now.Year-1).ToString()
                },
                new PageSearch_ListItem
                {
                    Text = (DateTime.Now.Year).ToString(),
                    Value = (DateTime.Now.Year).ToString()
                },
                new PageSearch_ListItem
                {
                    Text = (DateTime.Now.Year+1).ToString(),
                    Value = (DateTime.Now.Year+1).ToString()
                }
            };
        }

        /// <summary>
        /// Trasforma l'Enum LettureIdriche_EnTipoElaborazione dato, nel relativo CollectionProvider
        /// </summary>
        /// <param name="tpElab"></param>
        /// <returns></returns>
        internal List<PageSearch_ListItem> Lista_PeriodiLettura(LettureIdriche_EnTipoElaborazione tpElab)
        {
            // Value is the 1-based index of the period within the year, and Text comes from
            // Get_LabelText with the Italian label as the default.
            var lista = new List<PageSearch_ListItem>();

            switch (tpElab)
            {
                case LettureIdriche_EnTipoElaborazione.Mensile:
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_Mensile1", "Gennaio"), Value = "1" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_Mensile2", "Febbraio"), Value = "2" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_Mensile3", "Marzo"), Value = "3" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_Mensile4", "Aprile"), Value = "4" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_Mensile5", "Maggio"), Value = "5" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_Mensile6", "Giugno"), Value = "6" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_Mensile7", "Luglio"), Value = "7" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_Mensile8", "Agosto"), Value = "8" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_Mensile9", "Settembre"), Value = "9" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_Mensile10", "Ottobre"), Value = "10" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_Mensile11", "Novembre"), Value = "11" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_Mensile12", "Dicembre"), Value = "12" });
                    break;
                case LettureIdriche_EnTipoElaborazione.Trimestrale:
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_Trimestrale1", "Gen-Feb-Mar"), Value = "1" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_Trimestrale2", "Apr-Mag-Giu"), Value = "2" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_Trimestrale3", "Lug-Ago-Set"), Value = "3" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_Trimestrale4", "Ott-Nov-Dic"), Value = "4" });
                    break;
                case LettureIdriche_EnTipoElaborazione.BimestralePari:
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_BimestralePari1", "Gen-Feb"), Value = "1" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_BimestralePari2", "Mar-Apr"), Value = "2" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_BimestralePari3", "Mag-Giu"), Value = "3" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_BimestralePari4", "Lug-Ago"), Value = "4" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_BimestralePari5", "Set-Ott"), Value = "5" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_BimestralePari6", "Nov-Dic"), Value = "6" });
                    break;
                case LettureIdriche_EnTipoElaborazione.BimestraleDispari:
                    // In BimestraleDispari, period 1 spans Dic-Gen, so each later period starts
                    // one month after the BimestralePari period with the same number.
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_BimestraleDispari1", "Dic-Gen"), Value = "1" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_BimestraleDispari2", "Feb-Mar"), Value = "2" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_BimestraleDispari3", "Apr-Mag"), Value = "3" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_BimestraleDispari4", "Giu-Lug"), Value = "4" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_BimestraleDispari5", "Ago-Set"), Value = "5" });
                    lista.Add(new PageSearch_ListItem { Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Periodo_BimestraleDispari6", "Ott-Nov"), Value = "6" });
                    break;
                // Regolazione, Definitiva and any other value have no periods, so an empty list is
                // returned.
                case LettureIdriche_EnTipoElaborazione.Regolazione:
                    break;
                case LettureIdriche_EnTipoElaborazione.Definitiva:
                    break;
                default:
                    break;
            }
            return lista;
        }

        /// <summary>
        /// The list from ConvertiParametri is sent with the request. Because it is built inside the
        /// try, a malformed period parameter is swallowed here too, and the method returns null
        /// unless Result holds an OK code.
        /// </summary>
        public List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Condominio> List_Condomini_wcf(String typeSearch, String codiceZona, String search, int index, int top, DateTime? lastDate)
        {
           try
            {
                var listaParametri = ConvertiParametri();
                Result = client.List_Condomini(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, typeSearch, codiceZona, listaParametri, search, index, top, lastDate);
            }
            catch { }

            if (Result != null && Result.ResultCode == RenbeRex.ElevApp.Services.Model.EnResultsType.OK)
            {
               
                return RenbeRex.GaltaZa.BL.Control.ReflectionCopy.Copy<List<RenbeRex.ZenteniaMobile.Model.LettureIdriche_Condominio>, List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Condominio>>
                    (Result.DataResult as List<RenbeRex.ZenteniaMobile.Model.LettureIdriche_Condominio>);
            }

            return null;
        }

        public List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Contatore> List_Contatori(String typeSearch, int codiceCondominio, String filter, DateTime? lastDate, bool? EscludiContatoriLetti, bool? EscludiContatoriNonLetti)
        {
            // The watermark is per building, so each building downloads its own delta.
            if(RenbeRex.GaltaZa.MasterDetail.App.VerificaConnessioneAttiva(false) && typeSearch == "10")
            {
                // The caller's lastDate is replaced by the newest date stored for this condominio.
                // When it has no value, the whole list is saved as a first download.
                lastDate = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Contatori.LastDate(codiceCondominio);

                var contatori = List_Contatori_wcf("10", codiceCondominio, "", 0, 0, lastDate);

                if (lastDate.HasValue)
                {
                    foreach (var contatore in contatori)
                    {
                        // Matching uses both Codice and CodiceCondominio. Only the ID is carried
                        // over, so SaveItem updates the stored row.
                        var contatoreSalvato = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Contatori.GetContatoreCondominio(contatore.Codice, contatore.CodiceCondominio);
                        if(contatoreSalvato != null)
                        {
                            contatore.ID = contatoreSalvato.ID;
                        }
                        RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Contatori.SaveItem(contatore);
                    }
                }
                else
                {
                    RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Contatori.SaveItems(contatori);
                }
            }
            
            var listaContatori = new List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Contatore>();

            // The two flags are passed through unchanged to the local query, which applies them
            // together with filter.
            listaContatori = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Contatori.Get_Elenco_Contatori(codiceCondominio, filter, EscludiContatoriLetti, EscludiContatoriNonLetti).ToList();


            // OrderBy is deferred, so the foreach and the final ToList each sort again on the
            // current Codice. With codes "10", "2", "3", the loop pads them to "02" and "03", and
            // the returned list is "02", "03", "10".
            var order = listaContatori.OrderBy(m => m.Codice);

            foreach (var cont in order)
            {
                // Only one-character codes are padded, for example "7" becomes "07" while "123"
                // stays as it is. The change is made on the in-memory objects and is not saved
                // here.
                if(cont.Codice.Length == 1)
                {
                    cont.Codice = "0" + cont.Codice.ToString();
                }
            }

            return order.ToList();
        }

        /// <summary>
        /// Unlike the other *_wcf methods, this one clears Result and rethrows on failure. The
        /// exception therefore reaches List_Contatori's caller, and in ScaricaDati it ends up in
        /// that method's catch.
        /// </summary>
        public List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Contatore> List_Contatori_wcf(String typeSearch, int codiceCondominio, String search, int index, int top, DateTime? lastDate)
        {
            try
            {
                var listaParametri = ConvertiParametri();

                Result = client.List_Contatori(RenbeRex.GaltaZa.MasterDetail.App.BL.DeviceId, typeSearch, codiceCondominio, listaParametri, search, index, top, lastDate);
            }
            catch
            {
                Result = null;
                throw;
            }

            if (Result != null && Result.ResultCode == RenbeRex.ElevApp.Services.Model.EnResultsType.OK)
            {
                return RenbeRex.GaltaZa.BL.Control.ReflectionCopy.Copy<List<RenbeRex.ZenteniaMobile.Model.LettureIdriche_Contatore>, List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Contatore>>
                    (Result.DataResult as List<RenbeRex.ZenteniaMobile.Model.LettureIdriche_Contatore>);
            }

            return null;
        }

        /// <summary>
        /// Fixed reason codes "0", "I", "F", "C", "S" and "U", in that order. The "0" entry's
        /// default label is empty, so it shows blank unless a label is configured.
        /// </summary>
        public List<PageSearch_ListItem> Lista_CausaliNonLettura()
        {
            return new List<PageSearch_ListItem>
            {
                new PageSearch_ListItem
                {
                    Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Lista_CausaliNonLettura_0", ""),
                    Value = "0"
                },
                new PageSearch_ListItem
                {
                    Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Lista_CausaliNonLettura_I","Illeggibile"),
                    Value = "I"
                },
                new PageSearch_ListItem
                {
                    Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Lista_CausaliNonLettura_F","Fermo"),
                    Value = "F"
                },
                new PageSearch_ListItem
                {
                    Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Lista_CausaliNonLettura_C","Chiuso"),
                    Value = "C"
                },
                new PageSearch_ListItem
                {
                    Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Lista_CausaliNonLettura_S","Stimato"),
                    Value = "S"
                },
                new PageSearch_ListItem
                {
                    Text = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "Lista_CausaliNonLettura_U","Utente"),
                    Value = "U"
                }
            };
        }

        /// <summary>
        /// Builds the period list sent with List_Condomini_wcf and List_Contatori_wcf from four
        /// device parameters, read under the keys USER_NAME, USER_MAIL, USER_SOCIETA and
        /// USER_USERNAME. Each is expected as "anno|periodo", for example "&lt;year&gt;|3" gives
        /// that Anno and Periodo 3.
        /// </summary>
        public List<LettureIdriche_PeriodoElaborazione> ConvertiParametri()
        {
            var listaParametri = new List<LettureIdriche_PeriodoElaborazione>();

            //recupero le stringe dei parametri (mensile-bim pari-bim dispari-trimestrale)
           var periodoMensile = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_DeviceParameter(RenbeRex.ElevApp.Model.EnDeviceParameter.USER_NAME, RenbeRex.ElevApp.Model.EnDeviceParameterFuncion.Salva_IMEI_e_nome);
           var periodoBimestralePari = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_DeviceParameter(RenbeRex.ElevApp.Model.EnDeviceParameter.USER_MAIL, RenbeRex.ElevApp.Model.EnDeviceParameterFuncion.Salva_IMEI_e_nome);
           var periodoBimestraleDispari = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_DeviceParameter(RenbeRex.ElevApp.Model.EnDeviceParameter.USER_SOCIETA, RenbeRex.ElevApp.Model.EnDeviceParameterFuncion.Salva_IMEI_e_nome);
           var periodoTrimestrale = RenbeRex.GaltaZa.MasterDetail.App.BL.Get_DeviceParameter(RenbeRex.ElevApp.Model.EnDeviceParameter.USER_USERNAME, RenbeRex.ElevApp.Model.EnDeviceParameterFuncion.Salva_IMEI_e_nome);

            // Empty or null parameters are skipped, so the list holds between zero and four
            // entries, always in the order Mensile, BimestralePari, BimestraleDispari,
            // Trimestrale. A value with no '|' or with non-numeric parts throws from the indexing
            // or from Convert.ToInt32.
            if (!string.IsNullOrEmpty(periodoMensile))
            {
                var mensileArray = periodoMensile.Split('|');
                var anno = Convert.ToInt32(mensileArray[0]);
                var periodo = Convert.ToInt32(mensileArray[1]);
                listaParametri.Add(new LettureIdriche_PeriodoElaborazione
                {
                    Anno = anno,
                    Periodo = periodo,
                    TipoElaborazione = LettureIdriche_EnTipoElaborazione.Mensile
                });
            }

            if (!string.IsNullOrEmpty(periodoBimestralePari))
            {
                var bimestralePariArray = periodoBimestralePari.Split('|');
                var anno = Convert.ToInt32(bimestralePariArray[0]);
                var periodo = Convert.ToInt32(bimestralePariArray[1]);
                listaParametri.Add(new LettureIdriche_PeriodoElaborazione
                {
                    Anno = anno,
                    Periodo = periodo,
                    TipoElaborazione = LettureIdriche_EnTipoElaborazione.BimestralePari
                });
            }

            if (!string.IsNullOrEmpty(periodoBimestraleDispari))
            {
                var bimestraleDispariArray = periodoBimestraleDispari.Split('|');
                var anno = Convert.ToInt32(bimestraleDispariArray[0]);
                var periodo = Convert.ToInt32(bimestraleDispariArray[1]);
                listaParametri.Add(new LettureIdriche_PeriodoElaborazione
                {
                    Anno = anno,
                    Periodo = periodo,
                    TipoElaborazione = LettureIdriche_EnTipoElaborazione.BimestraleDispari
                });
            }

            if (!string.IsNullOrEmpty(periodoTrimestrale))
            {
                var trimestraleArray = periodoTrimestrale.Split('|');
                var anno = Convert.ToInt32(trimestraleArray[0]);
                var periodo = Convert.ToInt32(trimestraleArray[1]);
                listaParametri.Add(new LettureIdriche_PeriodoElaborazione
                {
                    Anno = anno,
                    Periodo = periodo,
                    TipoElaborazione = LettureIdriche_EnTipoElaborazione.Trimestrale
                });
            }
            
            return listaParametri;
        }

        /// <summary>
        /// Empties all four local tables this class fills. Zones, condomini and contatori,
        /// including any readings not yet sent, are removed.
        /// </summary>
        public void PulisciDati()
        {
            RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Zone.DeleteAll();
            RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Condomini.DeleteAll();
            RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Contatori.DeleteAll();
            RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_ParametriCalcolo.DeleteAll();
        }

        /// <summary>
        /// The result depends on the stored parameter set, the meter's two reading dates and its
        /// ConsumoAttuale, and the Merli flag of its condominio. Parameters, dates, ConsumoAttuale,
        /// the condominio and Merli must all be present, or the accesses below throw.
        /// </summary>
        public double CalcoloCostoConsumo(RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Contatore contatore)
        {
            var parametri = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_ParametriCalcolo.GetParametri();

            //differenza in giorni fra le 2 letture (attuale - precedente)
            var giorni = (int)(contatore.DataLetturaAttuale - contatore.DataLetturaPrecedente).Value.Days;

            double costoConsumo = 0;

            //fino a metri cubi calcolati rispetto ai giorni di differenza
            double fascia1 = (parametri.FinoAMetriCubiFascia1 / 365) * giorni;
            // Each band holds its prorated annual threshold minus the earlier bands. With
            // thresholds 365, 730, 1095 and 1460 and giorni 30, every band is 30: 30, 60-30, 90-60
            // and 120-90.
            double fascia2 = (parametri.FinoAMetriCubiFascia2 / 365) * giorni - (fascia1);   //da fascia1 a fascia2
            double fascia3 = (parametri.FinoAMetriCubiFascia3 / 365) * giorni - (fascia1 + fascia2);  //da fascia2 a fascia3
            double fascia4 = (parametri.FinoAMetriCubiFascia4 / 365) * giorni - (fascia1 + fascia2 + fascia3);  //da fascia3 a fascia4

            //calcolo le quote fissi rispetto ai giorni di differenza
            double quotaFissaAcqua = (parametri.QuotaFissaAcqua / 365) * giorni;  //quota fissa acqua
            // Both fixed quotas are prorated by the same day count as the bands, so a 30-day
            // interval adds 30/365 of each annual quota.
            double quotaFissaFogna = (parametri.QuotaFissaFogna / 365) * giorni;  //quota fissa fogna

            double consumo = contatore.ConsumoAttuale.Value;

            double fascia1Valore;
            // Band 1 takes the smaller of consumo and its size. With the example above and consumo
            // 100, that gives 30.
            if (consumo >= fascia1)
                fascia1Valore = fascia1;
            else
                fascia1Valore = consumo;



            // Each later band takes what remains after the earlier bands, capped at its own size
            // and never below zero. With consumo 100, band 2 takes 30 of the remaining 70, band 3
            // takes 30 of 40, and band 4 takes the remaining 10.
            var rimanenzaFascia2 = consumo - fascia1;
            double fascia2Valore;
            if (rimanenzaFascia2 >= fascia2)
                fascia2Valore = fascia2;
            else
                fascia2Valore = rimanenzaFascia2 > 0 ? rimanenzaFascia2 : 0;


            var rimanenzaFascia3 = consumo - fascia1 - fascia2;
            double fascia3Valore;
            if (rimanenzaFascia3 >= fascia3)
                fascia3Valore = fascia3;
            else
                fascia3Valore = rimanenzaFascia3 > 0 ? rimanenzaFascia3 : 0;


            var rimanenzaFascia4 = consumo - fascia1 - fascia2 - fascia3;
            double fascia4Valore;
            if (rimanenzaFascia4 >= fascia4)
                fascia4Valore = fascia4;
            else
                fascia4Valore = rimanenzaFascia4 > 0 ? rimanenzaFascia4 : 0;


            // Band 5 has no cap: it takes everything above the fourth cumulative threshold. With
            // consumo 100 against 120, it is 0.
            var fascia5Valore = (consumo - fascia1 - fascia2 - fascia3 - fascia4) > 0 ? (consumo - fascia1 - fascia2 - fascia3 - fascia4) : 0;

            // Each band's quantity is multiplied by its own cost per cubic metre. In the example,
            // this is 30*C1 + 30*C2 + 30*C3 + 10*C4, plus the two prorated quotas.
            costoConsumo = (fascia1Valore * parametri.CostoMetriCubiFascia1) +
                (fascia2Valore * parametri.CostoMetriCubiFascia2) +
                (fascia3Valore * parametri.CostoMetriCubiFascia3) +
                (fascia4Valore * parametri.CostoMetriCubiFascia4) +
                (fascia5Valore * parametri.CostoMetriCubiFascia5) +
                quotaFissaAcqua +
                quotaFissaFogna;

            //AGGIUNTA DI MERLI NEL CALCOLO DEL COSTO 
            var condominio = RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Condomini.GetItem_code(contatore.CodiceCondominio);

            // When the condominio has Merli set, an extra charge is added on the full
            // ConsumoAttuale, not per band. For example, PercentualeMerli 100 charges the whole
            // consumption once more at CostoMetroCuboMerli.
            if (condominio.Merli.Value)
            {
                var costoMerli = (contatore.ConsumoAttuale.Value * (parametri.PercentualeMerli / 100) * parametri.CostoMetroCuboMerli);
                costoConsumo += costoMerli;
            }

            return costoConsumo;
        }

        //ScaricaDati
        public void ScaricaDati(List<RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Zona> listaZone)
        {//listaZone contiene tutte le zone da scaricare e da salvare successivamente - listaZone = saved


            //scarico tutti i condomini e contatori di ogni singola zona
            foreach (var zona in listaZone.Where(M => !M.IsLocal))
            {
                //GetCondomini
                string typeSearch = "10";
                string codiceZona = zona.Codice;
                string filter = "";
                DateTime? lastDate = null;

                // List_Condomini first syncs and stores this zone's condomini. Only those not yet
                // local and belonging to this zone are downloaded, so a rerun skips condomini
                // finished earlier.
                var condominiFiltrati = List_Condomini(typeSearch, codiceZona, filter, lastDate).Where(M => !M.IsLocal && M.Zona == zona.Codice).ToList();


                foreach (var condominio in condominiFiltrati)
                {
                    try
                    {
                        // List_Contatori syncs and stores this condominio's meters, then returns
                        // them from the store with no read or unread filter. One-character codes
                        // come back padded, for example "7" as "07", and are saved that way below.
                        var Contatori = List_Contatori("10", condominio.Codice, "", null, null, null);

                        foreach (var contatore in Contatori)
                        {
                            // CodiceZona is what SalvaLettura and InviaDatiAdQuanelix use to find a
                            // meter's zone. The enum values are also kept as ints for storage.
                            contatore.CodiceZona = zona.Codice;

                            contatore.value_TipoContatore = (int)contatore.TipoContatore;
                            contatore.value_TipoElaborazione = (int)contatore.TipoElaborazione;

                            //se ha una lettura attuale, setto la scheda come 'modificata' a 'false' 
                            if (contatore.LetturaAttuale != null)
                            {
                                contatore.IsSaved = true;
                            }

                            //salvataggio tutti i contatori scaricati
                            RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Contatori.SaveItem(contatore);
                        }

                        //salvataggio del condominio

                        condominio.IsLocal = true;
                        // The condominio is marked local only after all its meters are saved, so
                        // if a meter fails it stays non-local and is downloaded again on the next
                        // run.
                        RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Condomini.SaveItem(condominio);

                    }
                    catch
                    {
                        // Any failure is rethrown as a new Exception carrying the localized
                        // message, with [CODICECONDOMINIO] replaced by the code. The original
                        // exception is not attached, the current zone stays non-local, and the
                        // remaining zones are not processed.
                        throw new Exception(RenbeRex.GaltaZa.MasterDetail.App.BL.Get_LabelText(this, "ClientLettureIdriche_ErroreScaricamentoDati", "Errore durante lo scaricamento dei dati del condominio con codice [CODICECONDOMINIO]").Replace("[CODICECONDOMINIO]", condominio.Codice.ToString()));
                    }
                }

                // The zone is marked local only after all its condomini succeeded, so the !IsLocal
                // filter above skips it on a later run.
                zona.IsLocal = true;
                RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Zone.SaveItem(zona); //salvataggio della zona

                // The calculation parameters are fetched from the service and saved again for
                // every zone processed. CalcoloCostoConsumo reads them later through GetParametri.
                var paramCalcolo = Get_ParametriCalcolo(false, null);
                RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_ParametriCalcolo.SaveItem(paramCalcolo); //salvataggio parametri calcolo


                zona.IsLocal = true;
                RenbeRex.GaltaZa.MasterDetail.App.BL.DataContext.LettureIdriche_Zone.SaveItem(zona);

                
                // Raised last, so subscribers receive a zone that is already stored as local
                // together with its data. The null check covers the case with no subscribers.
                if(DatiAggiornati != null)
                    DatiAggiornati(zona);
            }
        }
    }
}
