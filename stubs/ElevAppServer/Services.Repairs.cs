// The repairs (J11): the user's list, the detail, creation with a document type, the state changes
// (start, suspend, resume, close, end of participation), the works, the notes and the signature,
// over Store.Repairs. Client_Interventi checks OK; an action the repair's state does not allow
// answers Warning with the repair as it is, so the page shows the message and redraws it.
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class InterventiService
    {
        /// <summary>The repairs the user (the device's user when empty) owns or takes part in, in the company ditta, changed after dateLastUpdate, a page of top rows from index (all when top is 0).</summary>
        public Results Get_ElencoRiparazioni(string deviceId, string idRisorsaCollegata, string ditta, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate, bool supervisionate)
        {
            lock (S)
            {
                var user = RepairUser(deviceId, idRisorsaCollegata);
                if (user == null) return NotLoggedIn();
                var rows = S.Repairs.Where(r => r.Involves(user) && (string.IsNullOrEmpty(ditta) || Store.Same(r.CompanyCode, ditta))
                        && (dateLastUpdate == null || r.LastUpdate > dateLastUpdate)
                        && Store.Matches(search, r.IdCommessa, r.ElevatorCode, S.ElevatorOf(r.ElevatorCode, r.CompanyCode)?.Address, TypeOf(r)?.Descrizione))
                    .OrderByDescending(r => r.Date).ThenByDescending(r => r.Number).Skip(Math.Max(index, 0));
                if (top > 0) rows = rows.Take(top);
                return R(EnResultsType.OK, rows.Select(r =>
                {
                    var e = S.ElevatorOf(r.ElevatorCode, r.CompanyCode);
                    return new Lista_Riparazione_Item
                    {
                        Riparazione_codCommessa = r.IdCommessa, Riparazione_CodiceTipo = r.Type, Riparazione_Descrizione = TypeOf(r)?.Descrizione,
                        Riparazione_DescrizioneTipo = TypeOf(r)?.Descrizione, Riparazione_Numero = r.Number, Riparazione_Data = r.Date.ToString("dd/MM/yyyy"),
                        Riparazione_Data_date = r.Date, Stato = r.ListState, StatoPerRisorsa = r.StateOf(user), IdRisorsa = user, CompanyCode = r.CompanyCode,
                        Impianto = ElevatorDetail(deviceId, r), Impianto_Codice = r.ElevatorCode, Impianto_Descrizione = e?.FullAddress,
                        Impianto_CodiceDescrittivo = e?.Description, Impianto_TipoContratto = e?.ContractType, Impianto_Matricola = e?.Matr,
                        PresenzaDisabile = e?.DisabledPerson == true, DataEsecuzioneLavori = r.Ended, DataLastUpdate = r.LastUpdate,
                        Lavoro = r.Works.Select(w => new Lavoro { DescrizioneSinteticaConSostituzioni = w.DescrizioneSintetica, Note = w.Note }).ToList()
                    };
                }).ToList());
            }
        }

        /// <summary>The repair idCommessa as the user (the device's user when empty) sees it.</summary>
        public Results Get_RiparazioneDetail(string deviceId, string Ditta, string idCommessa, string IdRisorsaCollegata)
        {
            lock (S)
            {
                var user = RepairUser(deviceId, IdRisorsaCollegata);
                if (user == null) return NotLoggedIn();
                var r = S.RepairOf(idCommessa);
                if (r == null) return R(EnResultsType.NoData, null, "Riparazione non trovata: " + idCommessa);
                return R(EnResultsType.OK, Detail(deviceId, r, user));
            }
        }

        /// <summary>The repair document types (only repairs have them).</summary>
        public Results Get_ElencoTipologiaDocumenti_Riparazioni(string deviceId, EnTipologiaDocumenti tipologiaDocumenti)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.OK, tipologiaDocumenti == EnTipologiaDocumenti.RIPARAZIONE ? S.RepairTypes.ToList() : new List<TipologiaDocumentiRiparazione>());
            }
        }

        /// <summary>
        /// A new repair of the type on the elevator, assigned to the user; when the elevator already
        /// has an open repair of that type, that one is given back to take up again.
        /// </summary>
        public Results Set_Riparazione_Creazione(string deviceId, string ditta, string IdRisorsa, string CodiceImpianto, string TipoDocumento)
        {
            lock (S)
            {
                var user = RepairUser(deviceId, IdRisorsa);
                if (user == null) return NotLoggedIn();
                var e = S.ElevatorOf(CodiceImpianto, ditta);
                if (e == null || e.Ceased) return R(EnResultsType.Error, null, "Impianto non valido: " + CodiceImpianto);
                var type = S.RepairTypes.FirstOrDefault(t => Store.Same(t.Code, TipoDocumento));
                if (type == null) return R(EnResultsType.Error, null, "Tipo documento sconosciuto: " + TipoDocumento);
                var r = S.Repairs.FirstOrDefault(x => Store.Same(x.ElevatorCode, e.Code) && Store.Same(x.CompanyCode, e.CompanyCode) && x.Type == type.Code && x.State != EnStatoRiparazione.Terminata);
                if (r == null)
                {
                    int number = S.Repairs.Where(x => x.Type == type.Code).Select(x => x.Number).DefaultIfEmpty(0).Max() + 1;
                    S.Repairs.Add(r = new Repair
                    {
                        IdCommessa = $"{type.Code}-{DateTime.Today.Year}-{number:000}", CompanyCode = e.CompanyCode, Type = type.Code, Number = number,
                        Date = DateTime.Today, ElevatorCode = e.Code, Technician = user, LastUpdate = DateTime.Now
                    });
                }
                return R(EnResultsType.OK, Detail(deviceId, r, user));
            }
        }

        public Results Set_Riparazione_Riprendi(string deviceId, string Ditta, string IdCommessa, string idRisorsaCollegata) =>
            Change(deviceId, IdCommessa, idRisorsaCollegata, (r, user) =>
            {
                var p = r.ParticipantOf(user);
                if (r.State == EnStatoRiparazione.Terminata) return "La riparazione è terminata";
                if (p != null && p.Ended) p.Ended = false;
                else if (r.State == EnStatoRiparazione.Attiva) { r.State = EnStatoRiparazione.Iniziata; r.Started = DateTime.Now; }
                else if (r.State == EnStatoRiparazione.Sospesa) r.State = EnStatoRiparazione.Iniziata;
                else return "La riparazione è già in esecuzione";
                return null;
            });

        public Results Set_Riparazione_Sospendi(string deviceId, string Ditta, string IdCommessa, string idRisorsaCollegata) =>
            Change(deviceId, IdCommessa, idRisorsaCollegata, (r, user) =>
            {
                if (r.State != EnStatoRiparazione.Iniziata) return "Si può sospendere solo una riparazione in esecuzione";
                r.State = EnStatoRiparazione.Sospesa;
                return null;
            });

        /// <summary>Closes a running repair; the unload warehouse, when given, must exist (Error otherwise).</summary>
        public Results Set_Riparazione_Termina(string deviceId, string Ditta, string IdCommessa, string idRisorsaCollegata, string codiceMagazzinoPerScaricoIntervento, string CodiceImpianto)
        {
            lock (S)
            {
                var r = S.RepairOf(IdCommessa);
                if (r != null && S.UserOfDevice(deviceId) != null && !string.IsNullOrEmpty(codiceMagazzinoPerScaricoIntervento)
                    && !S.Warehouses.Any(w => w.Code.ToString() == codiceMagazzinoPerScaricoIntervento.Trim()))
                    return R(EnResultsType.Error, Detail(deviceId, r, RepairUser(deviceId, idRisorsaCollegata)), "Magazzino sconosciuto: " + codiceMagazzinoPerScaricoIntervento);
                return Change(deviceId, IdCommessa, idRisorsaCollegata, (x, user) =>
                {
                    if (x.State != EnStatoRiparazione.Iniziata) return "Si può terminare solo una riparazione in esecuzione";
                    x.State = EnStatoRiparazione.Terminata;
                    x.Ended = DateTime.Now;
                    x.UnloadWarehouse = codiceMagazzinoPerScaricoIntervento;
                    return null;
                });
            }
        }

        public Results Set_Riparazioni_Termina_Partecipazione(string deviceId, string ditta, string idRisorsaCollegata, string IdCommessa) =>
            Change(deviceId, IdCommessa, idRisorsaCollegata, (r, user) =>
            {
                if (r.StateOf(user) != EnStatoRiparazioneRisorsa.RisorsaPartecipante) return "Nessuna partecipazione in corso da terminare";
                r.ParticipantOf(user).Ended = true;
                return null;
            });

        /// <summary>The app sends the whole text of the notes, the old ones and the one added.</summary>
        public Results Set_Riparazioni_Note_Aggiungi(string deviceId, string ditta, string IdCommessa, string idRisorsa, string Note) =>
            Change(deviceId, IdCommessa, idRisorsa, (r, user) => { r.Note = Note; return null; });

        /// <summary>A work done: the work's family and code, and its text, become the repair's next component line.</summary>
        public Results Set_Riparazione_Lavoro_Aggiungi(string deviceId, string ditta, string IdRisorsa, Lavoro lavoro, string IdCommessa, string Note, bool IsTerminata, string codiceMagazzinoPerScaricoIntervento)
        {
            lock (S)
            {
                Lavoro_Componenti added = null;
                var res = Change(deviceId, IdCommessa, IdRisorsa, (r, user) =>
                {
                    if (lavoro?.Famiglia == null || S.WorkItemOf(lavoro.Famiglia.CodeFamiglia, lavoro.Famiglia.Code) == null)
                        return "Lavoro sconosciuto: " + lavoro?.Famiglia?.CodeFamiglia + "-" + lavoro?.Famiglia?.Code;
                    r.Works.Add(added = new Lavoro_Componenti
                    {
                        IDCommessa = r.IdCommessa, Sequenza = r.Works.Select(w => w.Sequenza).DefaultIfEmpty(0).Max() + 1, FamigliaComponente = lavoro.Famiglia.CodeFamiglia,
                        CodiceComponente = lavoro.Famiglia.Code, IDComponente = lavoro.Famiglia.Code, DescrizioneSintetica = lavoro.Famiglia.Descrizione, Note = Note
                    });
                    return null;
                });
                return res.ResultCode == EnResultsType.OK ? R(EnResultsType.OK, added) : res;
            }
        }

        /// <summary>The line numRigaLavoro (its Sequenza) takes the work and note given. The app's proxy sends the company as IdRisorsa and the user as ditta.</summary>
        public Results Set_Riparazione_Lavoro_Salva(string deviceId, string IdRisorsa, string ditta, string numRigaLavoro, FamigliaLavoro lavoro, string IdCommessa, string Note) =>
            Change(deviceId, IdCommessa, ditta, (r, user) =>
            {
                var w = r.Works.FirstOrDefault(x => x.Sequenza.ToString() == numRigaLavoro);
                if (w == null || lavoro == null) return "Lavoro non trovato: " + numRigaLavoro;
                w.FamigliaComponente = lavoro.CodeFamiglia;
                w.CodiceComponente = w.IDComponente = lavoro.Code;
                w.DescrizioneSintetica = lavoro.Descrizione;
                w.Note = Note;
                return null;
            });

        public Results Set_Riparazione_Lavoro_Elimina(string deviceId, string IdRisorsa, string ditta, string NumeroRiga, string IdCommessa, string Note) =>
            Change(deviceId, IdCommessa, ditta, (r, user) =>
                r.Works.RemoveAll(x => x.Sequenza.ToString() == NumeroRiga) == 0 ? "Lavoro non trovato: " + NumeroRiga : null);

        /// <summary>The customer's signature: the document the app uploaded whole (idDocument, Store.Documents) and the signer's name.</summary>
        public Results Set_Riparazione_Firma_Aggiungi_Asynk(string deviceId, string Ditta, string idRisorsaCollegata, string IdCommessa, string firmatario, string idDocument) =>
            Change(deviceId, IdCommessa, idRisorsaCollegata, (r, user) =>
            {
                var doc = S.UploadedOf(idDocument);
                if (doc == null) return "Firma non caricata: " + idDocument;
                r.SignatureDocument = doc.Id;
                r.Signer = firmatario;
                return null;
            });

        /// <summary>
        /// Does a change to the repair for the user (the device's user when the one given is
        /// unknown), who must own it or take part in it; the change gives a message when the
        /// repair's state refuses it, answered as Warning with the repair unchanged.
        /// </summary>
        Results Change(string deviceId, string idCommessa, string idRisorsa, Func<Repair, string, string> change)
        {
            lock (S)
            {
                var user = RepairUser(deviceId, idRisorsa);
                if (user == null) return NotLoggedIn();
                var r = S.RepairOf(idCommessa);
                if (r == null) return R(EnResultsType.Error, null, "Riparazione non trovata: " + idCommessa);
                var refused = r.Involves(user) ? change(r, user) : "La riparazione non è assegnata a " + user;
                if (refused != null) return R(EnResultsType.Warning, Detail(deviceId, r, user), refused);
                r.LastUpdate = DateTime.Now;
                return R(EnResultsType.OK, Detail(deviceId, r, user));
            }
        }

        /// <summary>The user named (a code of Store.Users), else the device's user; null when the device has none.</summary>
        string RepairUser(string deviceId, string idRisorsa)
        {
            var device = S.UserOfDevice(deviceId);
            if (device == null) return null;
            return S.Users.FirstOrDefault(u => Store.Same(u.Code, idRisorsa))?.Code ?? device.Code;
        }

        TipologiaDocumentiRiparazione TypeOf(Repair r) => S.RepairTypes.FirstOrDefault(t => t.Code == r.Type);

        Impianto_Detail ElevatorDetail(string deviceId, Repair r) =>
            (Impianto_Detail)new ImpiantiService(S).Get_ImpiantoDetail(deviceId, null, r.ElevatorCode, r.CompanyCode).DataResult;

        RiparazioneDetail Detail(string deviceId, Repair r, string user)
        {
            var e = S.ElevatorOf(r.ElevatorCode, r.CompanyCode);
            return new RiparazioneDetail
            {
                IdCommessa = r.IdCommessa, CompanyCode = r.CompanyCode, Tipo = r.Type, DescrizioneTipoDocumento = TypeOf(r)?.Descrizione, Numero = r.Number,
                Data_Riparazione = r.Date, StatoRiparazione = r.State, StatoRiparazioneRisorsa = r.StateOf(user), RisorsaAssegnata = r.Technician,
                Impianto = ElevatorDetail(deviceId, r), Impianto_Matricola = e?.Matr, Note = r.Note, DataEsecuzioneLavori = r.Ended,
                Lavori = r.Works.ToList(), PostIt_Impianti = S.PostItDetails(e), PostIt_Amministratore = new List<PostIt_Detail>(),
                Partecipanti = r.Participants.Where(p => !p.Ended).Select(p => new Risorsa { Id = p.User, Descrizione = S.FindUser(p.User)?.Description }).ToList(),
                Firmatario = r.Signer, Firma = S.DocumentOf(r.SignatureDocument)?.Data, DataLastUpdate = r.LastUpdate
            };
        }
    }
}
