/*
 * Flattened call-list row that puts call (Chiamata_), customer (Cliente_), plant (Impianto_),
 * agency (Ente_) and state values side by side, so a list can be shown without joining other
 * objects. Some dates are nullable DateTime values, while others come with separate description
 * strings. PostIt is held only while the row is in memory.
 */
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;

namespace RenbeRex.GaltaZa.BL.DataModel
{
    /// <summary>
    /// Flattened row for the call list. Several dates are kept as display strings, not DateTime.
    /// </summary>
    public class Lista_Chiamate_Item : DataModelBase
    {

        /// <summary>
        /// Chiamata_Anno and Chiamata_Numero are plain ints, so a row that never set them reads
        /// back 0 for both rather than null.
        /// </summary>
        public int Chiamata_Anno { get; set; }
        public bool Chiamata_AnnullataDaCliente { get; set; }
        /// <summary>
        /// Null here means "no date", which stays distinct from any real timestamp.
        /// </summary>
        public DateTime? Chiamata_DataApertura { get; set; }
        public DateTime? Chiamata_DataEdOraAccettazione { get; set; }
        public DateTime? Chiamata_DataEdOraChiusura { get; set; }
        public DateTime? Chiamata_DataProxVisitaManutenzione { get; set; }
        /// <summary>
        /// This string sits beside the DateTime above it, and nothing in this class keeps the two
        /// in step; DataProxVisitaIspettiva and its _Descrizione follow the same pattern.
        /// </summary>
        public string Chiamata_DataProxVisitaManutenzioneDescrizione { get; set; }
        public string Chiamata_DataProxVisitaSemestrale { get; set; }
        public DateTime? Chiamata_DataRestituzione { get; set; }
        public string Chiamata_DataUltimaVisitaManutenzione { get; set; }
        public string Chiamata_DescrizioneDataApertura { get; set; }
        /// <summary>
        /// Held as a string, so any arithmetic on it must parse it first.
        /// </summary>
        public string Chiamata_GiorniTraVisite { get; set; }
        public string Chiamata_IDRisorsaAssegnata { get; set; }
        public string Chiamata_Motivazione { get; set; }
        public string Chiamata_NoteGiro { get; set; }
        public string Chiamata_NoteRifiuto { get; set; }
        public int Chiamata_Numero { get; set; }
        public string Chiamata_RisorsaAssegnata { get; set; }
        public string Chiamata_RisorsaPerManutenzione { get; set; }
        public string Chiamata_Stato { get; set; }
        public string Cliente_NomeCompleto { get; set; }
        public string Impianto_CodFabbr { get; set; }
        public string Impianto_Codice { get; set; }
        public string Impianto_CodiceDescrittivo { get; set; }
        public string Impianto_Descrizione { get; set; }
        public string Impianto_Indirizzo { get; set; }
        public string Impianto_Matricola { get; set; }
        public string Impianto_PossessoreChiavi { get; set; }
        public string Impianto_TipoContratto { get; set; }
        /// <summary>
        /// The enum and the int IdStato are separate columns, so both must be written together.
        /// </summary>
        public EnStatoChiamata Stato { get; set; }
        /// <summary>
        /// StatoPerRisorsa and IDStatoPerRisorsa are likewise a separate enum and int, and nothing
        /// here syncs them.
        /// </summary>
        public EnStatoChiamataRisorsa StatoPerRisorsa { get; set; }
        public int IdStato { get; set; }
        public int IDStatoPerRisorsa { get; set; }
        public string NoteSospensione { get; set; }
        public string Ente_Descrizione { get; set; }
        public DateTime? DataProxVisitaIspettiva { get; set; }
        public string DataProxVisitaIspettiva_Descrizione { get; set; }
        /// <summary>
        /// In memory only; not stored.
        /// </summary>
        [SQLite.Ignore]
        public List<PostIt_Detail> PostIt { get; set; }
        /// <summary>
        /// A plain bool, so an unset value reads as false.
        /// </summary>
        public bool Impianto_PresenzaDisabile { get; set; }

    }
}
