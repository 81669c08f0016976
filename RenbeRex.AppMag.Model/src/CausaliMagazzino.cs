/*
 * Serializable data contract row with a byte Code and byte flag fields; Code and CausDup share the
 * byte type of the nullable codiceCausale fields on ArticoloLetto.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.AppMag.Model
{
    [Serializable]
    [DataContract]
    public class CausaliMagazzino
    {
        [DataMember]
        public byte Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public byte Flag1 { get; set; }
        [DataMember]
        public byte Flag4 { get; set; }
        [DataMember]
        public byte Flag11 { get; set; }
        [DataMember]
        public byte Flag6 { get; set; }
        [DataMember]
        public byte CausDup { get; set; }
        
    }
}
