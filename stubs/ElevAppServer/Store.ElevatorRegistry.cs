// The elevator registry's own rows (J20-J22, J26): each elevator's technical and registry data
// (contract, fee, inspections), the NFC tags written for elevators, and the quotes and orders.
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class Store
    {
        public List<ElevatorData> ElevatorData { get; set; } = new List<ElevatorData>();
        /// <summary>Code is the tag's id (hex), ExternalCode the elevator's code, Ditta its company.</summary>
        public List<TagNfc> NfcTags { get; set; } = new List<TagNfc>();
        public List<Estimate> Estimates { get; set; } = new List<Estimate>();

        public ElevatorData DataOf(Elevator e) => ElevatorData.FirstOrDefault(d => Same(d.Code, e.Code) && Same(d.CompanyCode, e.CompanyCode));
    }

    /// <summary>What the registry records of an elevator beside its shared row.</summary>
    public class ElevatorData
    {
        public string Code { get; set; }
        public string CompanyCode { get; set; }
        /// <summary>Null when nothing is recorded; Codice is the elevator's code whatever the seed says.</summary>
        public Impianto_DatiTecnici TechnicalData { get; set; }
        /// <summary>The contract, fee and inspection fields; the address, customer and administrator come from the elevator's row.</summary>
        public Elevator_Registry Registry { get; set; }
    }

    /// <summary>A quote (Order false) or an order of an elevator; a closed order is done (evaso).</summary>
    public class Estimate
    {
        public string CompanyCode { get; set; }
        public string ElevatorCode { get; set; }
        public bool Order { get; set; }
        public int Number { get; set; }
        public DateTime Date { get; set; }
        /// <summary>The document type's code, e.g. "PR" or "OR".</summary>
        public string TypeDoc { get; set; }
        public string Description { get; set; }
        public string Text { get; set; }
        public double Amount { get; set; }
        public string State { get; set; }
        public bool Closed { get; set; }
        /// <summary>The works it holds, as their short descriptions.</summary>
        public List<string> Works { get; set; } = new List<string>();
    }
}
