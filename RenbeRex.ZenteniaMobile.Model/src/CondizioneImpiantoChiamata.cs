/*
 * Pairs a string Code with a Descrizione text. Both are data members and stay null until assigned.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class CondizioneImpiantoChiamata
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Descrizione { get; set; }
    }
}
