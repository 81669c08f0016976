/*
 * Holds a customer's numeric code, name, address and phone fields for data-contract serialization.
 */
using System;

using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public class Customer_Details : ModelBase
    {
        [DataMember]
        public int Code { get; set; }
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
        /// <summary>
        /// Has no DataMember attribute, so CatCont is not serialized and comes back as 0 after a
        /// data-contract round trip.
        /// </summary>
        public byte CatCont { get; set; }  
    }
}
