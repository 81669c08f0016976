// The periodic inspection operations (J14): the list, the detail, creation, the state changes of
// the detail's action bar, the outcome, body, engineer and prescriptions, the prescribed works, the
// reports (verbali), and the lists the pages pick from. The lists and the works answer OK, which
// Client_Interventi checks; creation answers OK or Warning with the reason, which
// Page_VisitaIspettiva_Creazione shows; the detail, the state changes and the reports are read
// whatever their code, so a refused state change answers the inspection as it is, with the reason in
// its validation.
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
        public Results Get_List_TipoVisitaIspettivacc(string deviceId, string ditta, string idRisorsaCollegata)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.OK, InspectionListsFor(ditta) ? S.InspectionTypes.ToList() : new List<TipoVisitaIspettiva>());
            }
        }

        public Results Get_Ente_Elenco(string deviceId, string ditta)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.OK, InspectionListsFor(ditta) ? S.InspectionBodies.ToList() : new List<Ente>());
            }
        }

        public Results Get_Elenco_Ingegnere(string deviceId, string ditta)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.OK, InspectionListsFor(ditta) ? S.Engineers.ToList() : new List<Ingegnere>());
            }
        }

        /// <summary>
        /// The inspections of the company ditta that the technician idRisorsaCollegata (the device's user
        /// when empty) follows, matching the search text, changed after dateLastUpdate, a page of top rows
        /// from index (all when top is 0); newest first.
        /// </summary>
        public Results Get_VisitaIspettiva_Elenco(string deviceId, string ditta, string idRisorsaCollegata, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate)
        {
            lock (S)
            {
                var me = S.UserOfDevice(deviceId);
                if (me == null) return NotLoggedIn();
                string user = string.IsNullOrEmpty(idRisorsaCollegata) ? me.Code : idRisorsaCollegata;
                var rows = S.Inspections.Where(i => (string.IsNullOrEmpty(ditta) || Store.Same(i.CompanyCode, ditta)) && Store.Same(i.Technician, user)
                        && (dateLastUpdate == null || i.LastUpdate > dateLastUpdate)
                        && Store.Matches(search, i.ElevatorCode, S.ElevatorOf(i.ElevatorCode, i.CompanyCode)?.Description, S.ElevatorOf(i.ElevatorCode, i.CompanyCode)?.Address, InspectionTypeOf(i)?.Descrizione))
                    .OrderByDescending(i => i.Date).Skip(Math.Max(index, 0));
                if (top > 0) rows = rows.Take(top);
                return R(EnResultsType.OK, rows.Select(InspectionItem).ToList());
            }
        }

        public Results Get_VisitaIspettivaDetail(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime? dataVisita, string tipoVisita)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var i = S.InspectionOf(ditta, codImpianto, dataVisita, tipoVisita);
                return i == null ? R(EnResultsType.NoData, null, $"Visita ispettiva {codImpianto} {dataVisita:dd/MM/yyyy} {tipoVisita} non trovata") : R(EnResultsType.Success, InspectionDetail(i));
            }
        }

        /// <summary>A new inspection of an active elevator, of one of the types, today, for the technician idRisorsaCollegata.</summary>
        public Results VisitaIspettiva_NuovaVisita_Salva(string deviceId, string ditta, string idRisorsaCollegata, string codiceImpianto, string idTipoVisita, string tipoVisita)
        {
            lock (S)
            {
                var me = S.UserOfDevice(deviceId);
                if (me == null) return NotLoggedIn();
                var e = S.ElevatorOf(codiceImpianto, ditta);
                if (e == null || e.Ceased) return R(EnResultsType.Warning, null, "Impianto non valido: " + codiceImpianto);
                if (!S.InspectionTypes.Any(t => Store.Same(t.Code, idTipoVisita))) return R(EnResultsType.Warning, null, "Tipo visita non valido: " + idTipoVisita);
                if (S.InspectionOf(e.CompanyCode, e.Code, DateTime.Today, idTipoVisita) != null)
                    return R(EnResultsType.Warning, null, $"Esiste già una visita ispettiva {tipoVisita} di oggi per l'impianto {e.Code}");
                var i = new Inspection
                {
                    CompanyCode = e.CompanyCode, ElevatorCode = e.Code, Date = DateTime.Today, TypeCode = idTipoVisita.Trim(),
                    Technician = string.IsNullOrEmpty(idRisorsaCollegata) ? me.Code : idRisorsaCollegata, LastUpdate = DateTime.Now
                };
                S.Inspections.Add(i);
                return R(EnResultsType.OK, InspectionDetail(i));
            }
        }

        public Results Set_VisitaIspettiva_Inizia(string deviceId, string ditta, string IdRisorsa, string CodiceImpianto, DateTime dataVisita, string tipoVisita) =>
            ChangeInspection(deviceId, ditta, CodiceImpianto, dataVisita, tipoVisita, i =>
            {
                if (i.State != EnStatoVisitaIspettiva.NonDefinito) return "La visita è già iniziata";
                i.State = EnStatoVisitaIspettiva.InEsecuzione;
                i.Started = DateTime.Now;
                return null;
            });

        public Results Set_VisitaIspettiva_Sospendi(string deviceId, string ditta, string IdRisora, string CodiceImpianto, DateTime datavisita, string TipoVisita, string NoteSospensione) =>
            ChangeInspection(deviceId, ditta, CodiceImpianto, datavisita, TipoVisita, i =>
            {
                if (i.State != EnStatoVisitaIspettiva.InEsecuzione) return "Solo una visita in esecuzione può essere sospesa";
                i.State = EnStatoVisitaIspettiva.Sospesa;
                i.SuspensionNotes = NoteSospensione;
                return null;
            });

        public Results Set_VisitaIspettiva_Riprendi(string deviceId, string ditta, string IdRisora, string CodiceImpianto, DateTime datavisita, string TipoVisita) =>
            ChangeInspection(deviceId, ditta, CodiceImpianto, datavisita, TipoVisita, i =>
            {
                if (i.State != EnStatoVisitaIspettiva.Sospesa) return "La visita non è sospesa";
                i.State = EnStatoVisitaIspettiva.InEsecuzione;
                i.SuspensionNotes = null;
                return null;
            });

        public Results Set_VisitaIspettiva_Termina(string deviceId, string Ditta, string IdRisorsa, string CodiceImpianto, DateTime dataVisita, string tipoVisita) =>
            ChangeInspection(deviceId, Ditta, CodiceImpianto, dataVisita, tipoVisita, i =>
            {
                if (i.State != EnStatoVisitaIspettiva.InEsecuzione) return "Solo una visita in esecuzione può essere terminata";
                i.State = EnStatoVisitaIspettiva.Chiusa;
                i.Ended = DateTime.Now;
                return null;
            });

        public Results Set_Cambio_Esito(string deviceId, string ditta, string idRisorsaCollegata, string User, string codImpianto, DateTime? dataVisita, string tipoVisita, byte Esito) =>
            ChangeInspection(deviceId, ditta, codImpianto, dataVisita, tipoVisita, i =>
            {
                var outcome = (EnEsitoVisitaIspettiva)Esito;
                if (outcome != EnEsitoVisitaIspettiva.Positivo && outcome != EnEsitoVisitaIspettiva.Negativo && outcome != EnEsitoVisitaIspettiva.PositivoConRiserva)
                    return "Esito non valido: " + Esito;
                i.Outcome = outcome;
                return null;
            });

        public Results Set_Cambio_Ente(string deviceId, string ditta, string idRisorsaCollegata, string User, string codImpianto, DateTime? dataVisita, string tipoVisita, string Ente) =>
            ChangeInspection(deviceId, ditta, codImpianto, dataVisita, tipoVisita, i =>
            {
                if (!S.InspectionBodies.Any(b => Store.Same(b.Code, Ente))) return "Ente non valido: " + Ente;
                i.BodyCode = Ente.Trim();
                return null;
            });

        /// <summary>One of the engineers, by code; with no code, only the name given (none when empty).</summary>
        public Results Set_Cambio_Ingegnere(string deviceId, string ditta, string IdRisorsaCollegata, string user, string codImpianto, DateTime? datavisita, string tipovisita, string CodiceIngegnere, string NomeIngegnere) =>
            ChangeInspection(deviceId, ditta, codImpianto, datavisita, tipovisita, i =>
            {
                if (!string.IsNullOrEmpty(CodiceIngegnere) && !S.Engineers.Any(g => Store.Same(g.Codice, CodiceIngegnere))) return "Ingegnere non valido: " + CodiceIngegnere;
                i.EngineerCode = string.IsNullOrEmpty(CodiceIngegnere) ? null : CodiceIngegnere.Trim();
                i.EngineerName = NomeIngegnere;
                return null;
            });

        public Results Set_VisitaIspettiva_Prescrizioni_Salva(string deviceId, string ditta, string idRisorsaCollegata, string User, string CodImpianto, DateTime? dataVisita, string TipoVisita, string Testo) =>
            ChangeInspection(deviceId, ditta, CodImpianto, dataVisita, TipoVisita, i =>
            {
                i.Prescriptions = Testo ?? "";
                return null;
            });

        /// <summary>A prescribed work of the family lavoro.CodeFamiglia, lavoro.Code, described as lavoro.Descrizione.</summary>
        public Results VisitaIspettivaLavori_Aggiungi(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime dataVisita, string codTipoVisita, FamigliaLavoro lavoro, string note)
        {
            CallWork work = null;
            var r = ChangeInspection(deviceId, ditta, codImpianto, dataVisita, codTipoVisita, i =>
            {
                if (lavoro == null || S.WorkItemOf(lavoro.CodeFamiglia, lavoro.Code) == null) return $"Lavoro sconosciuto: {lavoro?.CodeFamiglia}-{lavoro?.Code}";
                int day = Store.DateInt(DateTime.Today);
                work = new CallWork { Day = day, Row = i.Works.Where(w => w.Day == day).Select(w => w.Row).DefaultIfEmpty().Max() + 1, Family = lavoro.CodeFamiglia, Code = lavoro.Code, Description = lavoro.Descrizione, Note = note };
                i.Works.Add(work);
                return null;
            });
            if (work == null) return Edited(r);
            lock (S)
            {
                var p = PrescribedWork(work);
                return R(EnResultsType.OK, new Lavoro { LvDatL = p.LvDatL, LvNRig = p.LvNRig, Famiglia = p.Famiglia, DescrizioneSinteticaConSostituzioni = p.DescrizioneSinteticaConSostituzioni, Note = p.Note, CodiceImpianto = codImpianto });
            }
        }

        public Results VisitaIspettiva_Lavori_Salva(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime dataVisita, string codTipoVisita, int datalavoro, int numRigaLavoro, FamigliaLavoro lavoro, string note) =>
            Edited(ChangeInspection(deviceId, ditta, codImpianto, dataVisita, codTipoVisita, i =>
            {
                var work = i.Works.FirstOrDefault(w => w.Day == datalavoro && w.Row == numRigaLavoro);
                if (work == null) return $"Lavoro {datalavoro}/{numRigaLavoro} non trovato";
                if (lavoro == null || S.WorkItemOf(lavoro.CodeFamiglia, lavoro.Code) == null) return $"Lavoro sconosciuto: {lavoro?.CodeFamiglia}-{lavoro?.Code}";
                work.Family = lavoro.CodeFamiglia;
                work.Code = lavoro.Code;
                work.Description = lavoro.Descrizione;
                work.Note = note;
                return null;
            }));

        public Results VisitaIspettiva_Lavori_Elimina(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime dataVisita, string codTipoVisita, int datalavoro, int numRigaLavoro) =>
            Edited(ChangeInspection(deviceId, ditta, codImpianto, dataVisita, codTipoVisita, i =>
                i.Works.RemoveAll(w => w.Day == datalavoro && w.Row == numRigaLavoro) == 0 ? $"Lavoro {datalavoro}/{numRigaLavoro} non trovato" : null));

        public Results VisitaIspettiva_Allegati_Lista(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime dataVisita, string codTipoVisita)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var i = S.InspectionOf(ditta, codImpianto, dataVisita, codTipoVisita);
                return i == null ? R(EnResultsType.NoData, null, $"Visita ispettiva {codImpianto} {dataVisita:dd/MM/yyyy} {codTipoVisita} non trovata") : R(EnResultsType.OK, i.Attachments.Select(Attached).ToList());
            }
        }

        /// <summary>Attaches an uploaded document to the inspection as a report.</summary>
        public Results Set_VisitaIspettiva_Allegati_Aggiungi(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime datavisita, string codTipoVisita, string filename, string note, string documentId) =>
            OnAttachment(ChangeInspection(deviceId, ditta, codImpianto, datavisita, codTipoVisita, i =>
            {
                var doc = S.UploadedOf(documentId);
                if (doc == null) return "Documento non caricato: " + documentId;
                i.Attachments.Add(new Attachment { Id = Guid.NewGuid().ToString("N"), DocumentId = doc.Id, FileName = filename ?? doc.FileName ?? $"verbale{i.Attachments.Count + 1}.jpg", Note = note });
                return null;
            }), i => i.Attachments.LastOrDefault());

        public Results Set_VisitaIspettiva_Allegati_Elimina(string deviceId, string ditta, string idRisorsaCollegata, string id, string codImpianto, DateTime datavisita, string codTipoVisita) =>
            Edited(ChangeInspection(deviceId, ditta, codImpianto, datavisita, codTipoVisita, i => i.Attachments.RemoveAll(a => a.Id == id) == 0 ? "Allegato non trovato: " + id : null));

        /// <summary>Changes a report's note and name, and its content when data is given.</summary>
        public Results Set_VisitaIspettiva_Allegati_Modifica(string DeviceId, string ditta, string idRisorsaCollegata, string id, string codImpianto, DateTime datavisita, string codTipoVisita, string fileName, string note, byte[] data) =>
            OnAttachment(ChangeInspection(DeviceId, ditta, codImpianto, datavisita, codTipoVisita, i =>
            {
                var a = i.Attachments.FirstOrDefault(x => x.Id == id);
                if (a == null) return "Allegato non trovato: " + id;
                S.Change(a, note, fileName, data);
                return null;
            }), i => i.Attachments.FirstOrDefault(x => x.Id == id));

        // The works' and reports' callers read OK, or the refusal without the inspection.
        static Results Edited(Results r) => r.ResultCode == EnResultsType.Success ? R(EnResultsType.OK) : r.ResultCode == EnResultsType.Error ? R(EnResultsType.Error, null, r.MessageResult) : r;

        // A report change answers the report (the caller reads it whatever the code).
        Results OnAttachment(Results r, Func<Inspection, Attachment> which)
        {
            lock (S)
            {
                if (r.ResultCode != EnResultsType.Success) return r.ResultCode == EnResultsType.Error ? R(EnResultsType.Error, null, r.MessageResult) : r;
                var d = (VisitaIspettivaDetail)r.DataResult;
                var a = which(S.InspectionOf(d.CompanyCode, d.Impianto.Codice, d.DataVisita, d.TipoVisita));
                return R(EnResultsType.OK, a == null ? null : Attached(a));
            }
        }

        // A change of the inspection: change answers null when done, else why not; either way the
        // inspection's detail goes back (Error with the reason in its validation when refused).
        Results ChangeInspection(string deviceId, string ditta, string elevator, DateTime? day, string type, Func<Inspection, string> change)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var i = S.InspectionOf(ditta, elevator, day, type);
                if (i == null) return R(EnResultsType.NoData, null, $"Visita ispettiva {elevator} {day:dd/MM/yyyy} {type} non trovata");
                string refused = change(i);
                if (refused != null)
                {
                    var detail = InspectionDetail(i);
                    detail.SetValidate("", refused, EnValidateType.Error);
                    return R(EnResultsType.Error, detail, refused);
                }
                i.LastUpdate = DateTime.Now;
                return R(EnResultsType.Success, InspectionDetail(i));
            }
        }

        bool InspectionListsFor(string ditta) => string.IsNullOrEmpty(ditta) || Store.Same(ditta, S.Company.Codice);

        TipoVisitaIspettiva InspectionTypeOf(Inspection i) => S.InspectionTypes.FirstOrDefault(t => Store.Same(t.Code, i.TypeCode));

        static string InspectionStateText(EnStatoVisitaIspettiva state) => state switch
        {
            EnStatoVisitaIspettiva.InEsecuzione => "In esecuzione",
            EnStatoVisitaIspettiva.Sospesa => "Sospesa",
            EnStatoVisitaIspettiva.Chiusa => "Chiusa",
            _ => "Da iniziare"
        };

        Lista_VisitaIspettive_Item InspectionItem(Inspection i)
        {
            var e = S.ElevatorOf(i.ElevatorCode, i.CompanyCode) ?? new Elevator { Code = i.ElevatorCode };
            return new Lista_VisitaIspettive_Item
            {
                CompanyCode = i.CompanyCode, Impianto_Codice = e.Code, Impianto_Descrizione = e.Description + " - " + e.FullAddress, Impianto_Indirizzo = e.FullAddress,
                Impianto_Matricola = e.Matr, Impianto_TipoContratto = e.ContractType, Impianto_PresenzaDisabile = e.DisabledPerson,
                Impianto_Latitude = e.Latitude, Impianto_Longitude = e.Longitude, Cliente_NomeCompleto = S.CustomerOf(e.CustomerCode, e.CompanyCode)?.Description,
                RisorsaPerManutenzione = S.FindUser(e.Technician ?? "")?.Description, RisorsaAssegnata = S.FindUser(i.Technician ?? "")?.Description, IDRisorsaAssegnata = i.Technician,
                Visita_Data = i.Date, Visita_Data_int = Store.DateInt(i.Date), CodiceTipo = i.TypeCode, Visita_Tipo_ToString = InspectionTypeOf(i)?.Descrizione ?? i.TypeCode,
                Stato = i.State, Stato_Descrizione = InspectionStateText(i.State), StatoVisitaIspettiva_description = InspectionStateText(i.State), NoteSospensione = i.SuspensionNotes,
                PostIt = new List<PostIt_Detail>(), DataLastUpdate = i.LastUpdate
            };
        }

        VisitaIspettivaDetail InspectionDetail(Inspection i)
        {
            var e = S.ElevatorOf(i.ElevatorCode, i.CompanyCode) ?? new Elevator { Code = i.ElevatorCode };
            var type = InspectionTypeOf(i);
            var body = S.InspectionBodies.FirstOrDefault(b => Store.Same(b.Code, i.BodyCode));
            var admin = S.AdministratorOf(e.AdministratorCode, e.CompanyCode);
            return new VisitaIspettivaDetail
            {
                CompanyCode = i.CompanyCode, TipoVisita = i.TypeCode, TipoVisita_Descrizione = type?.Descrizione, Ordinaria = type?.VisOrdinaria ?? false, Semestrale = type?.VisSemestrale ?? false,
                EnTipoVisita = type?.VisSemestrale == true ? EnTipoVisita.Semestrale : type?.VisOrdinaria == true ? EnTipoVisita.Ordinaria : EnTipoVisita.NonSpecificata,
                DataVisita = i.Date, DataVisita_int = Store.DateInt(i.Date),
                Impianto = new Impianto
                {
                    Codice = e.Code, CodiceDescrittivo = e.Description, Descrizione = e.Description + " - " + e.FullAddress, Indirizzo = e.Address, IndirizzoCompleto = e.FullAddress,
                    Cap = e.Cap, Localita = e.Locality, Prov = e.Prov, Latitude = e.Latitude, Longitude = e.Longitude, TipoContratto = e.ContractType, Matricola = e.Matr,
                    PresenzaDisabile = e.DisabledPerson, CompanyCode = e.CompanyCode
                },
                Amministratore = admin == null ? new Amministratore() : new Amministratore { Code = int.TryParse(admin.Code, out var a) ? a : 0, Descrizione = admin.Description, Email = admin.Email },
                StatoVisita = i.State, StatoVisita_description = InspectionStateText(i.State), StatoVisitaIspettiva_description = InspectionStateText(i.State), Sospesa = i.State == EnStatoVisitaIspettiva.Sospesa,
                NoteSospensione = i.SuspensionNotes, DescrizioneSospensione = i.SuspensionNotes,
                IdRisorsaAsseganta = i.Technician, RisorsaAssegnata = S.FindUser(i.Technician ?? "")?.Description, RisorsaPerManutenzione = S.FindUser(e.Technician ?? "")?.Description,
                EsitoVisitaIspettiva = i.Outcome, Ente_Codice = body?.Code, Ente_Descrizione = body?.Descrizione, Prescrizioni = i.Prescriptions ?? "",
                ingegnere = S.Engineers.FirstOrDefault(g => Store.Same(g.Codice, i.EngineerCode)), NomeIngegnere = i.EngineerName,
                LavoriPrescritti = i.Works.Select(PrescribedWork).ToList(), Verbali = i.Attachments.Select(Attached).ToList(), VerbaliCount = i.Attachments.Count,
                Firmatario = i.Signer, Firma = S.DocumentOf(i.SignatureDocumentId)?.Data, PostIt = S.PostItDetails(e), DataLastUpdate = i.LastUpdate
            };
        }

        Lavoro_Prescritto PrescribedWork(CallWork w) => new Lavoro_Prescritto
        {
            LvDatL = w.Day, LvNRig = w.Row, DescrizioneSinteticaConSostituzioni = w.Description, Note = w.Note,
            Famiglia = new FamigliaLavoro { CodeFamiglia = w.Family, Code = w.Code, Descrizione = S.WorkItemOf(w.Family, w.Code)?.Descrizione }
        };
    }
}
