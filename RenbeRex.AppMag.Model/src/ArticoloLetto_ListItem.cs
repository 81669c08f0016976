/*
 * Flat data contract for one list row, holding many of the same fields as ArticoloLetto under
 * shorter names, with nullable byte and int codes of matching types.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.AppMag.Model
{
    [Serializable]
    [DataContract]
    public class ArticoloLetto_ListItem
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Famiglia { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public double Quantita { get; set; }
        /// <summary>
        /// Non-nullable, so a row that never gets a value serializes as 0.
        /// </summary>
        [DataMember]
        public int SequenzaEsterna { get; set; } 
        [DataMember]
        public string Barcode { get; set; }            
        [DataMember]
        public string Codice_Completo { get; set; }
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
        /// <summary>
        /// Defaults to false when never set, like the same flag on ArticoloLetto.
        /// </summary>
        [DataMember]
        public bool IsArticoloPrevisto { get; set; }
        [DataMember]
        public string IdComponente { get; set; }
    }
}
