// The rows of the time sheet, the clockings and supervision: the activity types (the time sheet's
// activities and the kinds of clocking: shift, lunch break, trips), each technician's time entries
// (TimeEntries, the TempiRisorse rows; the times of an intervention can be kept here too, with
// properties of their own in another file: TimeEntry is partial) and which technicians each
// supervisor follows. The clockings themselves are Store.ClockIns (Store.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class Store
    {
        public List<ActivityType> ActivityTypes { get; set; } = new List<ActivityType>();
        public List<TimeEntry> TimeEntries { get; set; } = new List<TimeEntry>();
        public List<Supervision> Supervisions { get; set; } = new List<Supervision>();

        public ActivityType ActivityTypeOf(string code) => ActivityTypes.FirstOrDefault(a => Same(a.Code, code));

        /// <summary>The user's last clocking, in the order Get_UltimaTimbraturaInserita reads them.</summary>
        public Timbratura LastClockIn(string user) =>
            ClockIns.Where(t => t.IDRisorsa == user).OrderBy(t => t.DataInizio ?? t.Data).ThenBy(t => t.Sequenza).LastOrDefault();

        public bool ShiftOpen(string user) => LastClockIn(user)?.TurnoIniziato == true;

        /// <summary>The user's clockings of today whose type fits.</summary>
        public List<Timbratura> ClockInsToday(string user, Func<ActivityType, bool> fits) =>
            ClockIns.Where(t => t.IDRisorsa == user && t.Data == DateTime.Today && ActivityTypeOf(t.ID_Attivita) is ActivityType a && fits(a)).ToList();
    }

    public partial class ActivityType
    {
        public string Code { get; set; }
        /// <summary>The type's kind as the app tests it (TaIndex: CHIAM, VISMA, ASSVI, RIPAR are interventions).</summary>
        public string Index { get; set; }
        public string Description { get; set; }
        public bool ShiftStart { get; set; }
        public bool ShiftEnd { get; set; }
        /// <summary>True for the start of the lunch break, false for its end; null for other types.</summary>
        public bool? LunchStart { get; set; }
        /// <summary>The trip type (1 under 30 km, 2 from 30 to 60, 3 over 60) a trip clocking marks.</summary>
        public int? Trip { get; set; }
        /// <summary>Offered in the time sheet's list of activities (Attivita_Elenco).</summary>
        public bool Listed { get; set; }

        public EleTabTrAttivitaEAssenze ToWire() => new EleTabTrAttivitaEAssenze
        {
            TaId = Code, TaIndex = Index, TaDescrizione = Description, VoceInizioTurno = ShiftStart, VoceFineTurno = ShiftEnd
        };
    }

    /// <summary>A stretch of work of a technician on an activity; End is null while it runs.</summary>
    public partial class TimeEntry : IJsonOnDeserialized
    {
        public string Id { get; set; }
        public string User { get; set; }
        public string Activity { get; set; }
        public DateTime Start { get; set; }
        public DateTime? End { get; set; }
        public string Note { get; set; }
        /// <summary>In seed.json, the day as days before the server's start (so this week and month have entries), with From and To the times of day.</summary>
        public int? DaysAgo { get; set; }
        public TimeSpan? From { get; set; }
        public TimeSpan? To { get; set; }

        public int Minutes => (int)((End ?? DateTime.Now) - Start).TotalMinutes;

        public void OnDeserialized()
        {
            if (DaysAgo == null) return;
            var day = DateTime.Today.AddDays(-DaysAgo.Value);
            Start = day + (From ?? TimeSpan.Zero);
            End = To == null ? (DateTime?)null : day + To.Value;
            DaysAgo = null;
            From = To = null;
        }
    }

    public class Supervision
    {
        public string Supervisor { get; set; }
        public string Technician { get; set; }
    }
}
