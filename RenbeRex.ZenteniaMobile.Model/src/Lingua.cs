/*
 * Describes one language by numeric Id, code and description; Abilitato is false until set, and
 * the class does not derive from ModelBase.
 */
using RenbeRex.Global.Model;
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Lingua
    {
        [DataMember]
        public Int32 Id { get; set; }
        [DataMember]
        public string Descrizione { get; set; }
        [DataMember]
        public string Codice { get; set; }
        [DataMember]
        public bool Abilitato { get; set; }
    }
}
