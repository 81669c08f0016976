/*
 * Serializable data contract with an int Code, the same type as ArticoloLetto's nullable
 * codiceMagazzino fields, and a string SedeKey.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.AppMag.Model
{
    [Serializable]
    [DataContract]
    public class Magazzini
    {
        [DataMember]
        public int Code { get; set; }
        [DataMember]
        public string SedeKey { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
