/*
 * Six data-contract members: five strings and an Enabled flag that reads false until set. The
 * class does not derive from ModelBase.
 */
using System;

using RenbeRex.Global.Model;
using System.Runtime.Serialization;

namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public class SedeDitta
    {
        [DataMember]
        public string Ditta { get; set; }
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Sede { get; set; }
        [DataMember]
        public string Utente { get; set; }
        [DataMember]
        public bool Enabled { get; set; }
        [DataMember]
        public string CodDitta { get; set; }
    }
}
