/*
 * Holds one record with an Email, a Descrizione text, an integer Code and four
 * Config_ConsentiNotificaInEMail_ flags, each false until set. All seven properties are data
 * members, so data-contract serialization writes and reads every one of them.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Amministratore
    {
        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Descrizione { get; set; }

        [DataMember]
        public bool Config_ConsentiNotificaInEMail_TerminaChiamata { get; set; }

        [DataMember]
        public bool Config_ConsentiNotificaInEMail_TerminaVisitaManutenzione_Ordinaria { get; set; }

        [DataMember]
        public bool Config_ConsentiNotificaInEMail_TerminaVisitaManutenzione_Semestrale { get; set; }

        [DataMember]
        public bool Config_ConsentiNotificaInEMail_TerminaRiparazione { get; set; }

        [DataMember]
        public int Code { get; set; }
    }
}
