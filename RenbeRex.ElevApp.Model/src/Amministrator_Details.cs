/*
 * Holds an administrator's code, name, address and contact fields for data-contract serialization.
 */
using System;

using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public class Amministrator_Details : ModelBase
    {
        /// <summary>
        /// Starts the five phone fields as empty strings instead of null. The data-contract
        /// serializer does not run constructors, so this default holds only for instances created
        /// in code.
        /// </summary>
        public Amministrator_Details()
        {
            Tel         = "";
            Tel2        = "";
            TelFax      = "";
            TelMobile   = "";
            TelMobile2  = "";            
        }
        /// <summary>
        /// Has no DataMember attribute, so id is left out of data-contract serialization and reads
        /// 0 after deserialization.
        /// </summary>
        public int id { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Cap { get; set; }
        [DataMember]
        public string Locality { get; set; }
        [DataMember]
        public string Prov { get; set; }
        [DataMember]
        public string TelFax { get; set; }
        [DataMember]
        public string Tel { get; set; }
        [DataMember]
        public string Tel2 { get; set; }
        [DataMember]
        public string TelMobile { get; set; }
        [DataMember]
        public string TelMobile2 { get; set; }
        [DataMember]
        public string Email { get; set; }
    }
}
