// The maintenance visits (J12, J13) over Store.MaintenanceVisits: the user's visit list and round (each
// row with its distance from the point the round is ordered from), the visit types, the detail, a new
// visit, the start of a scheduled one and its state changes, works, attachments, suggestion, signature
// and change of elevator; the elevators' conformity certificates and last inspection. The state changes
// answer as their callers read them: Sospendi, Riprendi and Termina take OK and show a Warning's message;
// Inizia and TerminaPartecipazione take any detail and show the first line of its validation.
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.Global.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class InterventiService
    {
        /// <summary>True while the company is still preparing the device's user's visit list (which is empty till then).</summary>
        public Results VisiteManutenzioneInLoading(string deviceId)
        {
            lock (S)
            {
                var u = S.UserOfDevice(deviceId);
                return u == null ? NotLoggedIn() : R(EnResultsType.Success, S.VisitsInPreparation.Contains(u.Code));
            }
        }

        /// <summary>The visits of idRisorsaCollegata: scheduled and under way, and those done today; changed after dateLastUpdate; top rows from index (all when top is 0).</summary>
        public Results Cache_Get_VisiteManutenzione_Elenco(string deviceId, string idRisorsaCollegata, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var rows = VisitsOf(idRisorsaCollegata, search, dateLastUpdate)
                    .Where(v => v.State != EnStatoVisitaManutenzione.Eseguita || v.Date >= DateTime.Today).OrderBy(v => v.Date).ThenBy(v => v.ElevatorCode);
                return R(EnResultsType.Success, Page(rows, index, top).Select(v => Item(v, null)).ToList());
            }
        }

        /// <summary>The supervisor's view of a technician's visits: the same list.</summary>
        public Results Get_VisiteManutenzione_Elenco(string deviceId, string idRisorsaCollegata, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate) =>
            Cache_Get_VisiteManutenzione_Elenco(deviceId, idRisorsaCollegata, typeSearch, search, index, top, dateLastUpdate);

        /// <summary>
        /// The round of idRisorsaCollegata: its scheduled visits in a round, each with its distance from the
        /// elevator codiceImpianto, or else from the last known position (the elevator of the user's latest
        /// visit under way or done); typeSearch "2" measures from the position the user's phone sent last
        /// (Set_GPSPosition), when there is one. OrderField orders them by planned day, then elevator; "2"
        /// and "3" (from the phone, from the elevator: the nearby elevators) send the nearest first.
        /// </summary>
        public Results Cache_Get_VisiteManutenzione_Giro_Elenco(string deviceId, string idRisorsaCollegata, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate, string codiceImpianto)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var phone = typeSearch == "2" ? S.PositionOf(idRisorsaCollegata) : null;
                var from = phone != null ? new Elevator { Latitude = phone.Latitude, Longitude = phone.Longitude } : FromPoint(idRisorsaCollegata, codiceImpianto);
                var round = RoundOf(idRisorsaCollegata, search, dateLastUpdate);
                if (from != null && (typeSearch == "2" || typeSearch == "3")) round = round.OrderBy(v => Km(from, S.ElevatorOf(v.ElevatorCode, v.CompanyCode)));
                var rows = Page(round, index, top).Select(v => Item(v, from)).ToList();
                return R(rows.Count == 0 ? EnResultsType.NoData : EnResultsType.OK, rows);
            }
        }

        /// <summary>The round of userId as the company's cache rows (the supervisor's view), distances from the last known position.</summary>
        public Results Cache_Get_ElencoVisiteGiroAutomatico(string deviceId, string userId, DateTime? dataLastUpdate)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var from = FromPoint(userId, null);
                return R(EnResultsType.Success, RoundOf(userId, null, dataLastUpdate).Select(v => new Cache_Intervento_VisitaManutenzione
                {
                    id = v.Id, idRiga = v.IdRiga, codImpianto = v.ElevatorCode, tipo = v.Type, data = Store.DateInt(v.Date), codiceditta = v.CompanyCode, deviceId = deviceId,
                    codicecliente = int.TryParse(S.ElevatorOf(v.ElevatorCode, v.CompanyCode)?.CustomerCode, out var c) ? c : (int?)null,
                    dateModify = v.LastUpdate, dateCreated = v.LastUpdate, userId = v.Technician, StatoVisita = v.State, Intervento = Item(v, from)
                }).ToList());
            }
        }

        public Results Get_List_TipoVisitaManutenzione(string deviceId, string idRisorsaCollegata, string ditta)
        {
            lock (S) return S.UserOfDevice(deviceId) == null ? NotLoggedIn() : R(EnResultsType.OK, S.MaintenanceVisitTypes.ToList());
        }

        /// <summary>The visit of the elevator on dataVisita's day of type tipo, or the scheduled one idRiga.</summary>
        public Results Get_VisitaManutenzioneDetail(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime? dataVisita, string tipo, string idRiga)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var v = S.VisitOf(ditta, codImpianto, dataVisita, tipo, idRiga);
                if (v == null) return R(EnResultsType.NoData, null, "Visita non trovata: " + codImpianto);
                S.VisitOpened[deviceId] = v.Id;
                return R(EnResultsType.OK, Detail(v));
            }
        }

        /// <summary>Creates a visit of that type on the elevator, under way from now; refused (Warning) for an unknown or ceased elevator, an unknown type, or one already there today.</summary>
        public Results VisitaManutenzione_NuovaVisita_Salva(string deviceId, string idRisorsaCollegata, string ditta, string codiceImpianto, string idTipoVisita, string tipoVisita)
        {
            lock (S)
            {
                var u = S.UserOfDevice(deviceId);
                if (u == null) return NotLoggedIn();
                var e = S.ElevatorOf(codiceImpianto, ditta);
                var type = S.VisitTypeOf(idTipoVisita);
                string refused = e == null ? "Impianto sconosciuto: " + codiceImpianto : e.Ceased ? "L'impianto " + e.Code + " è cessato"
                    : type == null ? "Tipo visita sconosciuto: " + idTipoVisita
                    : S.VisitOf(e.CompanyCode, e.Code, DateTime.Today, type.Code) != null ? "Esiste già una visita " + type.Desc + " di oggi per l'impianto " + e.Code : null;
                if (refused != null) return R(EnResultsType.Warning, null, refused);
                var v = new MaintenanceVisit
                {
                    Id = S.MaintenanceVisits.Select(x => x.Id).DefaultIfEmpty().Max() + 1, CompanyCode = e.CompanyCode, ElevatorCode = e.Code, Technician = idRisorsaCollegata ?? u.Code,
                    Type = type.Code, Date = DateTime.Now, State = EnStatoVisitaManutenzione.EsecuzioneSospesa, ResourceState = EnStatoVisitaManutenzioneRisorsa.InEsecuzione, LastUpdate = DateTime.Now
                };
                S.MaintenanceVisits.Add(v);
                return R(EnResultsType.OK, Detail(v));
            }
        }

        /// <summary>Starts the scheduled visit IdRigaProgrammata (or IdCache) with the type chosen: it leaves the round and is under way from now.</summary>
        public Results VisitaManutenzione_Inizia(string deviceId, string idRisorsaCollegata, string ditta, int IdCache, string IdRigaProgrammata, string codImpianto, int tipoVisita, string codTipoVisita)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var v = S.MaintenanceVisits.FirstOrDefault(x => !string.IsNullOrEmpty(IdRigaProgrammata) ? Store.Same(x.IdRiga, IdRigaProgrammata) : x.Id == IdCache);
                var type = S.VisitTypeOf(codTipoVisita);
                string refused = v == null || !Store.Same(v.ElevatorCode, codImpianto) ? "Visita programmata non trovata per l'impianto " + codImpianto
                    : !v.Scheduled ? "La visita è già stata iniziata" : type == null ? "Tipo visita sconosciuto: " + codTipoVisita
                    : S.VisitOf(v.CompanyCode, v.ElevatorCode, DateTime.Today, type.Code) != null ? "Esiste già una visita " + type.Desc + " di oggi per l'impianto " + v.ElevatorCode : null;
                if (refused != null) return R(EnResultsType.Warning, Refused(v, refused), refused);
                v.IdRiga = null;
                v.Round = null;
                v.Type = type.Code;
                v.Date = DateTime.Now;
                v.State = EnStatoVisitaManutenzione.EsecuzioneSospesa;
                v.ResourceState = EnStatoVisitaManutenzioneRisorsa.InEsecuzione;
                v.LastUpdate = DateTime.Now;
                return R(EnResultsType.OK, Detail(v));
            }
        }

        public Results VisitaManutenzione_Sospendi(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita, string noteSospensione) =>
            Change(deviceId, ditta, codImpianto, dataVisita, codTipoVisita, v => !v.Running ? "La visita non è in esecuzione" : string.IsNullOrWhiteSpace(noteSospensione) ? "Inserire il motivo della sospensione" : null, v =>
            {
                v.State = EnStatoVisitaManutenzione.Sospesa;
                v.ResourceState = EnStatoVisitaManutenzioneRisorsa.EsecuzioneSospesa;
                v.SuspensionNote = noteSospensione;
            });

        public Results VisitaManutenzione_Riprendi(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita) =>
            Change(deviceId, ditta, codImpianto, dataVisita, codTipoVisita, v => v.State != EnStatoVisitaManutenzione.Sospesa ? "La visita non è sospesa" : null, v =>
            {
                v.State = EnStatoVisitaManutenzione.EsecuzioneSospesa;
                v.ResourceState = EnStatoVisitaManutenzioneRisorsa.InEsecuzione;
                v.SuspensionNote = null;
            });

        /// <summary>Ends the visit under way; the materials go out of the warehouse given.</summary>
        public Results VisitaManutenzione_Termina(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita, string codiceMagazzinoPerScaricoIntervento) =>
            Change(deviceId, ditta, codImpianto, dataVisita, codTipoVisita, v => !v.Running ? "La visita non è in esecuzione" : null, v =>
            {
                v.State = EnStatoVisitaManutenzione.Eseguita;
                v.ResourceState = EnStatoVisitaManutenzioneRisorsa.Chiusa;
                v.UnloadWarehouse = codiceMagazzinoPerScaricoIntervento;
                v.End = DateTime.Now;
            });

        /// <summary>Ends the technician's part in the visit under way; the visit goes on.</summary>
        public Results VisitaManutenzione_Termina_Partecipazione(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var v = S.VisitOf(ditta, codImpianto, dataVisita, codTipoVisita);
                if (v == null) return R(EnResultsType.NoData, null, "Visita non trovata: " + codImpianto);
                if (v.ResourceState != EnStatoVisitaManutenzioneRisorsa.InEsecuzione) return R(EnResultsType.Warning, Refused(v, "La partecipazione non è in corso"));
                v.ResourceState = EnStatoVisitaManutenzioneRisorsa.Chiusa;
                v.LastUpdate = DateTime.Now;
                return R(EnResultsType.OK, Detail(v));
            }
        }

        public Results VisitaManutenzione_Lavori_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string tipo, Lavoro lavoro, string note, bool suggeriti) =>
            OnVisit(deviceId, ditta, codImpianto, dataVisita, tipo, v =>
            {
                var works = suggeriti ? v.SuggestedWorks : v.Works;
                lavoro.CodiceImpianto = v.ElevatorCode;
                lavoro.Note = note;
                lavoro.LvDatL = Store.DateInt(DateTime.Today);
                lavoro.LvNRig = v.Works.Concat(v.SuggestedWorks).Select(w => w.LvNRig).DefaultIfEmpty().Max() + 1;
                lavoro.LvProg = works.Count + 1;
                works.Add(lavoro);
                return R(EnResultsType.OK, lavoro);
            });

        public Results VisitaManutenzione_Lavori_Salva(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string tipo, int datalavoro, int numRigaLavoro, string famiglia, string descrSint, string descrCompleta, string note) =>
            OnVisit(deviceId, ditta, codImpianto, dataVisita, tipo, v =>
            {
                var w = v.Works.Concat(v.SuggestedWorks).FirstOrDefault(x => x.LvDatL == datalavoro && x.LvNRig == numRigaLavoro);
                if (w == null) return R(EnResultsType.NoData, null, "Lavoro non trovato: " + numRigaLavoro);
                w.Famiglia = new FamigliaLavoro { CodeFamiglia = famiglia, Code = descrSint, Descrizione = descrCompleta };
                w.DescrizioneSinteticaConSostituzioni = descrCompleta;
                w.Note = note;
                return R(EnResultsType.OK, w);
            });

        public Results VisitaManutenzione_Lavori_Elimina(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string tipo, int datalavoro, int numRigaLavoro) =>
            OnVisit(deviceId, ditta, codImpianto, dataVisita, tipo, v =>
            {
                int removed = v.Works.RemoveAll(x => x.LvDatL == datalavoro && x.LvNRig == numRigaLavoro) + v.SuggestedWorks.RemoveAll(x => x.LvDatL == datalavoro && x.LvNRig == numRigaLavoro);
                return removed == 0 ? R(EnResultsType.NoData, null, "Lavoro non trovato: " + numRigaLavoro) : R(EnResultsType.OK);
            });

        public Results VisitaManutenzione_Allegati_Lista(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita) =>
            OnVisit(deviceId, ditta, codImpianto, dataVisita, codTipoVisita, v => R(EnResultsType.OK, v.Attachments.Select(Attached).ToList()));

        /// <summary>Attaches the document the app uploaded (documentId) to the visit.</summary>
        public Results VisitaManutenzione_Allegati_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita, string note, string fileName, string documentId) =>
            OnVisit(deviceId, ditta, codImpianto, dataVisita, codTipoVisita, v =>
            {
                var doc = S.UploadedOf(documentId);
                if (doc == null) return R(EnResultsType.Error, null, "Documento non caricato: " + documentId);
                var a = new Attachment { Id = Guid.NewGuid().ToString("N"), FileName = fileName ?? doc.FileName, Note = note, DocumentId = doc.Id };
                v.Attachments.Add(a);
                return R(EnResultsType.OK, Attached(a));
            });

        public Results VisitaManutenzione_Allegati_Modifica(string deviceId, string idRisorsaCollegata, string ditta, string id, string codImpianto, DateTime dataVisita, string codTipoVisita, string note, string fileName, byte[] data) =>
            OnVisit(deviceId, ditta, codImpianto, dataVisita, codTipoVisita, v =>
            {
                var a = v.Attachments.FirstOrDefault(x => x.Id == id);
                if (a == null) return R(EnResultsType.NoData, null, "Allegato non trovato: " + id);
                S.Change(a, note, fileName, data);
                return R(EnResultsType.OK, Attached(a));
            });

        public Results VisitaManutenzione_Allegati_Elimina(string deviceId, string idRisorsaCollegata, string ditta, string id, string codImpianto, DateTime dataVisita, string codTipoVisita) =>
            OnVisit(deviceId, ditta, codImpianto, dataVisita, codTipoVisita, v =>
                v.Attachments.RemoveAll(x => x.Id == id) == 0 ? R(EnResultsType.NoData, null, "Allegato non trovato: " + id) : R(EnResultsType.OK));

        /// <summary>Records who signed and the signature's uploaded image.</summary>
        /// <summary>The signature of a maintenance visit, or of the inspection of that elevator, day and type (its detail signs through here too).</summary>
        public Results VisitaManutenzione_Firma_Aggiungi_Asynk(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita, string firmatario, string idDocument)
        {
            lock (S)
            {
                var inspection = S.VisitOf(ditta, codImpianto, dataVisita, codTipoVisita) == null ? S.InspectionOf(ditta, codImpianto, dataVisita, codTipoVisita) : null;
                if (inspection == null)
                    return OnVisit(deviceId, ditta, codImpianto, dataVisita, codTipoVisita, v => Sign(idDocument, () => { v.Signer = firmatario; v.SignatureDocumentId = idDocument; }));
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                inspection.LastUpdate = DateTime.Now;
                return Sign(idDocument, () => { inspection.Signer = firmatario; inspection.SignatureDocumentId = idDocument; });
            }
        }

        Results Sign(string idDocument, Action sign)
        {
            if (S.UploadedOf(idDocument) == null) return R(EnResultsType.Error, null, "Firma non caricata: " + idDocument);
            sign();
            return R(EnResultsType.OK);
        }

        public Results Set_VisitaManutenzione_Suggerimento_Salva(string deviceID, string ditta, string codiceImpianto, DateTime Datavisita, string TipoVisita, string IdRisorsa, string User, string Suggerimento) =>
            OnVisit(deviceID, ditta, codiceImpianto, Datavisita, TipoVisita, v =>
            {
                v.Suggestion = Suggerimento;
                return R(EnResultsType.Success);
            });

        /// <summary>Moves the call anno/numero, the user's inspection of that day and type (the last changed), or the user's maintenance visit of that day and type (the one the device opened last, when there are more), to the elevator CodiceImpianto.</summary>
        public Results Set_Cambio_Impianto(string deviceId, string ditta, string idRisorsaCollegata, string user, EnTipologiaInterventi Intervento, short? anno, int? numero, string CodiceImpianto, DateTime? dataVisita, string tipoVisita)
        {
            lock (S)
            {
                var u = S.UserOfDevice(deviceId);
                if (u == null) return NotLoggedIn();
                var e = S.ElevatorOf(CodiceImpianto, ditta);
                if (e == null || e.Ceased) return R(EnResultsType.Error, null, "Impianto non valido: " + CodiceImpianto);
                if (Intervento == EnTipologiaInterventi.chiamata && S.CallOf(ditta, anno ?? 0, numero ?? 0) is Call c)
                {
                    c.ElevatorCode = e.Code;
                    c.LastUpdate = DateTime.Now;
                    return R(EnResultsType.Success);
                }
                if (Intervento == EnTipologiaInterventi.visitaispettiva)
                {
                    var i = S.Inspections.Where(x => x.Technician == (idRisorsaCollegata ?? u.Code) && Store.Same(x.CompanyCode, ditta) && x.Date.Date == dataVisita?.Date && Store.Same(x.TypeCode, tipoVisita))
                        .OrderByDescending(x => x.LastUpdate).FirstOrDefault();
                    if (i == null) return R(EnResultsType.NoData, null, "Visita ispettiva non trovata");
                    i.ElevatorCode = e.Code;
                    i.LastUpdate = DateTime.Now;
                    return R(EnResultsType.Success);
                }
                if (Intervento != EnTipologiaInterventi.visitamanutenzione) return R(EnResultsType.Error, null, "Cambio impianto non previsto per " + Intervento);
                var v = S.MaintenanceVisits.Where(x => x.Technician == (idRisorsaCollegata ?? u.Code) && Store.Same(x.CompanyCode, ditta) && x.Date.Date == dataVisita?.Date && Store.Same(x.Type, tipoVisita))
                    .OrderBy(x => S.VisitOpened.TryGetValue(deviceId, out var id) && id == x.Id ? 0 : 1).FirstOrDefault();
                if (v == null) return R(EnResultsType.NoData, null, "Visita non trovata");
                v.ElevatorCode = e.Code;
                v.LastUpdate = DateTime.Now;
                return R(EnResultsType.Success);
            }
        }

        /// <summary>The elevator's last inspection; with none, an empty one (type NonSpecificata), which the page reads as none.</summary>
        public Results Get_UltimaVisitaIspettiva(string deviceId, string ditta, string codiceImpianto)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var i = S.LastInspections.Where(x => Store.Same(x.ElevatorCode, codiceImpianto) && (string.IsNullOrEmpty(ditta) || Store.Same(x.CompanyCode, ditta))).OrderBy(x => x.Date).LastOrDefault();
                if (i == null) return R(EnResultsType.OK, new VisitaIspettivaDetail());
                var e = S.ElevatorOf(i.ElevatorCode, i.CompanyCode);
                return R(EnResultsType.OK, new VisitaIspettivaDetail
                {
                    CompanyCode = i.CompanyCode, Impianto = Elevator(e), DataVisita = i.Date, DataVisita_int = Store.DateInt(i.Date), EnTipoVisita = i.Type, TipoVisita_Descrizione = i.TypeDescription,
                    EsitoVisitaIspettiva = i.Outcome, Ente_Codice = i.AgencyCode, Ente_Descrizione = i.Agency, NomeIngegnere = i.Engineer,
                    Verbali = i.Reports.Select(Certificate).ToList(), VerbaliCount = i.Reports.Count
                });
            }
        }

        // Helpers

        /// <summary>The user's visits (none while the company still prepares them) whose elevator, address, town or customer holds search.</summary>
        IEnumerable<MaintenanceVisit> VisitsOf(string user, string search, DateTime? changedAfter) =>
            S.MaintenanceVisits.Where(v => v.Technician == user && !S.VisitsInPreparation.Contains(user) && Store.Same(v.CompanyCode, S.Company.Codice) && (changedAfter == null || v.LastUpdate > changedAfter)
                && (S.ElevatorOf(v.ElevatorCode, v.CompanyCode) is Elevator e) && Store.Matches(search, e.Code, e.Description, e.Address, e.Locality, S.CustomerOf(e.CustomerCode, e.CompanyCode)?.Description));

        IEnumerable<MaintenanceVisit> RoundOf(string user, string search, DateTime? changedAfter) =>
            VisitsOf(user, search, changedAfter).Where(v => v.Scheduled && v.Round != null).OrderBy(v => v.Date).ThenBy(v => v.ElevatorCode);

        static IEnumerable<MaintenanceVisit> Page(IEnumerable<MaintenanceVisit> rows, int index, int top)
        {
            rows = rows.Skip(Math.Max(index, 0));
            return top > 0 ? rows.Take(top) : rows;
        }

        /// <summary>The elevator codiceImpianto, else the elevator of the user's latest visit under way or done.</summary>
        Elevator FromPoint(string user, string codiceImpianto) =>
            !string.IsNullOrEmpty(codiceImpianto) ? S.ElevatorOf(codiceImpianto, S.Company.Codice)
            : S.MaintenanceVisits.Where(v => v.Technician == user && !v.Scheduled).OrderBy(v => v.Date).Select(v => S.ElevatorOf(v.ElevatorCode, v.CompanyCode)).LastOrDefault();

        static double Km(Elevator a, Elevator b)
        {
            double R = 6371, dLat = (b.Latitude - a.Latitude) * Math.PI / 180, dLon = (b.Longitude - a.Longitude) * Math.PI / 180;
            double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(a.Latitude * Math.PI / 180) * Math.Cos(b.Latitude * Math.PI / 180) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return Math.Round(2 * R * Math.Asin(Math.Sqrt(h)), 2);
        }


        static string StateText(EnStatoVisitaManutenzione s) => s switch
        {
            EnStatoVisitaManutenzione.Associata => "Programmata",
            EnStatoVisitaManutenzione.EsecuzioneSospesa => "In esecuzione",
            EnStatoVisitaManutenzione.Sospesa => "Sospesa",
            EnStatoVisitaManutenzione.Eseguita => "Eseguita",
            _ => s.ToString()
        };

        static string StateText(EnStatoVisitaManutenzioneRisorsa s) => s switch
        {
            EnStatoVisitaManutenzioneRisorsa.InEsecuzione => "In esecuzione",
            EnStatoVisitaManutenzioneRisorsa.EsecuzioneSospesa => "Sospesa",
            EnStatoVisitaManutenzioneRisorsa.Chiusa => "Partecipazione terminata",
            _ => ""
        };

        static EnTipoVisita Kind(TipoVisitaManutenzione t) => t?.VisManSemestrale == true ? EnTipoVisita.Semestrale : t == null ? EnTipoVisita.NonSpecificata : EnTipoVisita.Ordinaria;

        /// <summary>What the elevator's other visits say about this one: the last done before it, the next scheduled ones after.</summary>
        (MaintenanceVisit last, MaintenanceVisit next, MaintenanceVisit nextSemestral) Around(MaintenanceVisit v)
        {
            var others = S.MaintenanceVisits.Where(x => x != v && Store.Same(x.ElevatorCode, v.ElevatorCode) && Store.Same(x.CompanyCode, v.CompanyCode)).ToList();
            var next = others.Where(x => x.Scheduled && x.Date > v.Date).OrderBy(x => x.Date).ToList();
            return (others.Where(x => x.State == EnStatoVisitaManutenzione.Eseguita && x.Date < v.Date).OrderBy(x => x.Date).LastOrDefault(),
                next.FirstOrDefault(), next.FirstOrDefault(x => Kind(S.VisitTypeOf(x.Type)) == EnTipoVisita.Semestrale));
        }

        Lista_VisitaManutenzione_Item Item(MaintenanceVisit v, Elevator from)
        {
            var e = S.ElevatorOf(v.ElevatorCode, v.CompanyCode);
            var type = S.VisitTypeOf(v.Type);
            var (last, next, nextSem) = Around(v);
            var a = S.AdministratorOf(e.AdministratorCode, e.CompanyCode);
            return new Lista_VisitaManutenzione_Item
            {
                IDCache = v.Id, IdRiga = v.IdRiga, CompanyCode = v.CompanyCode, CustomerCode = int.TryParse(e.CustomerCode, out var c) ? c : 0, Impianto_Codice = e.Code,
                Impianto_Descrizione = e.Description + " - " + e.FullAddress, Impianto_Indirizzo = e.Address, Impianto_Localita = e.Locality, Impianto_Matricola = e.Matr,
                Impianto_TipoContratto = e.ContractType, Impianto_Latitude = e.Latitude, Impianto_Longitude = e.Longitude, Impianto_PresenzaDisabile = e.DisabledPerson,
                Cliente_NomeCompleto = S.CustomerOf(e.CustomerCode, e.CompanyCode)?.Description, amministratore_Code = int.TryParse(a?.Code, out var ac) ? ac : (int?)null, amministratore_Descrizione = a?.Description,
                Stato = v.State, StatoVisitaManutenzione_description = StateText(v.State), StatoVisitaRisorsa = v.ResourceState, StatoVisitaManutenzioneRisorsa_description = StateText(v.ResourceState),
                CodiceTipo = v.Type, Visita_Tipo = Kind(type), Visita_Tipo_ToString = type?.Desc, Visita_Data = v.Date, Visita_Data_int = Store.DateInt(v.Date), DataPrevista = v.Date,
                meseProssimaVisita = v.Date.Month, annoProssimaVisita = v.Date.Year, tipoGiro = v.Round == null ? (int?)null : v.RoundKind, DescrizioneGiroAutomatico = v.Round,
                NoteSospensione = v.SuspensionNote, RisorsaAssegnata = S.FindUser(v.Technician)?.Description, DataLastUpdate = v.LastUpdate,
                OrderField = v.Date.ToString("yyyyMMdd") + e.Description, distance = from == null ? (double?)null : Km(from, e),
                DataUltimaVisitaManutenzione = last?.Date.ToString("dd/MM/yyyy"), GiorniTraVisite = last == null ? null : ((int)(v.Date.Date - last.Date.Date).TotalDays).ToString(),
                DataProxVisitaManutenzione = next?.Date.Date, DataProxVisitaManutenzioneDescrizione = next?.Date.ToString("dd/MM/yyyy"),
                DataProxVisitaSemestrale = nextSem?.Date.Date, DataProxVisitaSemestraleDescrizione = nextSem?.Date.ToString("dd/MM/yyyy")
            };
        }

        Impianto Elevator(Elevator e) => e == null ? new Impianto() : new Impianto
        {
            Codice = e.Code, CodiceDescrittivo = e.Description, Descrizione = e.Description + " - " + e.FullAddress, Indirizzo = e.Address, IndirizzoCompleto = e.FullAddress,
            Cap = e.Cap, Localita = e.Locality, Prov = e.Prov, Latitude = e.Latitude, Longitude = e.Longitude, TipoContratto = e.ContractType, Matricola = e.Matr,
            ImpiantoFermo = S.StopOf(e) != null, PresenzaDisabile = e.DisabledPerson, CompanyCode = e.CompanyCode
        };

        VisitaManutenzioneDetail Detail(MaintenanceVisit v)
        {
            var e = S.ElevatorOf(v.ElevatorCode, v.CompanyCode);
            var type = S.VisitTypeOf(v.Type);
            var (last, next, nextSem) = Around(v);
            var a = S.AdministratorOf(e?.AdministratorCode, v.CompanyCode);
            return new VisitaManutenzioneDetail
            {
                CompanyCode = v.CompanyCode, CustomerCode = int.TryParse(e?.CustomerCode, out var c) ? c : 0, Impianto = Elevator(e),
                Amministratore = new Amministratore { Code = int.TryParse(a?.Code, out var ac) ? ac : 0, Descrizione = a?.Description, Email = a?.Email },
                TipoVisita = v.Type, TipoVisita_Descrizione = type?.Desc, EnTipoVisita = Kind(type), Ordinaria = type?.VisManOrdinaria == true, Semestrale = type?.VisManSemestrale == true,
                DataVisita = v.Date, DataVisita_int = Store.DateInt(v.Date), StatoVisita = v.State, StatoVisitaManutenzione_description = StateText(v.State), StatoVisita_description = StateText(v.State),
                StatoVisitaRisorsa = v.ResourceState, StatoVisitaManutenzioneRisorsa_description = StateText(v.ResourceState), RisorsaAssegnata = S.FindUser(v.Technician)?.Description,
                Sospesa = v.State == EnStatoVisitaManutenzione.Sospesa, NoteSospensione = v.SuspensionNote, DescrizioneSospensione = v.SuspensionNote, Suggerimenti = v.Suggestion,
                Firmatario = v.Signer, Firma = S.DocumentOf(v.SignatureDocumentId)?.Data, LavoriEseguiti = v.Works.ToList(), LavoriSuggeriti = v.SuggestedWorks.ToList(), AllegatiCount = v.Attachments.Count,
                PostIt = S.PostItDetails(e), NoteImpiantoGiroManutenzione = v.Round,
                DataUltimaVisitaManutenzione = last?.Date.ToString("dd/MM/yyyy"), GiorniTraVisite = last == null ? null : ((int)(v.Date.Date - last.Date.Date).TotalDays).ToString(),
                DataProxVisitaManutenzione = next?.Date.Date, DataProxVisitaManutenzioneDescrizione = next?.Date.ToString("dd/MM/yyyy"),
                DataProxVisitaSemestrale = nextSem?.Date.Date, DataProxVisitaSemestraleDescrizione = nextSem?.Date.ToString("dd/MM/yyyy")
            };
        }

        /// <summary>The visit as it stands (a blank one when there is none) with the reason in its validation, which the page shows.</summary>
        VisitaManutenzioneDetail Refused(MaintenanceVisit v, string reason)
        {
            var d = v == null ? new VisitaManutenzioneDetail() : Detail(v);
            d.SetValidate("", reason, EnValidateType.Alert);
            return d;
        }

        internal static DocumentoAllegato Certificate(ElevatorCertificate c) => new DocumentoAllegato { Id = c.Id, IdSource = c.ElevatorCode, FileName = c.FileName, Name = c.Name, Note = c.Note };

        Results OnVisit(string deviceId, string ditta, string codImpianto, DateTime dataVisita, string tipo, Func<MaintenanceVisit, Results> work)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var v = S.VisitOf(ditta, codImpianto, dataVisita, tipo);
                if (v == null) return R(EnResultsType.NoData, null, "Visita non trovata: " + codImpianto);
                var r = work(v);
                v.LastUpdate = DateTime.Now;
                return r;
            }
        }

        /// <summary>A state change: refused with a Warning and its reason, else done and answered with the new detail.</summary>
        Results Change(string deviceId, string ditta, string codImpianto, DateTime dataVisita, string tipo, Func<MaintenanceVisit, string> refusal, Action<MaintenanceVisit> change) =>
            OnVisit(deviceId, ditta, codImpianto, dataVisita, tipo, v =>
            {
                var refused = refusal(v);
                if (refused != null) return R(EnResultsType.Warning, null, refused);
                change(v);
                return R(EnResultsType.OK, Detail(v));
            });
    }

    public partial class ImpiantiService
    {
        /// <summary>The elevator's conformity certificates.</summary>
        public Results Get_CertificatiConformita(string deviceId, string ditta, string CodiceImpianto)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.Corretto, S.ConformityCertificates.Where(c => Store.Same(c.ElevatorCode, CodiceImpianto) && (string.IsNullOrEmpty(ditta) || Store.Same(c.CompanyCode, ditta)))
                    .Select(InterventiService.Certificate).ToList());
            }
        }
    }
}
