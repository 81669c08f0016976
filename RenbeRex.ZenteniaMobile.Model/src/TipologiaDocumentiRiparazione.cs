/*
 * Pairs a string Code with a Descrizione text as a serializable data contract.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class TipologiaDocumentiRiparazione
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Descrizione { get; set; }
    }
}
