// The rows of what every intervention shares (calls now; repairs, visits and inspections use the same
// keys): the articles used on an intervention, the post-it notes of the elevators and administrators,
// the stops of the elevators with their causes, the past interventions of the elevators (the history
// before the calls in Store.Calls), the positions the phones sent, and which intervention a time entry
// was spent on (TimeEntry is Store.Times.cs's).
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class Store
    {
        // From the seed.
        public List<PostIt> PostIts { get; set; } = new List<PostIt>();
        public List<CausaleFermoImpianto> StopCauses { get; set; } = new List<CausaleFermoImpianto>();
        public List<ElevatorStop> ElevatorStops { get; set; } = new List<ElevatorStop>();
        public List<PastIntervention> PastInterventions { get; set; } = new List<PastIntervention>();

        // What the app sent.
        public List<InterventionArticle> InterventionArticles { get; set; } = new List<InterventionArticle>();
        public List<PhonePosition> Positions { get; set; } = new List<PhonePosition>();

        /// <summary>The elevator's notes not done yet, newest first.</summary>
        public List<PostIt> PostItsOf(Elevator e) =>
            PostIts.Where(p => p.Done == null && Same(p.ElevatorCode, e.Code) && Same(p.CompanyCode, e.CompanyCode)).OrderByDescending(p => p.Created).ToList();

        /// <summary>The administrator's notes not done yet, newest first.</summary>
        public List<PostIt> AdministratorPostIts(string administrator, string company) =>
            PostIts.Where(p => p.Done == null && Same(p.AdministratorCode, administrator) && Same(p.CompanyCode, company)).OrderByDescending(p => p.Created).ToList();

        /// <summary>The notes of the elevator (null: none), as the details of its interventions carry them.</summary>
        public List<PostIt_Detail> PostItDetails(Elevator e) => Details(e == null ? new List<PostIt>() : PostItsOf(e));

        public static List<PostIt_Detail> Details(IEnumerable<PostIt> notes) => notes.Select(p => new PostIt_Detail { Id = p.Id, Text = p.Text, FullText = p.Text, DateCreated = p.Created }).ToList();

        /// <summary>The elevator's stop under way, or null when it runs.</summary>
        public ElevatorStop StopOf(Elevator e) =>
            ElevatorStops.FirstOrDefault(s => s.End == null && Same(s.ElevatorCode, e.Code) && Same(s.CompanyCode, e.CompanyCode));

        /// <summary>The last position the user's phone sent, or null.</summary>
        public PhonePosition PositionOf(string user) => Positions.Where(p => Same(p.User, user)).OrderBy(p => p.When).LastOrDefault();
    }

    /// <summary>
    /// Which intervention a row belongs to: a call by its year and number, a repair by its order, a
    /// maintenance visit or inspection by its elevator, day (yyyyMMdd) and type.
    /// </summary>
    public class InterventionKey
    {
        public int? CallYear { get; set; }
        public int? CallNumber { get; set; }
        public string OrderId { get; set; }
        public string ElevatorCode { get; set; }
        public int? VisitDay { get; set; }
        public string VisitType { get; set; }

        public bool IsCall => CallYear > 0 && CallNumber > 0;

        /// <summary>The key the app's arguments name, or null when they name none.</summary>
        public static InterventionKey Of(int? year, int? number, string order, string elevator, int? visitDay, string visitType)
        {
            if (year > 0 && number > 0) return new InterventionKey { CallYear = year, CallNumber = number };
            if (!string.IsNullOrWhiteSpace(order)) return new InterventionKey { OrderId = order.Trim() };
            if (visitDay > 0 && !string.IsNullOrWhiteSpace(elevator)) return new InterventionKey { ElevatorCode = elevator.Trim(), VisitDay = visitDay, VisitType = visitType?.Trim() };
            return null;
        }

        public static int? Day(DateTime? d) => d == null ? (int?)null : Store.DateInt(d.Value);

        public bool Is(InterventionKey k)
        {
            if (k == null) return false;
            if (IsCall || k.IsCall) return CallYear == k.CallYear && CallNumber == k.CallNumber;
            if (OrderId != null || k.OrderId != null) return Store.Same(OrderId, k.OrderId);
            return Store.Same(ElevatorCode, k.ElevatorCode) && VisitDay == k.VisitDay && Store.Same(VisitType, k.VisitType);
        }
    }

    /// <summary>An article used on an intervention: to confirm, or Confirmed (saved with the intervention, its quantity out of Warehouse).</summary>
    public class InterventionArticle
    {
        public string Id { get; set; }
        public InterventionKey Intervention { get; set; }
        public string Family { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Barcode { get; set; }
        public double Quantity { get; set; }
        /// <summary>The warehouse it is unloaded from: the device's own unload warehouse (Page_Utente), when set.</summary>
        public int? Warehouse { get; set; }
        public int Sequence { get; set; }
        public string User { get; set; }
        public string UserDescription { get; set; }
        public DateTime When { get; set; }
        public bool Confirmed { get; set; }
    }

    /// <summary>A note on an elevator (or on an administrator), until it is done.</summary>
    public class PostIt
    {
        public string Id { get; set; }
        public string CompanyCode { get; set; }
        public string ElevatorCode { get; set; }
        public string AdministratorCode { get; set; }
        public string Text { get; set; }
        public string CreatedBy { get; set; }
        public DateTime Created { get; set; }
        /// <summary>The intervention it was written on, if any.</summary>
        public InterventionKey Intervention { get; set; }
        public DateTime? Done { get; set; }
        public string DoneBy { get; set; }
    }

    /// <summary>A stop of an elevator: from Start (set by SetBy at SetAt) to End, while End is null it stands still.</summary>
    public class ElevatorStop
    {
        public string Id { get; set; }
        public string CompanyCode { get; set; }
        public string ElevatorCode { get; set; }
        public string Cause { get; set; }
        public string Note { get; set; }
        public DateTime Start { get; set; }
        public string SetBy { get; set; }
        public DateTime SetAt { get; set; }
        /// <summary>The intervention it was set or ended on, if any.</summary>
        public InterventionKey Intervention { get; set; }
        public DateTime? End { get; set; }
        public string EndedBy { get; set; }
    }

    /// <summary>An intervention done on an elevator before those of Store.Calls, MaintenanceVisits, Inspections and Repairs.</summary>
    public class PastIntervention
    {
        public string CompanyCode { get; set; }
        public string ElevatorCode { get; set; }
        public EnTipologiaInterventi Type { get; set; }
        public DateTime Opened { get; set; }
        public DateTime? Closed { get; set; }
        public string Description { get; set; }
        public string ClosingDescription { get; set; }
        /// <summary>The user codes of who worked on it.</summary>
        public List<string> Resources { get; set; } = new List<string>();
        public List<string> Works { get; set; } = new List<string>();
        public string Note { get; set; }
    }

    /// <summary>Where a user's phone was (Set_GPSPosition).</summary>
    public class PhonePosition
    {
        public string DeviceId { get; set; }
        public string User { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTime When { get; set; }
    }

    public partial class TimeEntry
    {
        /// <summary>The intervention the time was spent on, if any.</summary>
        public InterventionKey Intervention { get; set; }
    }
}
