/*
 * Plain data contract for one item, serializable both by binary formatters through Serializable
 * and by data-contract serializers; Stato takes an EnStatoArticolo value.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.AppMag.Model
{
    [Serializable]
    [DataContract]
    public class Articolo
    {
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Barcode { get; set; }
        [DataMember]
        public string Famiglia { get; set; }
        [DataMember]
        public EnStatoArticolo Stato { get; set; }
    }
}
