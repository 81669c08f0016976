// The call operations (list, detail, creation, the state changes of the detail's action bar, the
// opening and closing descriptions, works, attachments, signature) and the document upload that
// attachments and signatures go through. Each answers the ResultCode its caller checks: OK for the
// lists and the works and attachments, Success for the detail (VerifyResult) and for the state
// changes whose caller checks no code, Warning for a close the server refuses (Client_Interventi
// shows its message). A refused state change answers the call as it is, with the reason in its
// validation, which the detail page shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.Global.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class InterventiService
    {
        /// <summary>
        /// The calls assigned to user or that user works on (every call of the company for a supervisor
        /// asking for their own list), those matching the search text, changed after dateLastUpdate,
        /// a page of top rows from index (all when top is 0); newest first.
        /// </summary>
        public Results Get_ElencoChiamate(string deviceId, string user, bool supervisore, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate)
        {
            lock (S)
            {
                var me = S.UserOfDevice(deviceId);
                if (me == null) return NotLoggedIn();
                bool all = supervisore && Store.Same(user, me.Code);
                var rows = S.Calls.Where(c => Store.Same(c.CompanyCode, S.Company.Codice)
                        && (all || Store.Same(c.Assigned, user) || c.ResourceOf(user) != null)
                        && (dateLastUpdate == null || c.LastUpdate > dateLastUpdate)
                        && Store.Matches(search, c.Year + "/" + c.Number, c.ElevatorCode, S.ElevatorOf(c.ElevatorCode)?.Address, c.Reason, c.Requester))
                    .OrderByDescending(c => c.Opened).Skip(Math.Max(index, 0));
                if (top > 0) rows = rows.Take(top);
                return R(EnResultsType.OK, rows.Select(ListItem).ToList());
            }
        }

        public Results Get_ChiamataDetail(string deviceId, string idRisorsaCollegata, string ditta, int anno, int num)
        {
            lock (S)
            {
                var me = S.UserOfDevice(deviceId);
                if (me == null) return NotLoggedIn();
                var c = S.CallOf(ditta, anno, num);
                return c == null ? R(EnResultsType.NoData, null, $"Chiamata {anno}/{num} non trovata") : R(EnResultsType.Success, Detail(c, idRisorsaCollegata ?? me.Code));
            }
        }

        /// <summary>A new call on an active elevator, for one of the opening reasons, assigned to assegnazioneRisorsaId.</summary>
        public Results Chiamata_NuovaChiamata_Salva(string deviceId, string idRisorsaCollegata, string ditta, string codiceImpianto, string richiedente, string richiedenteTelefono, string richiedenteNote, string IdRuolo, string idVoceApertura, string voceApertura, string descrizioneApertura, bool? impiantoFermo, string prioritaId, int? solleciti, string assegnazioneRisorsaId, string assegnazioneStatoAssegnazione, DateTime? assegnazioneData, DateTime? assegnazioneInizioInterventoStimato, string assegnazioneVisibilitaMobile, DateTime? assegnazioneVisibilitaMobileData, bool? chiamataSospesa, string noteSospensione, string emailNotifica, DateTime? chiusuraData, string chiusuraDescrizione, bool? chiamataInReperibilita, bool? chiamataAnnullataCliente, string chiusuraCodice, bool CreataDaPalmare, bool notificaMobile)
        {
            lock (S)
            {
                var me = S.UserOfDevice(deviceId);
                if (me == null) return NotLoggedIn();
                var e = S.ElevatorOf(codiceImpianto, ditta);
                if (e == null || e.Ceased) return R(EnResultsType.Error, null, "Impianto non valido: " + codiceImpianto);
                var reason = S.OpeningReasons.FirstOrDefault(v => Store.Same(v.Code, idVoceApertura));
                if (reason == null) return R(EnResultsType.Error, null, "Voce di apertura non valida: " + idVoceApertura);
                var now = DateTime.Now;
                var c = new Call
                {
                    Year = now.Year, Number = S.Calls.Where(x => x.Year == now.Year).Select(x => x.Number).DefaultIfEmpty().Max() + 1,
                    CompanyCode = e.CompanyCode, ElevatorCode = e.Code, Assigned = string.IsNullOrEmpty(assegnazioneRisorsaId) ? null : assegnazioneRisorsaId,
                    State = string.IsNullOrEmpty(assegnazioneRisorsaId) ? EnStatoChiamata.Aperta : EnStatoChiamata.Assegnata,
                    Requester = richiedente, RequesterPhone = richiedenteTelefono, RequesterNotes = richiedenteNote, ReasonCode = reason.Code, Reason = reason.Descrizione,
                    Description = descrizioneApertura, CreatedBy = idRisorsaCollegata ?? me.Code, Opened = now, LastUpdate = now
                };
                S.Calls.Add(c);
                return R(EnResultsType.OK, Detail(c, c.CreatedBy));
            }
        }

        public Results Chiamata_Accetta(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero) =>
            Change(deviceId, idRisorsaCollegata, ditta, anno, numero, (c, user) =>
            {
                if (!Store.Same(c.Assigned, user)) return "La chiamata non è assegnata a questo tecnico";
                if (c.State != EnStatoChiamata.Assegnata && c.State != EnStatoChiamata.Restituita) return "Non si può accettare una chiamata " + c.State;
                c.State = EnStatoChiamata.Accettata;
                c.Accepted = DateTime.Now;
                return null;
            });

        /// <summary>Starts the call, or brings back to it a resource that had ended its part.</summary>
        public Results Chiamata_Inizia(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero) =>
            Change(deviceId, idRisorsaCollegata, ditta, anno, numero, (c, user) =>
            {
                var mine = c.ResourceOf(user);
                bool rejoin = c.State == EnStatoChiamata.Avviata && mine?.State == EnStatoChiamataRisorsa.Terminata;
                if (!rejoin && c.State != EnStatoChiamata.Assegnata && c.State != EnStatoChiamata.Accettata) return "Non si può iniziare una chiamata " + c.State;
                if (!rejoin && !Store.Same(c.Assigned, user)) return "La chiamata non è assegnata a questo tecnico";
                c.State = EnStatoChiamata.Avviata;
                c.Accepted = c.Accepted ?? DateTime.Now;
                if (mine == null) c.Resources.Add(mine = new CallResource { User = user });
                mine.State = EnStatoChiamataRisorsa.Avviata;
                return null;
            });

        public Results Chiamata_Sospendi(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string note) =>
            Change(deviceId, idRisorsaCollegata, ditta, anno, numero, (c, user) =>
            {
                if (c.State != EnStatoChiamata.Avviata) return "Non si può sospendere una chiamata " + c.State;
                c.State = EnStatoChiamata.Sospesa;
                c.SuspensionNotes = note;
                foreach (var r in c.Resources.Where(r => r.State == EnStatoChiamataRisorsa.Avviata)) r.State = EnStatoChiamataRisorsa.Sospesa;
                return null;
            });

        public Results Chiamata_Riprendi(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero) =>
            Change(deviceId, idRisorsaCollegata, ditta, anno, numero, (c, user) =>
            {
                if (c.State != EnStatoChiamata.Sospesa) return "Non si può riprendere una chiamata " + c.State;
                c.State = EnStatoChiamata.Avviata;
                var mine = c.ResourceOf(user);
                if (mine == null) c.Resources.Add(mine = new CallResource { User = user });
                mine.State = EnStatoChiamataRisorsa.Avviata;
                return null;
            });

        /// <summary>The technician gives the call back, with the reason; it stays theirs, to accept again.</summary>
        public Results Chiamata_Restituisci(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string noteRifiuto)
        {
            var r = Change(deviceId, idRisorsaCollegata, ditta, anno, numero, (c, user) =>
            {
                if (c.State != EnStatoChiamata.Assegnata && c.State != EnStatoChiamata.Accettata) return "Non si può restituire una chiamata " + c.State;
                c.State = EnStatoChiamata.Restituita;
                c.ReturnNotes = noteRifiuto;
                c.Returned = DateTime.Now;
                return null;
            });
            return r.ResultCode == EnResultsType.Success ? R(EnResultsType.OK, r.DataResult) : r;
        }

        /// <summary>Closes the call for everyone; the unload warehouse, when given, must exist.</summary>
        public Results Chiamata_Termina(string deviceId, string idRisorsaCollegata, string SiglaDitta, int anno, int numero, string descrizioneChiusura, string codiceMagazzinoPerScaricoIntervento)
        {
            var r = Change(deviceId, idRisorsaCollegata, SiglaDitta, anno, numero, (c, user) =>
            {
                if (c.State != EnStatoChiamata.Avviata) return "Non si può terminare una chiamata " + c.State;
                if (!string.IsNullOrEmpty(codiceMagazzinoPerScaricoIntervento) && !S.Warehouses.Any(w => w.Code.ToString() == codiceMagazzinoPerScaricoIntervento))
                    return "Magazzino di scarico inesistente: " + codiceMagazzinoPerScaricoIntervento;
                c.State = EnStatoChiamata.Terminata;
                c.Closed = DateTime.Now;
                if (!string.IsNullOrEmpty(descrizioneChiusura)) c.ClosingDescription = descrizioneChiusura;
                c.UnloadWarehouse = codiceMagazzinoPerScaricoIntervento;
                foreach (var res in c.Resources) res.State = EnStatoChiamataRisorsa.Terminata;
                return null;
            });
            if (r.DataResult is ChiamataDetail d && d.validation != null) return R(EnResultsType.Warning, null, d.validation[0].Text);
            return r;
        }

        /// <summary>The resource ends their own part; the call goes on.</summary>
        public Results Chiamata_Termina_Partecipazione(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string descrizioneChiusura) =>
            Change(deviceId, idRisorsaCollegata, ditta, anno, numero, (c, user) =>
            {
                var mine = c.ResourceOf(user);
                if (mine?.State != EnStatoChiamataRisorsa.Avviata) return "Nessuna partecipazione in corso su questa chiamata";
                mine.State = EnStatoChiamataRisorsa.Terminata;
                if (!string.IsNullOrEmpty(descrizioneChiusura)) c.ClosingDescription = descrizioneChiusura;
                return null;
            });

        public Results Chiamata_StampaRapportino(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero) =>
            Change(deviceId, idRisorsaCollegata, ditta, anno, numero, (c, user) =>
            {
                c.ReportPrinted = DateTime.Now;
                return null;
            });

        /// <summary>The arrival: what the technician adds to the description, the elevator's condition (code or text) and its reason.</summary>
        public Results Chiamata_DescrizioneApertura_Salva(string deviceId, string idRisorsaCollegata, string ditta, int chiamataAnno, int chiamataNumero, string descrizioneApertura, string condizioneImpiantoCode, string motivazione, string condizioneImpiantoDescrizione) =>
            Edit(deviceId, ditta, chiamataAnno, chiamataNumero, c =>
            {
                var condition = S.PlantConditions.FirstOrDefault(p => p.Arrival && (Store.Same(p.Code, condizioneImpiantoCode) || Store.Same(p.Descrizione, condizioneImpiantoCode)));
                if (!string.IsNullOrEmpty(condizioneImpiantoCode) && condition == null) return "Condizione impianto sconosciuta: " + condizioneImpiantoCode;
                var reason = S.ConditionReasons.FirstOrDefault(m => Store.Same(m.Code, motivazione) || Store.Same(m.Descrizione, motivazione));
                if (!string.IsNullOrEmpty(motivazione) && reason == null) return "Motivazione sconosciuta: " + motivazione;
                c.ArrivalDescription = descrizioneApertura;
                c.ArrivalCondition = condition?.Code;
                c.ArrivalConditionReason = reason?.Code;
                c.ArrivalConditionNotes = condizioneImpiantoDescrizione;
                return null;
            });

        public Results Chiamata_DescrizioneChiusura_Salva(string deviceId, string idRisorsaCollegata, string ditta, int chiamataAnno, int chiamataNumero, string descrizioneChiusura, string condizioneImpiantoCode, string condizioneImpiantoNote) =>
            Edit(deviceId, ditta, chiamataAnno, chiamataNumero, c =>
            {
                var condition = S.PlantConditions.FirstOrDefault(p => p.Exit && (Store.Same(p.Code, condizioneImpiantoCode) || Store.Same(p.Descrizione, condizioneImpiantoCode)));
                if (!string.IsNullOrEmpty(condizioneImpiantoCode) && condition == null) return "Condizione impianto sconosciuta: " + condizioneImpiantoCode;
                c.ClosingDescription = descrizioneChiusura;
                c.ExitCondition = condition?.Code;
                c.ExitConditionNotes = condizioneImpiantoNote;
                return null;
            });

        public Results Get_List_VociApertura(string deviceId, string idRisorsaCollegata, string ditta)
        {
            lock (S) return S.UserOfDevice(deviceId) == null ? NotLoggedIn() : R(EnResultsType.OK, S.OpeningReasons.ToList());
        }

        /// <summary>The conditions offered on arrival (arrivo) or on leaving.</summary>
        public Results Get_List_CondizioneImpianto(string deviceId, string idRisorsaCollegata, string ditta, bool arrivo)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.OK, S.PlantConditions.Where(p => arrivo ? p.Arrival : p.Exit).Select(p => new CondizioneImpiantoChiamata { Code = p.Code, Descrizione = p.Descrizione }).ToList());
            }
        }

        public Results Get_List_MotivazioneCondizioneImpianto(string deviceId, string idRisorsaCollegata, string ditta)
        {
            lock (S) return S.UserOfDevice(deviceId) == null ? NotLoggedIn() : R(EnResultsType.OK, S.ConditionReasons.ToList());
        }

        /// <summary>The works of the company's families whose family, code or text holds filter, changed after dateLastUpdate.</summary>
        public Results Get_Elenco_Lavori(string deviceId, string ditta, string filter, string filterType, int tipoLavori, DateTime? dateLastUpdate)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var rows = S.WorkItems.Where(w => (string.IsNullOrEmpty(ditta) || Store.Same(ditta, S.Company.Codice)) && (dateLastUpdate == null || w.LastUpdate > dateLastUpdate)
                    && Store.Matches(filter, w.Family, w.Code, w.Descrizione));
                return R(EnResultsType.OK, rows.Select(w => new FamigliaLavoro { CodeFamiglia = w.Family, Code = w.Code, Descrizione = w.Descrizione }).ToList());
            }
        }

        /// <summary>A work of the families (famiglia, descrSint), done or suggested, described as descrCompleta.</summary>
        public Results Chiamata_Lavori_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string famiglia, string descrSint, string descrCompleta, string note, bool suggeriti)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var c = S.CallOf(ditta, anno, numero);
                if (c == null) return R(EnResultsType.NoData, null, $"Chiamata {anno}/{numero} non trovata");
                if (S.WorkItemOf(famiglia, descrSint) == null) return R(EnResultsType.Error, null, $"Lavoro sconosciuto: {famiglia}-{descrSint}");
                int day = Store.DateInt(DateTime.Today);
                var work = new CallWork
                {
                    Day = day, Row = c.Works.Where(w => w.Day == day).Select(w => w.Row).DefaultIfEmpty().Max() + 1, Suggested = suggeriti,
                    Family = famiglia, Code = descrSint, Description = descrCompleta, Note = note
                };
                c.Works.Add(work);
                c.LastUpdate = DateTime.Now;
                return R(EnResultsType.OK, Work(c, work));
            }
        }

        public Results Chiamata_Lavori_Salva(string deviceId, string idRisorsaCollegata, string ditta, int chiamataAnno, int chiamataNumero, int datalavoro, int numRigaLavoro, string famiglia, string descrSint, string descrCompleta, string note) =>
            Edit(deviceId, ditta, chiamataAnno, chiamataNumero, c =>
            {
                var work = c.Works.FirstOrDefault(w => w.Day == datalavoro && w.Row == numRigaLavoro);
                if (work == null) return $"Lavoro {datalavoro}/{numRigaLavoro} non trovato";
                if (S.WorkItemOf(famiglia, descrSint) == null) return $"Lavoro sconosciuto: {famiglia}-{descrSint}";
                work.Family = famiglia;
                work.Code = descrSint;
                work.Description = descrCompleta;
                work.Note = note;
                return null;
            });

        public Results Chiamata_Lavori_Elimina(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, int datalavoro, int numRigaLavoro, string CodImpianto) =>
            Edit(deviceId, ditta, anno, numero, c => c.Works.RemoveAll(w => w.Day == datalavoro && w.Row == numRigaLavoro) == 0 ? $"Lavoro {datalavoro}/{numRigaLavoro} non trovato" : null);

        /// <summary>Attaches an uploaded document to the call.</summary>
        public Results Chiamata_Allegati_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string note, string fileName, string documentId)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var c = S.CallOf(ditta, anno, numero);
                if (c == null) return R(EnResultsType.NoData, null, $"Chiamata {anno}/{numero} non trovata");
                var doc = S.UploadedOf(documentId);
                if (doc == null) return R(EnResultsType.Error, null, "Documento non caricato: " + documentId);
                var a = new Attachment { Id = Guid.NewGuid().ToString("N"), DocumentId = doc.Id, FileName = fileName ?? doc.FileName ?? $"allegato{c.Attachments.Count + 1}.jpg", Note = note };
                c.Attachments.Add(a);
                c.LastUpdate = DateTime.Now;
                return R(EnResultsType.OK, Attached(a));
            }
        }

        public Results Chiamata_Allegati_Lista(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var c = S.CallOf(ditta, anno, numero);
                return c == null ? R(EnResultsType.NoData, null, $"Chiamata {anno}/{numero} non trovata") : R(EnResultsType.OK, c.Attachments.Select(Attached).ToList());
            }
        }

        public Results Chiamata_Allegati_Elimina(string deviceId, string idRisorsaCollegata, string ditta, string id, int anno, int numero) =>
            Edit(deviceId, ditta, anno, numero, c => c.Attachments.RemoveAll(a => a.Id == id) == 0 ? "Allegato non trovato: " + id : null);

        /// <summary>Changes an attachment's note and name, and its content when data is given.</summary>
        public Results Chiamata_Allegati_Modifica(string deviceId, string idRisorsaCollegata, string ditta, string id, int anno, int numero, string note, string fileName, byte[] data)
        {
            Attachment a = null;
            var r = Edit(deviceId, ditta, anno, numero, c =>
            {
                a = c.Attachments.FirstOrDefault(x => x.Id == id);
                if (a == null) return "Allegato non trovato: " + id;
                S.Change(a, note, fileName, data);
                return null;
            });
            lock (S) return r.ResultCode == EnResultsType.OK ? R(EnResultsType.OK, Attached(a)) : r;
        }

        /// <summary>The signer and the uploaded image of the signature.</summary>
        public Results Chiamata_Firma_Aggiungi_Asynk(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string firmatario, string documentId) =>
            Edit(deviceId, ditta, anno, numero, c =>
            {
                var doc = S.UploadedOf(documentId);
                if (doc == null) return "Firma non caricata: " + documentId;
                c.Signer = firmatario;
                c.SignatureDocumentId = doc.Id;
                return null;
            });

        // A state change by the resource idRisorsaCollegata (the device's user when empty): change
        // answers null when done, else why not; either way the call's detail goes back.
        Results Change(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, Func<Call, string, string> change)
        {
            lock (S)
            {
                var me = S.UserOfDevice(deviceId);
                if (me == null) return NotLoggedIn();
                var c = S.CallOf(ditta, anno, numero);
                if (c == null) return R(EnResultsType.NoData, null, $"Chiamata {anno}/{numero} non trovata");
                string user = string.IsNullOrEmpty(idRisorsaCollegata) ? me.Code : idRisorsaCollegata;
                string refused = change(c, user);
                var detail = Detail(c, user);
                if (refused != null)
                {
                    detail.SetValidate("", refused, EnValidateType.Error);
                    return R(EnResultsType.Error, detail, refused);
                }
                c.LastUpdate = DateTime.Now;
                return R(EnResultsType.Success, Detail(c, user));
            }
        }

        // A change of the call's data: OK, or Error with why not.
        Results Edit(string deviceId, string ditta, int anno, int numero, Func<Call, string> edit)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var c = S.CallOf(ditta, anno, numero);
                if (c == null) return R(EnResultsType.NoData, null, $"Chiamata {anno}/{numero} non trovata");
                string refused = edit(c);
                if (refused != null) return R(EnResultsType.Error, null, refused);
                c.LastUpdate = DateTime.Now;
                return R(EnResultsType.OK);
            }
        }

        static string When(DateTime? d) => d?.ToString("dd/MM/yyyy HH:mm");

        string Describe(Call c) => string.Join(" - ", new[] { c.Reason, c.Description, c.ArrivalDescription }.Where(s => !string.IsNullOrEmpty(s)));

        Lista_Chiamate_Item ListItem(Call c)
        {
            var e = S.ElevatorOf(c.ElevatorCode, c.CompanyCode) ?? new Elevator { Code = c.ElevatorCode };
            return new Lista_Chiamate_Item
            {
                Chiamata_Anno = c.Year, Chiamata_Numero = c.Number, CompanyCode = c.CompanyCode, Stato = c.State, Chiamata_Stato = c.State.ToString(),
                Impianto_Codice = e.Code, Impianto_CodiceDescrittivo = e.Description, Impianto_Indirizzo = e.FullAddress, Impianto_Descrizione = e.FullAddress,
                Impianto_Matricola = e.Matr, Impianto_TipoContratto = e.ContractType, Impianto_PresenzaDisabile = e.DisabledPerson,
                Cliente_NomeCompleto = S.CustomerOf(e.CustomerCode, e.CompanyCode)?.Description, Chiamata_Motivazione = Describe(c),
                Chiamata_DataApertura = c.Opened, Chiamata_DescrizioneDataApertura = When(c.Opened), Chiamata_DataEdOraAccettazione = c.Accepted,
                Chiamata_DataEdOraChiusura = c.Closed, Chiamata_DataRestituzione = c.Returned, Chiamata_NoteRifiuto = c.ReturnNotes, NoteSospensione = c.SuspensionNotes,
                Chiamata_IDRisorsaAssegnata = c.Assigned, Chiamata_RisorsaAssegnata = S.FindUser(c.Assigned ?? "")?.Description,
                Chiamata_RisorsaPerManutenzione = S.FindUser(e.Technician ?? "")?.Description, DataLastUpdate = c.LastUpdate
            };
        }

        // The call as the resource user sees it: the state of their own part beside the call's.
        ChiamataDetail Detail(Call c, string user)
        {
            var e = S.ElevatorOf(c.ElevatorCode, c.CompanyCode) ?? new Elevator { Code = c.ElevatorCode };
            var assigned = S.FindUser(c.Assigned ?? "");
            var mine = c.ResourceOf(user);
            var signature = S.DocumentOf(c.SignatureDocumentId);
            string Condition(string code) => S.PlantConditions.FirstOrDefault(p => p.Code == code)?.Descrizione;
            return new ChiamataDetail
            {
                Anno = c.Year, Progressivo = c.Number, CompanyCode = c.CompanyCode, StatoChiamata = c.State, StatoChiamata_description = c.State.ToString(),
                StatoChiamataRisorsa = mine?.State ?? EnStatoChiamataRisorsa.NonDefinito, StatoChiamataRisorsa_description = mine?.State.ToString(),
                InEsecuzione = c.State == EnStatoChiamata.Avviata, ChiamataSospesa = c.State == EnStatoChiamata.Sospesa,
                Impianto = new Impianto
                {
                    Codice = e.Code, CodiceDescrittivo = e.Description, Indirizzo = e.Address, IndirizzoCompleto = e.FullAddress, Cap = e.Cap, Localita = e.Locality,
                    Prov = e.Prov, Latitude = e.Latitude, Longitude = e.Longitude, TipoContratto = e.ContractType, Matricola = e.Matr, ImpiantoFermo = S.StopOf(e) != null,
                    PresenzaDisabile = e.DisabledPerson, CompanyCode = e.CompanyCode
                },
                IDRisorsaAssegnata = c.Assigned, Risorsa = assigned == null ? null : new Risorsa { Id = assigned.Code, Descrizione = assigned.Description },
                Partecipanti = c.Resources.Select(r => S.FindUser(r.User)).Where(u => u != null).Select(u => new Risorsa { Id = u.Code, Descrizione = u.Description }).ToList(),
                DataApertura = c.Opened, DataApertura_Description = When(c.Opened), DataEdOraAccettazione_Description = When(c.Accepted),
                DataEdOraChiusura = c.Closed, DataEdOraChiusura_Description = When(c.Closed), Chiamata_DataRestituzione = c.Returned, DataRestituzione_Description = c.ReturnNotes,
                NoteRifiuto = c.ReturnNotes, NoteSospensione = c.SuspensionNotes, DescrizioneChiusura = c.ClosingDescription, IdVoceApertura = c.ReasonCode,
                DescrizioneAperturaCompleta = Describe(c), Richiedente_Nome = c.Requester, Richiedente_Telefono = c.RequesterPhone, Richiedente_Note = c.RequesterNotes,
                CondizioneImpianto_Arrivo_Code = c.ArrivalCondition, CondizioneImpianto_Arrivo = Condition(c.ArrivalCondition), CondizioneImpianto_Arrivo_Note = c.ArrivalConditionNotes,
                Motivazione_Code = c.ArrivalConditionReason, Motivazione = S.ConditionReasons.FirstOrDefault(m => m.Code == c.ArrivalConditionReason)?.Descrizione,
                Motivazione_Note = c.ArrivalConditionNotes, CondizioneImpianto_Uscita_Code = c.ExitCondition, CondizioneImpianto_Uscita = Condition(c.ExitCondition),
                CondizioneImpianto_Uscita_Note = c.ExitConditionNotes, Firmatario = c.Signer, Firma = signature?.Data, AllegatiCount = c.Attachments.Count,
                LavoriEseguiti = c.Works.Where(w => !w.Suggested).Select(w => Work(c, w)).ToList(), LavoriSuggeriti = c.Works.Where(w => w.Suggested).Select(w => Work(c, w)).ToList(),
                UtenteCreazione = c.CreatedBy, DataeOraCreazione = c.Opened, DataLastUpdate = c.LastUpdate,
                Amministratore = new Amministratore { Code = int.TryParse(e.AdministratorCode, out var admin) ? admin : 0, Descrizione = S.AdministratorOf(e.AdministratorCode, e.CompanyCode)?.Description },
                PostIt = S.PostItDetails(e), PostIt_Amministratore = Store.Details(S.AdministratorPostIts(e.AdministratorCode, e.CompanyCode))
            };
        }

        Lavoro Work(Call c, CallWork w) => new Lavoro
        {
            LvDatL = w.Day, LvNRig = w.Row, LvProg = c.Number, CodiceImpianto = c.ElevatorCode, DescrizioneSinteticaConSostituzioni = w.Description, Note = w.Note,
            Famiglia = new FamigliaLavoro { CodeFamiglia = w.Family, Code = w.Code, Descrizione = S.WorkItemOf(w.Family, w.Code)?.Descrizione }
        };

        DocumentoAllegato Attached(Attachment a) => new DocumentoAllegato
        {
            Id = a.Id, IdSource = a.DocumentId, FileName = a.FileName, Name = a.FileName, Note = a.Note, Data = S.DocumentOf(a.DocumentId)?.Data
        };
    }

    public partial class DocumentService
    {
        /// <summary>
        /// One chunk of the file documentId: position is the index of its last byte, lenght the size of
        /// the whole file; a chunk sent again (a retry) overwrites its bytes.
        /// </summary>
        public Results InsertFileDocumentAsyn(string deviceId, string documentId, byte[] data, int position, int lenght, string filename)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                data = data ?? new byte[0];
                int start = position - data.Length + 1;
                if (string.IsNullOrEmpty(documentId) || start < 0 || position >= lenght) return R(EnResultsType.Error, null, $"Blocco non valido: {start}-{position} di {lenght}");
                var doc = S.DocumentOf(documentId);
                if (doc == null) S.Documents.Add(doc = new StoredDocument { Id = documentId, Length = lenght, Data = new byte[0] });
                if (doc.Length != lenght) return R(EnResultsType.Error, null, $"Lunghezza diversa da quella iniziale ({doc.Length})");
                doc.FileName = filename ?? doc.FileName;
                var whole = doc.Data;
                if (whole.Length < position + 1) Array.Resize(ref whole, position + 1);
                Array.Copy(data, 0, whole, start, data.Length);
                doc.Data = whole;
                return R(EnResultsType.Success, doc.Data.Length);
            }
        }

        /// <summary>A stored document is an image: one page.</summary>
        public Results GetDocumentPageCount(string deviceId, string DocumentId)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var doc = S.DocumentOf(DocumentId);
                return doc == null ? R(EnResultsType.NoData, null, "Documento non trovato: " + DocumentId) : R(EnResultsType.Success, new List<Document> { new Document { Id = doc.Id, PageCount = 1 } });
            }
        }

        /// <summary>The page's image; nothing for an unknown document or page.</summary>
        public Stream GetDocumentPageImage(string deviceId, string DocumentId, int pageIndex)
        {
            lock (S)
            {
                var doc = S.UserOfDevice(deviceId) == null ? null : S.DocumentOf(DocumentId);
                return new MemoryStream(doc != null && pageIndex == 0 ? doc.Data : new byte[0]);
            }
        }
    }
}
