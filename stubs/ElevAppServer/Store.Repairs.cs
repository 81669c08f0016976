// The repairs (riparazioni): each is a work order (IdCommessa) of a repair document type on one
// elevator, owned by a technician, with the technicians taking part, the works done (component
// lines), the notes and the customer's signature. The document types are RepairTypes.
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class Store
    {
        public List<Repair> Repairs { get; set; } = new List<Repair>();
        public List<TipologiaDocumentiRiparazione> RepairTypes { get; set; } = new List<TipologiaDocumentiRiparazione>();

        public Repair RepairOf(string idCommessa) => Repairs.FirstOrDefault(r => Same(r.IdCommessa, idCommessa));
    }

    public partial class Repair
    {
        public string IdCommessa { get; set; }
        public string CompanyCode { get; set; }
        /// <summary>The document type's Code (RepairTypes).</summary>
        public string Type { get; set; }
        public int Number { get; set; }
        public DateTime Date { get; set; }
        public string ElevatorCode { get; set; }
        /// <summary>Attiva (to do), Iniziata, Sospesa or Terminata.</summary>
        public EnStatoRiparazione State { get; set; } = EnStatoRiparazione.Attiva;
        /// <summary>The user code of the technician the repair is assigned to.</summary>
        public string Technician { get; set; }
        public List<RepairParticipant> Participants { get; set; } = new List<RepairParticipant>();
        public List<Lavoro_Componenti> Works { get; set; } = new List<Lavoro_Componenti>();
        public string Note { get; set; }
        /// <summary>The uploaded document that holds the signature, and who signed.</summary>
        public string SignatureDocument { get; set; }
        public string Signer { get; set; }
        public DateTime? Started { get; set; }
        public DateTime? Ended { get; set; }
        /// <summary>The unload warehouse given when the repair was closed.</summary>
        public string UnloadWarehouse { get; set; }
        public DateTime LastUpdate { get; set; }

        public RepairParticipant ParticipantOf(string user) => Participants.FirstOrDefault(p => Store.Same(p.User, user));
        /// <summary>The owner, or a technician taking part.</summary>
        public bool Involves(string user) => Store.Same(Technician, user) || ParticipantOf(user) != null;

        /// <summary>The state the list shows for each state of the repair.</summary>
        public EnStatoRiparazione ListState => State switch
        {
            EnStatoRiparazione.Attiva => EnStatoRiparazione.Daeseguire,
            EnStatoRiparazione.Iniziata => EnStatoRiparazione.Inesecuzione,
            _ => State
        };

        /// <summary>
        /// The user's part in it. The owner gets NonDefinito. A technician taking part may end their
        /// participation while the repair runs (RisorsaPartecipante), then only take it up again
        /// (TerminaPartecipante); otherwise they only look (RisorsaSoloPartecipante).
        /// </summary>
        public EnStatoRiparazioneRisorsa StateOf(string user)
        {
            var p = ParticipantOf(user);
            if (p == null || Store.Same(Technician, user)) return EnStatoRiparazioneRisorsa.NonDefinito;
            if (State == EnStatoRiparazione.Terminata) return EnStatoRiparazioneRisorsa.RisorsaSoloPartecipante;
            if (p.Ended) return EnStatoRiparazioneRisorsa.TerminaPartecipante;
            return State == EnStatoRiparazione.Iniziata ? EnStatoRiparazioneRisorsa.RisorsaPartecipante : EnStatoRiparazioneRisorsa.RisorsaSoloPartecipante;
        }
    }

    public class RepairParticipant
    {
        public string User { get; set; }
        /// <summary>The technician ended their participation.</summary>
        public bool Ended { get; set; }
    }
}
