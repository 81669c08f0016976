/*
 * Customer record exchanged with the client: a numeric code, the name, the address and the phone
 * numbers.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract()]
    public class Cliente
    {
        [DataMember()]
        public Int32 Code { get; set; }

        [DataMember()]
        public String Description { get; set; }

        [DataMember()]
        public String Address { get; set; }

        [DataMember()]
        public String Cap { get; set; }

        [DataMember()]
        public String Locality { get; set; }

        [DataMember()]
        public String Prov { get; set; }

        [DataMember()]
        public String TelFax { get; set; }

        [DataMember()]
        public String Tel { get; set; }

        /// <summary>
        /// Lacks DataMember, so DataContractSerializer leaves it out and a received Cliente has it
        /// at zero.
        /// </summary>
        public Byte CatCont { get; set; }
    }
}
