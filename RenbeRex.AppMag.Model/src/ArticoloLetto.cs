/*
 * Plain data contract for one record keyed by a string AlIdKey, with device, sequence, item code
 * and quantity fields plus optional code fields; it has no behavior, so every value comes from the
 * caller.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.AppMag.Model
{
    [Serializable]
    [DataContract]
    public class ArticoloLetto
    {
        [DataMember]
        public string AlIdKey { get; set; }
        [DataMember]
        public string AlIdDispositivo { get; set; }
        [DataMember]
        public int AlSequenza { get; set; }
        [DataMember]
        public string AlBarcodeArticolo { get; set; }
        [DataMember]
        public string AlCodiceArticolo { get; set; }
        [DataMember]
        public string AlDescrizioneArticolo { get; set; }
        [DataMember]
        public double AlQuantita { get; set; }
        /// <summary>
        /// Not marked DataMember, so a data-contract serializer skips this value and it comes back
        /// as DateTime.MinValue; binary serialization through Serializable still keeps it.
        /// </summary>
        public System.DateTime DateCreated { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// These byte and int fields are nullable, so null can stand for not set, unlike
        /// fattoreMoltiplicazione, which falls back to 0.
        /// </summary>
        [DataMember]
        public byte? tipoDocumento { get; set; }
        [DataMember]
        public byte? tipoOperazione { get; set; }
        [DataMember]
        public byte? codiceCausale { get; set; }
        [DataMember]
        public byte? codiceCausaleDuplicazione { get; set; }
        [DataMember]
        public int? codiceMagazzinoScarico { get; set; }
        [DataMember]
        public int? codiceMagazzinoCarico { get; set; }
        [DataMember]
        public double fattoreMoltiplicazione { get; set; }
        [DataMember]
        public bool IsArticoloPrevisto { get; set; }
        [DataMember]
        public string LavoroCodImpianto { get; set; }
        [DataMember]
        public int? LavoroData { get; set; }
        [DataMember]
        public int? LavoroProg { get; set; }
        [DataMember]
        public int? LavoroNumero { get; set; }
        [DataMember]
        public string IdComponente { get; set; }
    }
}
