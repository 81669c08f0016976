// The maintenance visits (J12, J13): each technician's visits on the shared elevators, the scheduled
// ones (some in a round, from which the technician starts them) and those under way or done, with the
// works, attachments, suggestion and signature recorded on them; the visit types; the elevators'
// conformity certificates and their last inspection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class Store
    {
        public List<TipoVisitaManutenzione> MaintenanceVisitTypes { get; set; } = new List<TipoVisitaManutenzione>();
        public List<MaintenanceVisit> MaintenanceVisits { get; set; } = new List<MaintenanceVisit>();
        public List<ElevatorCertificate> ConformityCertificates { get; set; } = new List<ElevatorCertificate>();
        public List<LastInspection> LastInspections { get; set; } = new List<LastInspection>();
        /// <summary>User codes whose visit list the company is still preparing (VisiteManutenzioneInLoading).</summary>
        public List<string> VisitsInPreparation { get; set; } = new List<string>();
        /// <summary>The visit (Id) each device last opened: the one a change of elevator, which names only day and type, is about.</summary>
        public Dictionary<string, int> VisitOpened { get; set; } = new Dictionary<string, int>();

        public TipoVisitaManutenzione VisitTypeOf(string code) => MaintenanceVisitTypes.FirstOrDefault(t => Same(t.Code, code));

        /// <summary>The visit of that elevator on that day of that type, or the scheduled one with that row id.</summary>
        public MaintenanceVisit VisitOf(string company, string elevator, DateTime? date, string type, string idRiga = null) =>
            MaintenanceVisits.FirstOrDefault(v => !string.IsNullOrEmpty(idRiga) ? Same(v.IdRiga, idRiga)
                : Same(v.ElevatorCode, elevator) && (string.IsNullOrEmpty(company) || Same(v.CompanyCode, company)) && v.Date.Date == date?.Date && Same(v.Type, type));
    }

    public partial class MaintenanceVisit : IJsonOnDeserialized
    {
        /// <summary>The app's IDCache.</summary>
        public int Id { get; set; }
        /// <summary>The scheduled visit's row; gone once the visit starts.</summary>
        public string IdRiga { get; set; }
        public string CompanyCode { get; set; }
        public string ElevatorCode { get; set; }
        /// <summary>The user code of the technician it is assigned to.</summary>
        public string Technician { get; set; }
        /// <summary>Code of a MaintenanceVisitTypes row.</summary>
        public string Type { get; set; }
        /// <summary>The day it was done or started, or the day it is planned for.</summary>
        public DateTime Date { get; set; }
        /// <summary>In the seed: Date counted back from the server's start (negative: days ahead).</summary>
        public int? DaysAgo { get; set; }
        /// <summary>The round it belongs to while scheduled; null when it is in none.</summary>
        public string Round { get; set; }
        /// <summary>1 automatic round (planned by month), 2 manual (planned by day).</summary>
        public int RoundKind { get; set; } = 1;
        public EnStatoVisitaManutenzione State { get; set; } = EnStatoVisitaManutenzione.Associata;
        public EnStatoVisitaManutenzioneRisorsa ResourceState { get; set; } = EnStatoVisitaManutenzioneRisorsa.Nessuna;
        public string SuspensionNote { get; set; }
        public string Suggestion { get; set; }
        public string Signer { get; set; }
        public string SignatureDocumentId { get; set; }
        public string UnloadWarehouse { get; set; }
        public DateTime? End { get; set; }
        public List<Lavoro> Works { get; set; } = new List<Lavoro>();
        public List<Lavoro> SuggestedWorks { get; set; } = new List<Lavoro>();
        public List<Attachment> Attachments { get; set; } = new List<Attachment>();
        public DateTime LastUpdate { get; set; }

        public bool Scheduled => State == EnStatoVisitaManutenzione.Associata;
        public bool Running => State == EnStatoVisitaManutenzione.EsecuzioneSospesa;

        public void OnDeserialized()
        {
            if (DaysAgo == null) return;
            Date = DateTime.Today.AddDays(-DaysAgo.Value).AddHours(8);
            LastUpdate = Date < DateTime.Now ? Date : DateTime.Today;
            DaysAgo = null;
        }
    }

    public class ElevatorCertificate
    {
        public string CompanyCode { get; set; }
        public string ElevatorCode { get; set; }
        public string Id { get; set; }
        public string FileName { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
    }

    public class LastInspection
    {
        public string CompanyCode { get; set; }
        public string ElevatorCode { get; set; }
        public DateTime Date { get; set; }
        public EnTipoVisita Type { get; set; }
        public string TypeDescription { get; set; }
        public EnEsitoVisitaIspettiva Outcome { get; set; }
        public string AgencyCode { get; set; }
        public string Agency { get; set; }
        public string Engineer { get; set; }
        public List<ElevatorCertificate> Reports { get; set; } = new List<ElevatorCertificate>();
    }
}
