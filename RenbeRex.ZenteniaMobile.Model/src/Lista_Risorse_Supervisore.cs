/*
 * Supervisor view of field resources: identity, contact, last position and last event, photo and
 * counters for each event type. Each Risorse_Supervisore_TipoEvento pairs an event type with its
 * action count. Lista_Risorse_Supervisore holds a list of them in ElencoInterventi.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// KnownType registers these types with DataContractSerializer, so values of them, or of that
    /// list type, can be read back when they appear in the payload.
    /// </summary>
    [KnownType(typeof(Risorse_Supervisore_TipoEvento))]
    [KnownType(typeof(List<Risorse_Supervisore_EnTipoEvento>))]
    [DataContract]
    public class Lista_Risorse_Supervisore
    {
        [DataMember]
        public String NomeCompleto { get; set; }

        [DataMember]
        public String Id { get; set; }

        [DataMember]
        public String Email { get; set; }

        [DataMember]
        public String IdRisorsa_Responsabile { get; set; }

        [DataMember]
        public String UltimaPosizione { get; set; }

        [DataMember]
        public String Stato { get; set; }

        [DataMember]
        public List<Risorse_Supervisore_TipoEvento> ElencoInterventi { get; set; }

        /// <summary>
        /// A separate string list of descriptions; the class does not keep it aligned with
        /// ElencoInterventi.
        /// </summary>
        [DataMember]
        public List<String> ElencoInterventiDescription { get; set; }

        [DataMember]
        public Byte[] Photo { get; set; }

        [DataMember]
        public EnTipiEvento TipoEvento { get; set; }

        [DataMember]
        public String UltimoEvento { get; set; }

        [DataMember]
        public EnTipologiaInterventi TipoIntervento { get; set; }
    }

    [DataContract]
    public class Risorse_Supervisore_TipoEvento
    {
        [DataMember]
        public Int32 NumeroAzioni { get; set; }

        [DataMember]
        public Risorse_Supervisore_EnTipoEvento TipoEvento { get; set; }
    }
}
