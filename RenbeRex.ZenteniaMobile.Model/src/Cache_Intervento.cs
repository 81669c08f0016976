/*
 * Holds one cached intervention record as a WCF data contract. Every member marked DataMember is
 * serialized, including the five public fields, because DataContractSerializer handles fields the
 * same way as properties. The contract also carries nullable call numbers, device and user
 * identifiers, and the creation and modification timestamps.
 */
using System;

namespace RenbeRex.ZenteniaMobile.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class Cache_Intervento
    {
        [DataMember]
        public int id { get; set; }

        /// <summary>
        /// The call number and year are nullable, so a record can be serialized with neither set,
        /// and each then travels as nil.
        /// </summary>
        [DataMember]
        public int? chiamata_prog { get; set; }

        [DataMember]
        public int? chiamata_anno { get; set; }

        [DataMember]
        public string codiceditta { get; set; }

        [DataMember]
        public int? codicecliente { get; set; }

        [DataMember]
        public string deviceId { get; set; }

        [DataMember]
        public DateTime? dateModify { get; set; }

        [DataMember]
        public DateTime? dateCreated { get; set; }

        [DataMember]
        public string userId { get; set; }

        [DataMember]
        public DateTime? dataAssegnazione { get; set; }

        [DataMember]
        public DateTime? dataApertura { get; set; }

        /// <summary>
        /// This is a public field, not a property, but the attribute still puts it in the contract
        /// under the same name.
        /// </summary>
        [DataMember]
        public DateTime? dataChiusura;

        [DataMember]
        public DateTime? chiamata_dataAccettazione;

        [DataMember]
        public DateTime? chiamata_dataRestituzione;

        /// <summary>
        /// Plain bool fields, so a record that never set them deserializes as false.
        /// </summary>
        [DataMember]
        public bool sospeso;

        [DataMember]
        public bool inEsecuzione;

        [DataMember]
        public EnStatoChiamata StatoChiamata { get; set; }

        [DataMember]
        public bool chiamata_AnnullataDaCliente { get; set; }


    }
}
