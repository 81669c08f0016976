// The weekly time sheet (Attivita_* on the Interventi service, the lists and totals of
// TempiRisorse), the clockings (Timbratura_*) and the technicians a supervisor follows, over
// Store.TimeEntries, Store.ClockIns, Store.ActivityTypes and Store.Supervisions. Codes are those
// the app's wrappers check: OK (Client_Interventi, Client_Risorse), Invalid for a refused start,
// InfoMessage (Client_TempiRisorse lists), Warning for a refused shift start or end (shown to the user).
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class InterventiService
    {
        /// <summary>The activities the time sheet offers.</summary>
        public Results Attivita_Elenco(string deviceId, string idRisorsaCollegata, string ditta)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.OK, S.ActivityTypes.Where(a => a.Listed).Select(a => new Lista_Attivita_Item { Codice = a.Code, Descrizione = a.Description, CompanyCode = ditta }).ToList());
            }
        }

        /// <summary>The activity idRisorsaCollegata is working on; NoData when none runs.</summary>
        public Results Attivita_LastDetail(string deviceId, string idRisorsaCollegata, string ditta)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var running = S.TimeEntries.LastOrDefault(t => t.User == idRisorsaCollegata && t.End == null);
                return running == null ? R(EnResultsType.NoData, null, "Nessuna attività in corso") : R(EnResultsType.OK, Detail(running));
            }
        }

        /// <summary>Starts a time entry on the activity; refused (Invalid) for an unknown activity or while another runs.</summary>
        public Results Attivita_Inizia(string deviceId, string idRisorsaCollegata, string ditta, string codeAttivita)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var type = S.ActivityTypeOf(codeAttivita);
                if (type == null || !type.Listed) return R(EnResultsType.Invalid, null, "Attività sconosciuta: " + codeAttivita);
                var running = S.TimeEntries.LastOrDefault(t => t.User == idRisorsaCollegata && t.End == null);
                if (running != null) return R(EnResultsType.Invalid, null, $"L'attività {S.ActivityTypeOf(running.Activity)?.Description} è già in corso dalle {running.Start:HH:mm}");
                var entry = new TimeEntry { Id = Guid.NewGuid().ToString("N"), User = idRisorsaCollegata, Activity = type.Code, Start = DateTime.Now };
                S.TimeEntries.Add(entry);
                return R(EnResultsType.OK, Detail(entry));
            }
        }

        /// <summary>Ends the running time entry of that activity.</summary>
        public Results Attivita_Fine(string deviceId, string idRisorsaCollegata, string ditta, string codeAttivita)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var running = S.TimeEntries.LastOrDefault(t => t.User == idRisorsaCollegata && t.End == null && Store.Same(t.Activity, codeAttivita));
                if (running == null) return R(EnResultsType.NoData, null, "Nessuna attività in corso: " + codeAttivita);
                running.End = DateTime.Now;
                return R(EnResultsType.OK, Detail(running));
            }
        }

        AttivitaDetail Detail(TimeEntry t) => new AttivitaDetail
        {
            Id = t.Id, IdAttivita = t.Activity, DescrizioneAttivita = S.ActivityTypeOf(t.Activity)?.Description, DataInizio = t.Start, Note = t.Note
        };
    }

    public partial class TempiRisorseService
    {
        /// <summary>The time entries of idRisorsa from the day dataInizio to the day DataFine (either end open when null).</summary>
        public Results Get_TempiRisorseElenco(string deviceId, string idRisorsa, DateTime? dataInizio, DateTime? DataFine)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.InfoMessage, S.TimeEntries
                    .Where(t => t.User == idRisorsa && (dataInizio == null || t.Start.Date >= dataInizio.Value.Date) && (DataFine == null || t.Start.Date <= DataFine.Value.Date))
                    .OrderBy(t => t.Start).Select(Wire).ToList());
            }
        }

        /// <summary>The minutes idRisorsa worked on that day (a running entry counts until now).</summary>
        public Results Get_TotTempiSingoloGiorno(string deviceId, string idRisorsa, DateTime? data)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.InfoMessage, S.TimeEntries.Where(t => t.User == idRisorsa && t.Start.Date == data?.Date).Sum(t => t.Minutes));
            }
        }

        /// <summary>One row per day of date's month on which idRisorsa has time entries: Data the day, DurataMovimento its minutes.</summary>
        public Results Get_TotTempiMese(string deviceId, string idRisorsa, DateTime date)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.InfoMessage, S.TimeEntries
                    .Where(t => t.User == idRisorsa && t.Start.Year == date.Year && t.Start.Month == date.Month)
                    .GroupBy(t => t.Start.Date).OrderBy(g => g.Key)
                    .Select(g => new TempiRisorse { IdRisorsa = idRisorsa, Data = g.Key, DataInizio = g.Key, DurataMovimento = g.Sum(t => t.Minutes) }).ToList());
            }
        }

        TempiRisorse Wire(TimeEntry t)
        {
            var type = S.ActivityTypeOf(t.Activity);
            return new TempiRisorse
            {
                Id = t.Id, IdRisorsa = t.User, Data = t.Start.Date, DataInizio = t.Start, DataFine = t.End, DurataMovimento = t.Minutes, Note = t.Note,
                TipologiaTempo = t.Activity, TipoLavoro_string = type?.Description, Stato_string = t.End == null ? "In corso" : "Terminato",
                AttivitaEAssenze = type?.ToWire() ?? new EleTabTrAttivitaEAssenze { TaId = t.Activity, TaDescrizione = t.Activity }
            };
        }

        // The clockings. The app sends the logged-in user's code as idRisorsa.

        public Results Timbratura_InizioTurno(string deviceId, string idRisorsa, string username) =>
            ClockIn(deviceId, idRisorsa, a => a.ShiftStart, user => S.ShiftOpen(user) ? $"Turno già iniziato il {S.LastClockIn(user).DataInizio:dd/MM/yyyy} alle {S.LastClockIn(user).DataInizio:HH:mm}" : null);

        public Results Timbratura_FineTurno(string deviceId, string idRisorsa, string username) =>
            ClockIn(deviceId, idRisorsa, a => a.ShiftEnd, user => !S.ShiftOpen(user) ? "Nessun turno iniziato" : OnBreak(user) ? "Terminare prima la pausa pranzo" : null);

        public Results Timbratura_InizioPausaPranzo(string deviceId, string idRisorsa, string username) =>
            ClockIn(deviceId, idRisorsa, a => a.LunchStart == true, user => !S.ShiftOpen(user) ? "Nessun turno iniziato" : OnBreak(user) ? "Pausa pranzo già iniziata" : null);

        public Results Timbratura_FinePausaPranzo(string deviceId, string idRisorsa, string username) =>
            ClockIn(deviceId, idRisorsa, a => a.LunchStart == false, user => !OnBreak(user) ? "Nessuna pausa pranzo iniziata" : null);

        /// <summary>Marks today's trip of that type (once a day).</summary>
        public Results Timbratura_SegnaTrasferta(string deviceId, string idRisorsa, string username, int TipoTrasferta) =>
            ClockIn(deviceId, idRisorsa, a => a.Trip == TipoTrasferta, user => S.ClockInsToday(user, a => a.Trip == TipoTrasferta).Any() ? "Trasferta già segnata" : null);

        /// <summary>Removes today's trip of that type, if any.</summary>
        public Results Timbratura_EliminaTrasferta(string deviceId, string idRisorsa, string username, int TipoTrasferta)
        {
            lock (S)
            {
                string user = string.IsNullOrEmpty(idRisorsa) ? S.UserOfDevice(deviceId)?.Code : idRisorsa;
                if (user == null) return NotLoggedIn();
                var trips = S.ClockInsToday(user, a => a.Trip == TipoTrasferta);
                S.ClockIns.RemoveAll(trips.Contains);
                return R(EnResultsType.Success, trips.Count);
            }
        }

        /// <summary>
        /// Today's clockings of a kind, as time entries: trips of TipoTrasferta when given, else lunch-break
        /// (pausaPranzo) or shift clockings, starts (inizio) or the ends after the last start.
        /// </summary>
        public Results Timbratura_EsisteTurno(string deviceId, string idRisorsa, string username, bool? pausaPranzo, bool? inizio, int? TipoTrasferta)
        {
            lock (S)
            {
                string user = string.IsNullOrEmpty(idRisorsa) ? S.UserOfDevice(deviceId)?.Code : idRisorsa;
                if (user == null) return NotLoggedIn();
                Func<ActivityType, bool> start = a => pausaPranzo == true ? a.LunchStart == true : a.ShiftStart;
                Func<ActivityType, bool> end = a => pausaPranzo == true ? a.LunchStart == false : a.ShiftEnd;
                List<Timbratura> rows;
                if (TipoTrasferta != null) rows = S.ClockInsToday(user, a => a.Trip == TipoTrasferta);
                else if (inizio != false) rows = S.ClockInsToday(user, start);
                else
                {
                    var lastStart = S.ClockInsToday(user, start).Select(t => t.DataInizio).DefaultIfEmpty().Max();
                    rows = S.ClockInsToday(user, end).Where(t => t.DataInizio >= lastStart).ToList();
                }
                return R(EnResultsType.InfoMessage, rows.Select(t => new TempiRisorse
                {
                    Id = t.Id, IdRisorsa = t.IDRisorsa, Data = t.Data, DataInizio = t.DataInizio ?? DateTime.MinValue, DataFine = t.DataFine, DurataMovimento = t.DurataMovimento,
                    TipologiaTempo = t.ID_Attivita, TipoLavoro_string = t.DescrizioneAttivita, AttivitaEAssenze = S.ActivityTypeOf(t.ID_Attivita)?.ToWire()
                }).ToList());
            }
        }

        /// <summary>DataResult: whether an activity type is set up for that trip type, lunch-break start or end, shift start or end.</summary>
        public Results Get_EsisteParametriAttivita(string deviceId, int? TipoTrasferimento, bool? InizioPausa, bool? InizioTurno)
        {
            lock (S) return R(EnResultsType.Success, S.ActivityTypes.Any(a => (TipoTrasferimento == null || a.Trip == TipoTrasferimento)
                && (InizioPausa == null || a.LunchStart == InizioPausa) && (InizioTurno == null || (InizioTurno.Value ? a.ShiftStart : a.ShiftEnd))));
        }

        bool OnBreak(string user) => S.ClockInsToday(user, a => a.LunchStart != null).OrderBy(t => t.DataInizio).ThenBy(t => t.Sequenza).LastOrDefault() is Timbratura t
            && S.ActivityTypeOf(t.ID_Attivita).LunchStart == true;

        /// <summary>Stores a clocking of the type that fits, unless refused (the refusal's text, shown as a Warning).</summary>
        Results ClockIn(string deviceId, string idRisorsa, Func<ActivityType, bool> fits, Func<string, string> refusal)
        {
            lock (S)
            {
                string user = string.IsNullOrEmpty(idRisorsa) ? S.UserOfDevice(deviceId)?.Code : idRisorsa;
                if (user == null) return NotLoggedIn();
                var type = S.ActivityTypes.FirstOrDefault(fits);
                if (type == null) return R(EnResultsType.Warning, null, "Timbratura non prevista");
                string refused = refusal(user);
                if (refused != null) return R(EnResultsType.Warning, null, refused);
                var now = DateTime.Now;
                var row = new Timbratura
                {
                    Id = Guid.NewGuid().ToString("N"), IDRisorsa = user, Data = now.Date, DataInizio = now, ID_Attivita = type.Code, Index_Attivita = type.Index,
                    DescrizioneAttivita = type.Description, Sequenza = S.ClockIns.Count(t => t.IDRisorsa == user && t.Data == now.Date) + 1,
                    TurnoIniziato = type.ShiftStart || (!type.ShiftEnd && S.ShiftOpen(user))
                };
                S.ClockIns.Add(row);
                return R(EnResultsType.Success, row);
            }
        }
    }

    public partial class RisorseService
    {
        /// <summary>The technicians the supervisor user (the device's user when empty) follows, whose name holds filter.</summary>
        public Results Get_List_RisorseSupervisore(string deviceId, string CustomerCode, string user, string filter)
        {
            lock (S)
            {
                string supervisor = string.IsNullOrEmpty(user) ? S.UserOfDevice(deviceId)?.Code : user;
                if (supervisor == null || S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.OK, S.Supervisions.Where(s => s.Supervisor == supervisor).Select(s => S.FindUser(s.Technician))
                    .Where(u => u != null && Store.Matches(filter, u.Description, u.Code)).Select(u =>
                    {
                        var last = S.LastClockIn(u.Code);
                        return new Lista_Risorse_Supervisore
                        {
                            Id = u.Code, NomeCompleto = u.Description, IdRisorsa_Responsabile = supervisor, Stato = S.ShiftOpen(u.Code) ? "In turno" : "Fuori turno",
                            UltimoEvento = last == null ? null : $"{last.DescrizioneAttivita} {last.DataInizio ?? last.Data:dd/MM/yyyy HH:mm}",
                            ElencoInterventi = new List<Risorse_Supervisore_TipoEvento>(), ElencoInterventiDescription = new List<string>()
                        };
                    }).ToList());
            }
        }
    }
}
