/*
 * Holds a tag's string code and owner fields, with nullable ints so that an absent value stays
 * distinct from zero.
 */
using System;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public class TagNfc
    {
        /// <summary>
        /// Has no DataMember attribute, so Id is not serialized and reads 0 after deserialization.
        /// </summary>
        public int Id { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Ditta { get; set; }

        [DataMember]
        public int? CodCliente { get; set; }

        [DataMember]
        public string ExternalCode { get; set; }

        [DataMember]
        public int? ExternalType { get; set; }

        [DataMember]
        public int? EnabledType { get; set; }
    }
}
