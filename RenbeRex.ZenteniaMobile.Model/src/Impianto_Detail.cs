/*
 * Extended plant record: the address fields it shares with AnagraficaImpianto, plus a descriptive
 * code, coordinates and contract type. It also carries the maintenance schedule, the customer, the
 * stop state and the post-it notes, all sent as one data contract.
 */
using System;
using System.Collections.Generic;
using RenbeRex.Global.Model;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Impianto_Detail:ModelBase
    {
        [DataMember]
        public String Codice { get; set; }

        [DataMember]
        public String Indirizzo { get; set; }

        [DataMember]
        public String IndirizzoCompleto { get; set; }

        [DataMember]
        public String Prov { get; set; }

        [DataMember]
        public String Localita { get; set; }

        [DataMember]
        public String Cap { get; set; }

        [DataMember]
        public bool VisiteIspettiveDaNonFatturare { get; set; }

        /// <summary>
        /// No constructor creates this list, so it is null unless filled.
        /// </summary>
        [DataMember]
        public List<PostIt_Detail> PostIt { get; set; }

        [DataMember]
        public String CodiceDescrittivo { get; set; }

        /// <summary>
        /// Plain doubles, so a plant without coordinates reads as 0 rather than null.
        /// </summary>
        [DataMember]
        public double Latitudine { get; set; }

        [DataMember]
        public double Longitudine { get; set; }

        [DataMember]
        public String TipoContratto { get; set; }

        /// <summary>
        /// The next and last maintenance visits are nullable dates. GiorniTraVisite is a plain
        /// Int32 that defaults to 0.
        /// </summary>
        [DataMember]
        public DateTime? ProssimaVisitaManutenzione { get; set; }

        [DataMember]
        public String RisorsaPerManutenzione { get; set; }

        [DataMember]
        public Int32 GiorniTraVisite { get; set; }

        [DataMember]
        public DateTime? UltimaVisitaManutenzione { get; set; }

        [DataMember]
        public Cliente Cliente { get; set; }

        [DataMember]
        public string Agente { get; set; }

        [DataMember]
        public string NoteImpiantoGiroManutenzione { get; set; }

        [DataMember]
        public ImpiantoFermo FermoImpianto { get; set; }

        [DataMember]
        public bool PresenzaDisabile { get; set; }
    }
}
