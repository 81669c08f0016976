/*
 * Holds a plant's detail as a data contract: identity, address, notes, contract state and
 * coordinates. The first nine members have the same names and types as those at the start of
 * Portal_Zentenia_Impianto_Detail. This type adds ContrattoStatoDescrizione, the two coordinates
 * and StatoImpiantoFermo.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Portal_Impianto_Detail
    {
        [DataMember]
        public string Codice { get; set; }

        [DataMember]
        public string CodiceDescrittivo { get; set; }

        [DataMember]
        public string Descrizione { get; set; }

        [DataMember]
        public string IndirizzoCompleto { get; set; }

        [DataMember]
        public string NoteAmministratore { get; set; }

        [DataMember]
        public string NoteImpianto { get; set; }

        [DataMember]
        public string PossessoreChiavi { get; set; }

        [DataMember]
        public EnStatoContrattoImpianto ContrattoStato { get; set; }

        [DataMember]
        public string ContrattoTipo { get; set; }

        /// <summary>
        /// ContrattoStatoDescrizione is stored text beside the ContrattoStato enum, and the two are
        /// not derived from each other here.
        /// </summary>
        [DataMember]
        public string ContrattoStatoDescrizione { get; set; }

        /// <summary>
        /// Latitude and longitude are non-nullable doubles, so a plant with no position serializes
        /// as 0, 0 rather than as missing.
        /// </summary>
        [DataMember]
        public double Latitudine { get; set; }

        [DataMember]
        public double Longitudine { get; set; }

        [DataMember]
        public bool StatoImpiantoFermo { get; set; }
        
    }
}
