/*
 * Describes one nearby installation for a list: address parts, identifiers, customer name,
 * distance, day counts between and since visits, and coordinates. Intervento is typed object, so
 * the [KnownType] attributes let DataContractSerializer write a Lista_VisitaManutenzione_Item or a
 * List of them there; any other runtime type in that slot makes serialization throw.
 */
using RenbeRex.Global.Model;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    [KnownType(typeof(List<Lista_VisitaManutenzione_Item>))]
    [KnownType(typeof(Lista_VisitaManutenzione_Item))]
    public class Lista_ImpiantiVicini_Item : ModelBase
    {
        [DataMember]
        public String Codice { get; set; }
        [DataMember]
        public String Indirizzo { get; set; }
        [DataMember]
        public string IndirizzoCompleto { get; set; }
        [DataMember]
        public string Prov { get; set; }
        [DataMember]
        public string Localita { get; set; }
        /// <summary>
        /// Cap is a string here, so a value like 00100 keeps its leading zeros.
        /// </summary>
        [DataMember]
        public string Cap { get; set; }
        [DataMember]
        public String Matr { get; set; }
        [DataMember]
        public String CodiceDescrittivo { get; set; }
        [DataMember]
        public String ClienteRagioneSociale { get; set; }
        [DataMember]
        public Double Distanza { get; set; }
        [DataMember]
        public Double GiorniTraVisite { get; set; }

        [DataMember]
        public Double GiorniUltimaVisita { get; set; }

        [DataMember]
        public Double GiorniVisitaSemestrale { get; set; }

        [DataMember]
        public Object Intervento { get; set; }
        [DataMember]
        public double Latitudine { get; set; }
        [DataMember]
        public double Longitudine { get; set; }
    }
}
