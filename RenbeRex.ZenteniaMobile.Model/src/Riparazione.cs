/*
 * Repair record with its codCommessa, type code and description, number and date, linked plant and
 * administrator, works performed and the signer's signature, exchanged as a WCF data contract.
 */
using System;
using System.Collections.Generic;
using RenbeRex.Global.Model;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Riparazione:ModelBase
    {
        [DataMember]
        public String codCommessa { get; set; }

        [DataMember]
        public String DescrizioneTipo { get; set; }

        [DataMember]
        public String CodiceTipo { get; set; }

        [DataMember]
        public Int32 Numero { get; set; }

        /// <summary>
        /// A nullable DateTime, while DataRiparazione below is a separate string; nothing here
        /// derives one from the other.
        /// </summary>
        [DataMember]
        public DateTime? Data { get; set; }

        [DataMember]
        public String Descrizione { get; set; }

        [DataMember]
        public Amministratore Amministratore { get; set; }

        [DataMember]
        public Impianto Impianto { get; set; }

        /// <summary>
        /// Creates the plant, the administrator and the work list. Deserialization through
        /// DataContractSerializer bypasses it, so a received repair holds them only as the payload
        /// supplies.
        /// </summary>
        public Riparazione()
        {
            this.Impianto = new Impianto();
            this.Amministratore = new Amministratore();
            this.LavoriEseguiti = new List<Lavoro>();
        }

        [DataMember]
        public String DescrizioneAperturaCompleta { get; set; }

        [DataMember]
        public List<Lavoro> LavoriEseguiti { get; set; }

        [DataMember]
        public String Firmatario { get; set; }

        [DataMember]
        public String Richiedente_Nome { get; set; }

        [DataMember]
        public Byte[] Firma { get; set; }

        [DataMember]
        public String DataRiparazione { get; set; }
    }
}
