/*
 * Carries one building record for water meter readings through the data contract: name, address,
 * phone numbers, administrator contacts, zone, province, Merli and Fido. It holds values only, and
 * no setter checks anything.
 */
using RenbeRex.Global.Model;
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class LettureIdriche_Condominio : ModelBase
    {
        [DataMember]
        public int Codice { get; set; }
        [DataMember]
        public String RagioneSociale { get; set; }
        [DataMember]
        public String Indirizzo { get; set; }
        /// <summary>
        /// Cap is an int, so a value such as 00100 is stored as 100 and its leading zeros are lost.
        /// </summary>
        [DataMember]
        public int Cap { get; set; }
        [DataMember]
        public String Localita { get; set; }
        [DataMember]
        public String Telefono { get; set; }
        [DataMember]
        public String Cellulare { get; set; }
        [DataMember]
        public String AmministratoreInterno { get; set; }
        [DataMember]
        public String AmministratoreInternoTelefono { get; set; }
        [DataMember]
        public String AmministratoreInternoCellulare { get; set; }
        [DataMember]
        public String Zona { get; set; }
        [DataMember]
        public String Provincia { get; set; }
        /// <summary>
        /// Merli is nullable, so null stays distinct from false.
        /// </summary>
        [DataMember]
        public bool? Merli { get; set; }
        [DataMember]
        public double Fido { get; set; }
        /// <summary>
        /// Without [DataMember], DateModified and DateCreated stay out of the data contract.
        /// </summary>
        public DateTime? DateModified { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
