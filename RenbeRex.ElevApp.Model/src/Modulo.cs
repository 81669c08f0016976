/*
 * Describes one module entry: code, user, enum-typed kind and parent, description, current and
 * default values, and a nullable value-type code, serialized by data contract.
 */
using System;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;


namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public class Modulo
    {
        [DataMember]
        public string Codice { get; set; }
        [DataMember]
        public string Utente { get; set; }
        [DataMember]
        public EnTipoAbilitazione TipoModulo { get; set; }
        [DataMember]
        public EnModuli EnModuli { get; set; }
        [DataMember]
        public EnModuli ModuloPadre { get; set; }
        [DataMember]
        public string Descrizione { get; set; }
        [DataMember]
        public string Valore { get; set; }
        [DataMember]
        public string ValoreDefault { get; set; }
        [DataMember]
        public int? TipoValore { get; set; }
        /// <summary>
        /// A separate member, not computed from TipoModulo, so both must be set.
        /// </summary>
        [DataMember]
        public int TipoModulo_int { get; set; }
        /// <summary>
        /// Has no DataMember attribute, so it is dropped in data-contract serialization.
        /// </summary>
        public EnTipoAbilitazioneControllo TipoAbilitazioneControllo { get; set; }  
    }
}
