/*
 * Holds the full plant record as a data contract. It repeats the identity, notes and contract
 * members of Portal_Impianto_Detail, then adds the split address, the contract terms, the
 * shutdown, cessation and suspension dates, and the inspection summary. Two nested lists carry the
 * fee periods and the additional charges, each with its own entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Portal_Zentenia_Impianto_Detail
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
        /// Indirizzo, Cap, Localita and Provincia are stored separately from IndirizzoCompleto, and
        /// nothing here builds one from the others.
        /// </summary>
        [DataMember]
        public string Indirizzo {get;set;}

        [DataMember]
        public string Cap { get; set; }

        [DataMember]
        public string Localita { get; set; }

        [DataMember]
        public string Provincia { get; set; }

        [DataMember]
        public string Matricola { get; set; }

        /// <summary>
        /// Dates come in two kinds here. Some are DateTime? (null when absent), while the contract
        /// and inspection dates are strings whose format depends on the producer.
        /// </summary>
        [DataMember]
        public DateTime? DataFermoImpianto { get; set; }

        [DataMember]
        public string Contratto_DataFirma { get; set; }

        [DataMember]
        public string Contratto_Numero { get; set; }

        [DataMember]
        public string Contratto_DataDecorrenza { get; set; }

        /// <summary>
        /// Both contract terms are non-nullable ints, so an unset value reads as 0.
        /// </summary>
        [DataMember]
        public int Contratto_Rinnovo_Mensile { get; set; }

        [DataMember]
        public int Contratto_GiorniPreavviso { get; set; }

        [DataMember]
        public DateTime? DataCessazione { get; set; }

        [DataMember]
        public DateTime? DataSospensioneServizi_Inizio { get; set; }

        [DataMember]
        public DateTime? DataSospensioneServizi_Fine { get; set; }

        /// <summary>
        /// Both lists are null unless assigned. An empty list and a null list serialize
        /// differently, so readers should check for both.
        /// </summary>
        [DataMember]
        public List<Portal_Impianto_DatiCanone_Detail> DatiCanone { get; set; }

        [DataMember]
        public List<Portal_Impianto_OneriAggiuntivi_Detail> OneriAggiuntivi { get; set; }

        [DataMember]
        public string Ispezione_DataUltimaVisita { get; set; }

        [DataMember]
        public string Ispezione_Ente { get; set; }

        [DataMember]
        public string Ispezione_LocalitaEnte { get; set; }

        [DataMember]
        public string Ispezione_Visita_Risultato { get; set; }

        [DataMember]
        public string Ispezione_ProssimaVisita { get; set; }
    }
}
