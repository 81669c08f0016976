/*
 * Holds a Code, a Descrizione, the strings DescrizioneBrevPredef and DescrizionePredef, and a
 * SelezionaImpiantoFermo flag that defaults to false. Every property is a data member.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class VoceAperturaChiamata
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Descrizione { get; set; }

        [DataMember]
        public string DescrizioneBrevPredef { get; set; }

        [DataMember]
        public string DescrizionePredef { get; set; }

        [DataMember]
        public bool SelezionaImpiantoFermo { get; set; }
    }
}
