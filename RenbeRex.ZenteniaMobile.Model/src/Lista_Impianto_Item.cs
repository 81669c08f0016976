/*
 * Row of a plant list: code, address, serial, descriptive code, customer name and a numeric state,
 * exchanged as a data contract.
 */
using System;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Lista_Impianto_Item:ModelBase
    {
        /// <summary>
        /// Empty constructor, so every member starts at null or zero.
        /// </summary>
        public Lista_Impianto_Item()
        { }

        [DataMember]
        public String Codice { get; set; }

        [DataMember]
        public String Indirizzo { get; set; }

        [DataMember]
        public String IndirizzoCompleto { get; set; }

        [DataMember]
        public String Prov { get; set; }

        [DataMember]
        public String Localita { get; set; }

        [DataMember]
        public String Cap { get; set; }

        [DataMember]
        public String Matr { get; set; }

        [DataMember]
        public String CodiceDescrittivo { get; set; }

        [DataMember]
        public String ClienteRagioneSociale { get; set; }

        /// <summary>
        /// A raw Int32 here, not an enum as in the call list types.
        /// </summary>
        [DataMember]
        public Int32 Stato { get; set; }
    }
}
