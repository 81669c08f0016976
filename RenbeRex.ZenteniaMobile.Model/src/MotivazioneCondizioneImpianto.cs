/*
 * Pairs a code with its description, both strings; it does not derive from ModelBase.
 */
using RenbeRex.Global.Model;
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class MotivazioneCondizioneImpianto
    {
        [DataMember]
        public String Code { get; set; }
        [DataMember]
        public String Descrizione { get; set; }
    }
}
