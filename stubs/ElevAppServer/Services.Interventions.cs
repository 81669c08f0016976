// What every intervention shares, over the rows of Store.Interventions.cs: the articles used on it,
// its participants and its assignment by a supervisor, the post-its of its elevator and administrator,
// the stop of its elevator, the time entries spent on it, the elevator's history, and the phone's
// position. An intervention is named by its keys (InterventionKey): a call is found in Store.Calls, a
// repair in Store.Repairs; visits and inspections add their own branch to Participation. Codes are
// those the app's wrappers check: OK (Client_Interventi, Client_PostIt), Success (Client_Products),
// Corretto (Client_Impianti), InfoMessage (Client_TempiRisorse lists); the time entry's edit answers
// Ok, or Error with the reason, which Page_Tempi_Modifica shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RenbeRex.AppMag.Model;
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.Global.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class InterventiService
    {
        public Results Partecipanti_Lista(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, DateTime? dataVisita, string codTipoVisita, string IdCommessa) =>
            Participation(deviceId, ditta, InterventionKey.Of(annoChiamata, numChiamata, IdCommessa, codImpianto, InterventionKey.Day(dataVisita), codTipoVisita), t => R(EnResultsType.OK, Participants(t)));

        /// <summary>Who may join: the technicians at work (Ready, not supervisors) not on it yet.</summary>
        public Results Partecipanti_Ricerca(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, DateTime? dataVisita, string codTipoVisita, string IdCommessa) =>
            Participation(deviceId, ditta, InterventionKey.Of(annoChiamata, numChiamata, IdCommessa, codImpianto, InterventionKey.Day(dataVisita), codTipoVisita),
                t => R(EnResultsType.OK, Technicians().Where(u => !Store.Same(u.Code, t.Assigned()) && !t.Members().Any(m => Store.Same(m, u.Code))).Select(Wire).ToList()));

        /// <summary>Adds the technician to an intervention not closed; the participants after it.</summary>
        public Results Partecipanti_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, DateTime? dataVisita, string codTipoVisita, string idRisorsaPartecipante, string IdCommessa) =>
            Participation(deviceId, ditta, InterventionKey.Of(annoChiamata, numChiamata, IdCommessa, codImpianto, InterventionKey.Day(dataVisita), codTipoVisita), t =>
            {
                var u = Technicians().FirstOrDefault(x => Store.Same(x.Code, idRisorsaPartecipante));
                if (u == null) return R(EnResultsType.Error, null, "Tecnico non disponibile: " + idRisorsaPartecipante);
                if (t.Closed) return R(EnResultsType.Error, null, t.Name + " è chiusa");
                if (!t.Members().Any(m => Store.Same(m, u.Code))) t.Join(u.Code);
                t.Changed();
                return R(EnResultsType.OK, Participants(t));
            });

        /// <summary>Removes a participant; not the technician it is assigned to (the reason goes back as the validation the page shows).</summary>
        public Results Partecipanti_Rimuovi(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, DateTime? dataVisita, string codTipoVisita, string idRisorsaPartecipante, string IdCommessa) =>
            Participation(deviceId, ditta, InterventionKey.Of(annoChiamata, numChiamata, IdCommessa, codImpianto, InterventionKey.Day(dataVisita), codTipoVisita), t =>
            {
                string refused = Store.Same(t.Assigned(), idRisorsaPartecipante) ? "Il tecnico assegnato non può essere rimosso"
                    : t.Leave(idRisorsaPartecipante) == 0 ? "Non partecipa: " + idRisorsaPartecipante : null;
                if (refused != null) return R(EnResultsType.Error, new ModelBase("", refused, EnValidateType.Error), refused);
                t.Changed();
                return R(EnResultsType.OK, new ModelBase());
            });

        /// <summary>The technicians a supervisor may assign to: all of them, or only those they follow.</summary>
        public Results Supervisore_Tecnici_Elenco(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, DateTime? dataVisita, string codTipoVisita, string IdCommessa, bool visualizzaTutti)
        {
            lock (S)
            {
                var me = S.UserOfDevice(deviceId);
                if (me == null) return NotLoggedIn();
                return R(EnResultsType.OK, Technicians().Where(u => visualizzaTutti || S.Supervisions.Any(s => s.Supervisor == me.Code && s.Technician == u.Code)).Select(Wire).ToList());
            }
        }

        /// <summary>Gives a call or repair not under way yet to another technician (it is theirs to accept or start).</summary>
        public Results Supervisore_Assegna_Tecnico(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, string dataVisita, string codTipoVisita, string IdCommessa, string codTecnico) =>
            Participation(deviceId, ditta, InterventionKey.Of(annoChiamata, numChiamata, IdCommessa, codImpianto, int.TryParse(dataVisita, out var day) ? day : (int?)null, codTipoVisita), t =>
            {
                var u = Technicians().FirstOrDefault(x => Store.Same(x.Code, codTecnico));
                if (u == null) return R(EnResultsType.Error, null, "Tecnico non disponibile: " + codTecnico);
                if (t.Closed || t.Started) return R(EnResultsType.Error, null, t.Name + " è già iniziata");
                t.Assign(u.Code);
                t.Changed();
                return R(EnResultsType.OK);
            });

        /// <summary>
        /// The elevator's closed calls, visits done, closed inspections and repairs, and past interventions,
        /// newest first: typeSearch "2" calls only, "3" maintenance visits, "4" inspections, "6" repairs,
        /// anything else all of them; a page of top from index.
        /// </summary>
        public Results StoricoInterventi_Lista(string deviceId, string idRisorsaCollegata, string typeSearch, string search, string codImpianto, int index, int top, DateTime? dateLastUpdate)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                // A repair has no kind of its own (NonDefinito); no extra works ("5") are kept.
                var kinds = new Dictionary<string, EnTipologiaInterventi?> { ["2"] = EnTipologiaInterventi.Chiamata, ["3"] = EnTipologiaInterventi.Manutenzione,
                    ["4"] = EnTipologiaInterventi.VisitaIspettivva, ["5"] = null, ["6"] = EnTipologiaInterventi.NonDefinito };
                string Names(IEnumerable<string> users, out List<string> names) => string.Join(", ", names = users.Select(u => S.FindUser(u)?.Description ?? u).ToList());
                var calls = S.Calls.Where(c => Store.Same(c.ElevatorCode, codImpianto) && Closed(c)).Select(c => new PastIntervention
                {
                    CompanyCode = c.CompanyCode, ElevatorCode = c.ElevatorCode, Type = EnTipologiaInterventi.Chiamata, Opened = c.Opened, Closed = c.Closed,
                    Description = $"Chiamata {c.Year}/{c.Number} - {Describe(c)}", ClosingDescription = c.ClosingDescription,
                    Resources = c.Resources.Select(r => r.User).DefaultIfEmpty(c.Assigned).ToList(), Works = c.Works.Where(w => !w.Suggested).Select(w => w.Description).ToList()
                });
                var visits = S.MaintenanceVisits.Where(v => Store.Same(v.ElevatorCode, codImpianto) && v.State == EnStatoVisitaManutenzione.Eseguita).Select(v => new PastIntervention
                {
                    CompanyCode = v.CompanyCode, ElevatorCode = v.ElevatorCode, Type = EnTipologiaInterventi.Manutenzione, Opened = v.Date, Closed = v.End ?? v.Date,
                    Description = S.VisitTypeOf(v.Type)?.Name ?? v.Type, Resources = new List<string> { v.Technician }, Works = v.Works.Select(w => w.DescrizioneSinteticaConSostituzioni).ToList()
                });
                var inspections = S.Inspections.Where(i => Store.Same(i.ElevatorCode, codImpianto) && i.State == EnStatoVisitaIspettiva.Chiusa).Select(i => new PastIntervention
                {
                    CompanyCode = i.CompanyCode, ElevatorCode = i.ElevatorCode, Type = EnTipologiaInterventi.VisitaIspettivva, Opened = i.Started ?? i.Date, Closed = i.Ended,
                    Description = S.InspectionTypes.FirstOrDefault(t => t.Code == i.TypeCode)?.Descrizione ?? i.TypeCode, Resources = new List<string> { i.Technician },
                    Works = i.Works.Select(w => w.Description).ToList(), Note = "Esito: " + i.Outcome
                });
                var repairs = S.Repairs.Where(r => Store.Same(r.ElevatorCode, codImpianto) && r.State == EnStatoRiparazione.Terminata).Select(r => new PastIntervention
                {
                    CompanyCode = r.CompanyCode, ElevatorCode = r.ElevatorCode, Type = EnTipologiaInterventi.NonDefinito, Opened = r.Started ?? r.Date, Closed = r.Ended,
                    Description = $"Riparazione {r.IdCommessa} - {S.RepairTypes.FirstOrDefault(t => t.Code == r.Type)?.Descrizione}", Note = r.Note,
                    Resources = r.Participants.Select(p => p.User).Prepend(r.Technician).ToList(), Works = r.Works.Select(w => w.DescrizioneSintetica).ToList()
                });
                var rows = calls.Concat(visits).Concat(inspections).Concat(repairs).Concat(S.PastInterventions.Where(p => Store.Same(p.ElevatorCode, codImpianto)))
                    .Where(p => !kinds.TryGetValue(typeSearch ?? "", out var kind) || p.Type == kind)
                    .Where(p => (dateLastUpdate == null || (p.Closed ?? p.Opened) > dateLastUpdate) && Store.Matches(search, p.Description, p.ClosingDescription, p.Note))
                    .OrderByDescending(p => p.Closed ?? p.Opened).Skip(Math.Max(index, 0));
                if (top > 0) rows = rows.Take(top);
                return R(EnResultsType.OK, rows.Select(p => new Lista_Intervento_Item
                {
                    Descrizione = p.Description, TipoIntervento = p.Type, TipoIntervento_String = p.Type.ToString(), Date = p.Closed ?? p.Opened,
                    DataApertura_String = "Aperto il " + When(p.Opened), DataChiusura_String = p.Closed == null ? null : "Chiuso il " + When(p.Closed),
                    DescrizioneChiusura = p.ClosingDescription, DettaglioRisorse = Names(p.Resources, out var names), Risorse = names, LavoriEseguiti = p.Works, Note = p.Note
                }).ToList());
            }
        }

        /// <summary>How many articles of the intervention are confirmed.</summary>
        public Results Get_TotaleArticoliSalvati(string deviceId, string ditta, int? Anno, int? NumeroChiamata, string IdCommessa, string CodiceImpianto, int? DataVisita, string TipoVisita)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var key = InterventionKey.Of(Anno, NumeroChiamata, IdCommessa, CodiceImpianto, DataVisita, TipoVisita);
                return R(EnResultsType.OK, S.InterventionArticles.Count(a => a.Confirmed && a.Intervention.Is(key)));
            }
        }

        /// <summary>The confirmed articles of the intervention, in the order they were added.</summary>
        public Results Get_ElencoArticoli_Lavori(string deviceId, string ditta, string IdRisorsa, int? numeroChiamata, int? AnnoChiamata, int? DataVisita, string TipoVisita, string CodiceImpianto, string IdCommessa)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var key = InterventionKey.Of(AnnoChiamata, numeroChiamata, IdCommessa, CodiceImpianto, DataVisita, TipoVisita);
                return R(EnResultsType.OK, S.InterventionArticles.Where(a => a.Confirmed && a.Intervention.Is(key)).Select((a, i) => new ArticoloInterventi
                {
                    id = a.Id, CodeImpianto = CodiceImpianto, Data = InterventionKey.Day(a.When).Value, NProgr = numeroChiamata ?? 0, NRiga = i + 1, FamigliaArticolo = a.Family,
                    CodiceArticolo = a.Code, Descrizione = a.Description, Quantita = a.Quantity, MagazzinoPerScarico = a.Warehouse ?? 0
                }).ToList());
            }
        }

        /// <summary>
        /// Confirms the articles sent (by their id, else by family and code) on the intervention: each
        /// leaves its warehouse. One of another intervention, or more than its warehouse holds, refuses them all.
        /// </summary>
        public Results Set_Interventi_MaterialiUtilizzati(string deviceId, string idRisorsaCollegata, string ditta, int? numeroChiamata, int? annoChiamata, int? DataVisita, string tipovisita, string CodiceImpianto, string IdCommessa, string codiceMagazzinoPerScaricoIntervento, List<ArticoloLetto_ListItem> Articoli)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var key = InterventionKey.Of(annoChiamata, numeroChiamata, IdCommessa, CodiceImpianto, DataVisita, tipovisita);
                var lines = (Articoli ?? new List<ArticoloLetto_ListItem>()).Select(l => S.InterventionArticles.FirstOrDefault(a => a.Intervention.Is(key) && !a.Confirmed
                    && (a.Id == l.Id || Store.Same(a.Family, l.Famiglia) && Store.Same(a.Code, l.Code)))).ToList();
                if (lines.Count == 0 || lines.Contains(null)) return R(EnResultsType.Error, null, "Articoli non presenti sull'intervento");
                foreach (var taken in lines.Where(a => a.Warehouse != null).GroupBy(a => (S.ArticleOf(a.Family, a.Code), a.Warehouse.Value)))
                    if (taken.Key.Item1 == null || taken.Sum(a => a.Quantity) > taken.Key.Item1.Stock.GetValueOrDefault(taken.Key.Value))
                        return R(EnResultsType.Error, null, $"Giacenza insufficiente: {taken.First().Family}-{taken.First().Code} nel magazzino {taken.Key.Value}");
                foreach (var a in lines.Distinct())
                {
                    a.Confirmed = true;
                    if (a.Warehouse != null) S.ArticleOf(a.Family, a.Code).Stock[a.Warehouse.Value] -= a.Quantity;
                }
                return R(EnResultsType.OK);
            }
        }

        // Who works on the intervention the key names: a call's resources, a repair's participants (its
        // owner apart); a visit or an inspection adds its branch here. work answers what to send back.
        Results Participation(string deviceId, string ditta, InterventionKey key, Func<Team, Results> work)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                Team t = null;
                if (key?.IsCall == true && S.CallOf(ditta, key.CallYear.Value, key.CallNumber.Value) is Call c)
                    t = new Team
                    {
                        Name = $"La chiamata {c.Year}/{c.Number}", Closed = Closed(c), Started = c.State == EnStatoChiamata.Avviata || c.State == EnStatoChiamata.Sospesa,
                        Assigned = () => c.Assigned, Members = () => c.Resources.Select(r => r.User), Changed = () => c.LastUpdate = DateTime.Now,
                        Assign = u => { c.Assigned = u; c.State = EnStatoChiamata.Assegnata; },
                        Join = u => c.Resources.Add(new CallResource { User = u, State = c.State == EnStatoChiamata.Avviata ? EnStatoChiamataRisorsa.Avviata : EnStatoChiamataRisorsa.Accettata }),
                        Leave = u => c.Resources.RemoveAll(r => Store.Same(r.User, u))
                    };
                else if (key?.OrderId != null && S.RepairOf(key.OrderId) is Repair r)
                    t = new Team
                    {
                        Name = "La riparazione " + r.IdCommessa, Closed = r.State == EnStatoRiparazione.Terminata || r.State == EnStatoRiparazione.Chiusa,
                        Started = r.State == EnStatoRiparazione.Iniziata || r.State == EnStatoRiparazione.Sospesa, Assigned = () => r.Technician,
                        Members = () => r.Participants.Where(p => !p.Ended).Select(p => p.User), Changed = () => r.LastUpdate = DateTime.Now, Assign = u => r.Technician = u,
                        Join = u => r.Participants.Add(new RepairParticipant { User = u }), Leave = u => r.Participants.RemoveAll(p => Store.Same(p.User, u))
                    };
                return t == null ? R(EnResultsType.NoData, null, "Intervento non trovato") : work(t);
            }
        }

        sealed class Team
        {
            public string Name;
            public bool Closed, Started;
            public Func<string> Assigned;
            public Func<IEnumerable<string>> Members;
            public Action<string> Assign, Join;
            public Func<string, int> Leave;
            public Action Changed;
        }

        static bool Closed(Call c) => c.State == EnStatoChiamata.Terminata || c.State == EnStatoChiamata.Chiusa;

        List<Risorsa> Participants(Team t) => t.Members().Select(u => S.FindUser(u)).Where(u => u != null).Select(Wire).ToList();

        IEnumerable<User> Technicians() => S.Users.Where(u => u.State == EnStatoUtente.Ready && !u.Flags.Contains("Supervisione"));

        static Risorsa Wire(User u) => new Risorsa { Id = u.Code, Descrizione = u.Description, LoginPalmare = u.Username };
    }

    public partial class ProductsService
    {
        /// <summary>
        /// Adds the article named by its code (after its family, or alone) or barcode to the intervention,
        /// unloaded from the device's unload warehouse; with the id of one of its lines, that line takes
        /// the new article and quantity instead. DataResult: the line's id.
        /// </summary>
        public Results Intervento_AggiungiArticoloLetto(string deviceId, string UserDescription, int? ProgChiamata, int? anno, int? datavisita, string tipovisita, string CodiceImpianto, string IdCommessa, byte? tipoDocumento, byte? tipoOperazione, byte? codiceCausale, byte? codiceCausaleDuplicazione, int? codiceMagazzinoScarico, int? codiceMagazzinoCarico, int sequenza, string barcodeArticolo, string codiceArticolo, string descrizioneArticolo, double quantita, string IDkey)
        {
            lock (S)
            {
                var user = S.UserOfDevice(deviceId);
                if (user == null) return NotLoggedIn();
                var key = InterventionKey.Of(anno, ProgChiamata, IdCommessa, CodiceImpianto, datavisita, tipovisita);
                if (key == null || key.IsCall && S.CallOf(null, key.CallYear.Value, key.CallNumber.Value) == null) return R(EnResultsType.NoData, null, "Intervento non trovato");
                var a = S.ArticleOf(null, codiceArticolo) ?? S.ArticleOf(null, null, barcodeArticolo);
                if (a == null) return R(EnResultsType.Error, null, $"Articolo sconosciuto: {codiceArticolo} {barcodeArticolo}");
                if (a.State == EnStatoArticolo.StatoNonUtilizzabile) return R(EnResultsType.Error, null, "Articolo non utilizzabile: " + a.Description);
                if (quantita <= 0) return R(EnResultsType.Error, null, "La quantità deve essere maggiore di zero");
                var line = S.InterventionArticles.FirstOrDefault(l => !string.IsNullOrEmpty(IDkey) && l.Id == IDkey && l.Intervention.Is(key));
                if (line == null) S.InterventionArticles.Add(line = new InterventionArticle { Id = Guid.NewGuid().ToString("N"), Intervention = key });
                int? warehouse = codiceMagazzinoScarico ?? (int.TryParse(S.ParametersOf(deviceId).FirstOrDefault(p => p.Name == "MagazzinoPerScarico")?.Value, out var w) ? w : (int?)null);
                line.Family = a.Family; line.Code = a.Code; line.Description = a.Description; line.Barcode = a.Barcode; line.Quantity = quantita;
                line.Warehouse = warehouse; line.Sequence = sequenza; line.User = user.Code; line.UserDescription = UserDescription; line.When = DateTime.Now;
                return R(EnResultsType.Success, line.Id);
            }
        }

        /// <summary>The intervention's articles still to confirm.</summary>
        public Results Get_Intervento_ElencoArticoli(string deviceId, int? ProgChiamata, int? anno, int? datavisita, string tipovisita, string CodiceImpianto, string IdCommessa)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var key = InterventionKey.Of(anno, ProgChiamata, IdCommessa, CodiceImpianto, datavisita, tipovisita);
                return R(EnResultsType.Success, S.InterventionArticles.Where(l => !l.Confirmed && l.Intervention.Is(key)).Select(Line).ToList());
            }
        }

        public Results Get_Intervento_TotaleArticoliLetti(string deviceId, string Ditta, int? ProgChiamata, int? anno, int? datavisita, string tipovisita, string CodiceImpianto, string IdCommessa)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var key = InterventionKey.Of(anno, ProgChiamata, IdCommessa, CodiceImpianto, datavisita, tipovisita);
                return R(EnResultsType.Success, S.InterventionArticles.Count(l => !l.Confirmed && l.Intervention.Is(key)));
            }
        }

        /// <summary>The intervention's line of that article.</summary>
        public Results Get_ArticoloLetto(string DeviceId, int? ProgChiamata, int? AnnoChiamata, int? DataVisita, string TipoVisita, string CodiceImpianto, string IdCommessa, string FamigliaArticolo, string CodiceArticolo)
        {
            lock (S)
            {
                if (S.UserOfDevice(DeviceId) == null) return NotLoggedIn();
                var key = InterventionKey.Of(AnnoChiamata, ProgChiamata, IdCommessa, CodiceImpianto, DataVisita, TipoVisita);
                var line = S.InterventionArticles.LastOrDefault(l => l.Intervention.Is(key) && Store.Same(l.Family, FamigliaArticolo) && Store.Same(l.Code, CodiceArticolo));
                return line == null ? R(EnResultsType.NoData, null, $"Articolo {FamigliaArticolo}-{CodiceArticolo} non presente") : R(EnResultsType.Success, Line(line));
            }
        }

        static ArticoloLetto_ListItem Line(InterventionArticle l) => new ArticoloLetto_ListItem
        {
            Id = l.Id, Famiglia = l.Family, Code = l.Code, Codice_Completo = l.Family + l.Code, Description = l.Description, Barcode = l.Barcode,
            Quantita = l.Quantity, SequenzaEsterna = l.Sequence, codiceMagazzinoScarico = l.Warehouse
        };
    }

    public partial class PostItService
    {
        public Results Get_PostIt_Elevator_List(string deviceId, string ElevatorCode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var e = S.ElevatorOf(ElevatorCode, S.Company.Codice);
                return e == null ? R(EnResultsType.NoData, null, "Impianto non trovato: " + ElevatorCode) : R(EnResultsType.OK, S.PostItsOf(e).Select(Wire).ToList());
            }
        }

        public Results Get_PostIt_Administrator_List(string deviceId, string AdministratorCode)
        {
            lock (S) return S.UserOfDevice(deviceId) == null ? NotLoggedIn() : R(EnResultsType.OK, S.AdministratorPostIts(AdministratorCode, S.Company.Codice).Select(Wire).ToList());
        }

        public Results Get_Total_PostIt_Impianti(string deviceID, string CodiceImpianto)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceID) == null) return NotLoggedIn();
                var e = S.ElevatorOf(CodiceImpianto, S.Company.Codice);
                return R(EnResultsType.OK, e == null ? 0 : S.PostItsOf(e).Count);
            }
        }

        /// <summary>A note on the elevator, written on the call (number and year) or the visit (day and type) given.</summary>
        public Results PostIt_Aggiungi(string deviceId, string codImpianto, string testo, int? progChiamata, int? annoChiamata, DateTime? dataVisita, string tipo)
        {
            lock (S)
            {
                var user = S.UserOfDevice(deviceId);
                if (user == null) return NotLoggedIn();
                var e = S.ElevatorOf(codImpianto, S.Company.Codice);
                if (e == null) return R(EnResultsType.NoData, null, "Impianto non trovato: " + codImpianto);
                if (string.IsNullOrWhiteSpace(testo)) return R(EnResultsType.Error, null, "Il testo del post-it è vuoto");
                var p = new PostIt
                {
                    Id = Guid.NewGuid().ToString("N"), CompanyCode = e.CompanyCode, ElevatorCode = e.Code, Text = testo.Trim(), CreatedBy = user.Code, Created = DateTime.Now,
                    Intervention = InterventionKey.Of(annoChiamata, progChiamata, null, e.Code, InterventionKey.Day(dataVisita), tipo)
                };
                S.PostIts.Add(p);
                return R(EnResultsType.OK);
            }
        }

        public Results PostIt_Modifica(string deviceId, string id, string testo) =>
            Change(deviceId, id, (p, user) =>
            {
                if (string.IsNullOrWhiteSpace(testo)) return "Il testo del post-it è vuoto";
                p.Text = testo.Trim();
                return null;
            });

        public Results PostIt_Evadi(string deviceId, string id) =>
            Change(deviceId, id, (p, user) =>
            {
                p.Done = DateTime.Now;
                p.DoneBy = user.Code;
                return null;
            });

        public Results PostIt_Elimina(string deviceId, string id) =>
            Change(deviceId, id, (p, user) =>
            {
                S.PostIts.Remove(p);
                return null;
            });

        // A change of a note not done yet: OK, or Error with why not.
        Results Change(string deviceId, string id, Func<PostIt, User, string> change)
        {
            lock (S)
            {
                var user = S.UserOfDevice(deviceId);
                if (user == null) return NotLoggedIn();
                var p = S.PostIts.FirstOrDefault(x => x.Id == id && x.Done == null);
                if (p == null) return R(EnResultsType.NoData, null, "Post-it non trovato: " + id);
                string refused = change(p, user);
                return refused == null ? R(EnResultsType.OK) : R(EnResultsType.Error, null, refused);
            }
        }

        PostIt_Detail Wire(PostIt p)
        {
            string by = S.FindUser(p.CreatedBy ?? "")?.Description ?? p.CreatedBy;
            return new PostIt_Detail { Id = p.Id, Text = p.Text, FullText = p.Text, SubText = $"{by} - {p.Created:dd/MM/yyyy HH:mm}", CreatedBy = by, DateCreated = p.Created };
        }
    }

    public partial class ImpiantiService
    {
        public Results Get_CausaleFermoImpianto(string deviceId, string ditta)
        {
            lock (S) return S.UserOfDevice(deviceId) == null ? NotLoggedIn() : R(EnResultsType.Corretto, S.StopCauses.ToList());
        }

        /// <summary>Stops a running elevator from DataOraInizio for a known cause; nothing changes otherwise (the operation answers nothing).</summary>
        public void Set_FermaImpianto(string deviceId, string Ditta, string Note, DateTime DataOraInizio, string CausaleKey, string idRisorsaCollegata, string CodiceImpianto, string idCommessa, int? ChiamataAnno, int? ChiamataNumero, string TipoVis, DateTime? DataVisita)
        {
            lock (S)
            {
                var user = S.UserOfDevice(deviceId);
                var e = S.ElevatorOf(CodiceImpianto, Ditta);
                if (user == null || e == null || S.StopOf(e) != null || !S.StopCauses.Any(c => Store.Same(c.Code, CausaleKey))) return;
                S.ElevatorStops.Add(new ElevatorStop
                {
                    Id = Guid.NewGuid().ToString("N"), CompanyCode = e.CompanyCode, ElevatorCode = e.Code, Cause = CausaleKey.Trim(), Note = Note, Start = DataOraInizio,
                    SetBy = user.Code, SetAt = DateTime.Now, Intervention = InterventionKey.Of(ChiamataAnno, ChiamataNumero, idCommessa, e.Code, InterventionKey.Day(DataVisita), TipoVis)
                });
            }
        }

        /// <summary>Ends the elevator's stop at DataAttivazioneImpianto (now when null).</summary>
        public void Set_FineFermoImpianto(string deviceId, string Ditta, string idRisorsaCollegata, string CodiceImpianto, DateTime? DataAttivazioneImpianto, string idCommessa, int? ChiamataAnno, int? ChiamataNumero, string TipoVis, DateTime? DataVisita)
        {
            lock (S)
            {
                var user = S.UserOfDevice(deviceId);
                var e = S.ElevatorOf(CodiceImpianto, Ditta);
                var stop = user == null || e == null ? null : S.StopOf(e);
                if (stop == null) return;
                stop.End = DataAttivazioneImpianto ?? DateTime.Now;
                stop.EndedBy = user.Code;
            }
        }

        // The elevator's state as its detail carries it: the stop under way, else running since the last one.
        ImpiantoFermo StopState(Elevator e)
        {
            var stop = S.StopOf(e);
            if (stop == null)
            {
                var last = S.ElevatorStops.Where(s => Store.Same(s.ElevatorCode, e.Code) && Store.Same(s.CompanyCode, e.CompanyCode)).OrderBy(s => s.End).LastOrDefault();
                return new ImpiantoFermo { Stato = EnStatoImpianto.Attivo, StatoBool = true, Stato_Descrizione = "Attivo", CausaleFermo = new CausaleFermoImpianto(), dataOraFineFermo = last?.End };
            }
            return new ImpiantoFermo
            {
                Stato = EnStatoImpianto.Fermo, Stato_Descrizione = "Fermo", NoteBloccoImpianto = stop.Note, DataOraInizioFermo = stop.Start, DataEOraFermoImpianto = stop.SetAt,
                CausaleFermo = S.StopCauses.FirstOrDefault(c => Store.Same(c.Code, stop.Cause)), ImpostatoDaUtente = S.FindUser(stop.SetBy ?? "")?.Description,
                TotaleMinutiFermo = ((int)(DateTime.Now - stop.Start).TotalMinutes).ToString()
            };
        }
    }

    public partial class TempiRisorseService
    {
        /// <summary>The time entries of idRisorsa on the intervention.</summary>
        public Results Get_TempiRisorse_Interventi(string deviceId, string idRisorsa, int? ChiamataAnno, int? ChiamataProg, int? DataVisita, string TipoVisita, string ImpiantoVisita, string IdCommessa)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var key = InterventionKey.Of(ChiamataAnno, ChiamataProg, IdCommessa, ImpiantoVisita, DataVisita, TipoVisita);
                return R(EnResultsType.InfoMessage, S.TimeEntries.Where(t => Store.Same(t.User, idRisorsa) && key != null && key.Is(t.Intervention)).OrderBy(t => t.Start).Select(Wire).ToList());
            }
        }

        /// <summary>
        /// Success when no entry of idRisorsa but the one being edited overlaps DataDa-DataA, else Error naming
        /// it. The entry being edited (the request names none) is the one that keeps its start or its end.
        /// </summary>
        public Results IsTempiSovrapposti(string deviceID, string idRisorsa, DateTime? DataDa, DateTime? DataA)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceID) == null) return NotLoggedIn();
                var other = Overlapping(idRisorsa, DataDa, DataA, t => t.Start != DataDa && t.End != DataA);
                return other == null ? R(EnResultsType.Success) : R(EnResultsType.Error, null, Overlap(other));
            }
        }

        /// <summary>Changes the entry's start, end and note: Ok, or Error when it would end before it starts or overlap another.</summary>
        public Results Set_Edit_TempiRisorse_Interventi(string deviceId, string idRisorsa, string IdTempoRisorsa, DateTime? DataInizio, DateTime? DataFine, string Note)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var entry = S.TimeEntries.FirstOrDefault(t => t.Id == IdTempoRisorsa && Store.Same(t.User, idRisorsa));
                if (entry == null) return R(EnResultsType.NoData, null, "Tempo non trovato: " + IdTempoRisorsa);
                if (DataInizio == null || DataFine < DataInizio) return R(EnResultsType.Error, null, "La fine precede l'inizio");
                var other = Overlapping(idRisorsa, DataInizio, DataFine, t => t != entry);
                if (other != null) return R(EnResultsType.Error, null, Overlap(other));
                entry.Start = DataInizio.Value;
                entry.End = DataFine;
                entry.Note = Note;
                return R(EnResultsType.Ok);
            }
        }

        public Results Delete_TempiRisorsa_Intevento(string deviceID, string idRisorsa, string IdTempoRisorsa)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceID) == null) return NotLoggedIn();
                return S.TimeEntries.RemoveAll(t => t.Id == IdTempoRisorsa && Store.Same(t.User, idRisorsa)) == 0
                    ? R(EnResultsType.NoData, null, "Tempo non trovato: " + IdTempoRisorsa) : R(EnResultsType.Success);
            }
        }

        // The first entry of user (among those that count) that shares some time with from-to.
        TimeEntry Overlapping(string user, DateTime? from, DateTime? to, Func<TimeEntry, bool> counts) =>
            S.TimeEntries.Where(t => Store.Same(t.User, user) && counts(t)).OrderBy(t => t.Start)
                .FirstOrDefault(t => (to == null || t.Start < to) && (t.End == null || from == null || t.End > from));

        string Overlap(TimeEntry t) => $"Si sovrappone a {S.ActivityTypeOf(t.Activity)?.Description ?? t.Activity} del {t.Start:dd/MM/yyyy} dalle {t.Start:HH:mm}" + (t.End == null ? "" : $" alle {t.End:HH:mm}");
    }

    public partial class UsersService
    {
        /// <summary>Where the user's phone is; the app sends the numbers in its own culture ("45,46" or "45.46").</summary>
        public Results Set_GPSPosition(string deviceId, string user, string latitude, string longitude, DateTime dataRilevazione)
        {
            static double? Number(string s) => double.TryParse((s ?? "").Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : (double?)null;
            lock (S)
            {
                var me = S.UserOfDevice(deviceId);
                if (me == null) return NotLoggedIn();
                double? lat = Number(latitude), lon = Number(longitude);
                if (lat == null || lon == null) return R(EnResultsType.Error, null, $"Posizione non valida: {latitude} {longitude}");
                S.Positions.Add(new PhonePosition { DeviceId = deviceId, User = me.Code, Latitude = lat.Value, Longitude = lon.Value, When = dataRilevazione });
                return R(EnResultsType.Success);
            }
        }
    }
}
