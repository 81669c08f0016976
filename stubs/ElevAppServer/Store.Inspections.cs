// The periodic inspections (J14): each inspection of an elevator by an inspecting body (ente), on
// a day, of one inspection type, with its state, outcome, engineer, prescriptions, prescribed
// works, reports (verbali: attachments of the uploaded documents) and signature; and the lists the
// inspection pages pick from (types, bodies, engineers). Works, attachments and documents are the
// calls' rows (Store.Calls.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class Store
    {
        public List<Inspection> Inspections { get; set; } = new List<Inspection>();
        public List<TipoVisitaIspettiva> InspectionTypes { get; set; } = new List<TipoVisitaIspettiva>();
        public List<Ente> InspectionBodies { get; set; } = new List<Ente>();
        public List<Ingegnere> Engineers { get; set; } = new List<Ingegnere>();

        /// <summary>The inspection of the elevator on that day of that type (its code), in the company given (any when empty).</summary>
        public Inspection InspectionOf(string company, string elevator, DateTime? day, string type) =>
            Inspections.FirstOrDefault(i => Same(i.ElevatorCode, elevator) && day != null && i.Date.Date == day.Value.Date && Same(i.TypeCode, type)
                && (string.IsNullOrEmpty(company) || Same(i.CompanyCode, company)));
    }

    /// <summary>An inspection, known by its elevator, day and type; a new one waits to be started (NonDefinito).</summary>
    public class Inspection
    {
        public string CompanyCode { get; set; }
        public string ElevatorCode { get; set; }
        public DateTime Date { get; set; }
        public string TypeCode { get; set; }
        /// <summary>The user code of the technician who follows it.</summary>
        public string Technician { get; set; }
        public EnStatoVisitaIspettiva State { get; set; } = EnStatoVisitaIspettiva.NonDefinito;
        public EnEsitoVisitaIspettiva Outcome { get; set; } = EnEsitoVisitaIspettiva.NonIndicato;
        public string BodyCode { get; set; }
        /// <summary>The engineer's code, or null with only a name (EngineerName) or none.</summary>
        public string EngineerCode { get; set; }
        public string EngineerName { get; set; }
        public string Prescriptions { get; set; } = "";
        public string SuspensionNotes { get; set; }
        public DateTime? Started { get; set; }
        public DateTime? Ended { get; set; }
        /// <summary>The prescribed works, of the calls' work families.</summary>
        public List<CallWork> Works { get; set; } = new List<CallWork>();
        /// <summary>The reports (verbali).</summary>
        public List<Attachment> Attachments { get; set; } = new List<Attachment>();
        public string Signer { get; set; }
        public string SignatureDocumentId { get; set; }
        public DateTime LastUpdate { get; set; }
    }
}
