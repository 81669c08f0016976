/*
 * Holds three string data members: Code, Descrizione and Index. Index is text, so sorting on it
 * compares characters rather than numbers.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class CausaleFermoImpianto
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Descrizione { get; set; }

        [DataMember]
        public string Index { get; set; }
    }
}
