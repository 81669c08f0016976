/*
 * Row of a call list shown on the mobile client, flattening call, plant, customer and resource
 * data into prefixed fields such as Chiamata_ and Impianto_. It is a data contract without
 * [Serializable]. Only members marked DataMember cross the service; several Int32 date and time
 * fields and some status flags stay local. The constructor only prepares the PostIt list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public class Lista_Chiamate_Item:ModelBase
    {
        [DataMember]
        public String Chiamata_Stato { get; set; }

        [DataMember]
        public String Impianto_Indirizzo { get; set; }

        [DataMember]
        public String Chiamata_Motivazione { get; set; }

        [DataMember]
        public Nullable<DateTime> Chiamata_DataApertura { get; set; }

        [DataMember]
        public String Chiamata_DescrizioneDataApertura { get; set; }

        /// <summary>
        /// Year and number of the call, plain ints that default to 0.
        /// </summary>
        [DataMember]
        public int Chiamata_Anno { get; set; }

        [DataMember]
        public int Chiamata_Numero { get; set; }

        [DataMember]
        public String Cliente_NomeCompleto { get; set; }

        [DataMember]
        public String Impianto_PossessoreChiavi { get; set; }

        [DataMember]
        public Nullable<DateTime> Chiamata_DataProxVisitaManutenzione { get; set; }

        [DataMember]
        public String Chiamata_DataProxVisitaManutenzioneDescrizione { get; set; }

        [DataMember]
        public String Impianto_Codice { get; set; }

        [DataMember]
        public String Impianto_TipoContratto { get; set; }

        [DataMember]
        public String Impianto_Descrizione { get; set; }

        [DataMember]
        public String Impianto_CodiceDescrittivo { get; set; }

        [DataMember]
        public bool Chiamata_AnnullataDaCliente { get; set; }

        [DataMember]
        public String Impianto_Matricola { get; set; }

        [DataMember]
        public String Impianto_CodFabbr { get; set; }

        /// <summary>
        /// These interval and visit dates are strings, not DateTime values, unlike
        /// Chiamata_DataProxVisitaManutenzione above.
        /// </summary>
        [DataMember]
        public String Chiamata_GiorniTraVisite { get; set; }

        [DataMember]
        public String Chiamata_DataProxVisitaSemestrale { get; set; }

        [DataMember]
        public String Chiamata_DataUltimaVisitaManutenzione { get; set; }

        [DataMember]
        public EnStatoChiamata Stato { get; set; }

        [DataMember]
        public EnStatoChiamataRisorsa StatoPerRisorsa { get; set; }

        /// <summary>
        /// Closing date and time as two Int32 values with no DataMember, so they are not
        /// serialized. Nothing in this class combines them into Chiamata_DataEdOraChiusura.
        /// </summary>
        public Int32 Chiamata_DataChiusura { get; set; }

        public Int32 Chiamata_OraChiusura { get; set; }

        [DataMember]
        public Nullable<DateTime> Chiamata_DataEdOraChiusura { get; set; }

        [DataMember]
        public Nullable<DateTime> Chiamata_DataRestituzione { get; set; }

        /// <summary>
        /// Local-only flag: with no DataMember it arrives false after deserialization.
        /// </summary>
        public bool Chiamata_Sospesa { get; set; }

        [DataMember]
        public String Chiamata_IDRisorsaAssegnata { get; set; }

        [DataMember]
        public String Chiamata_RisorsaAssegnata { get; set; }

        /// <summary>
        /// Same split Int32 date and time as closing, also local only;
        /// Chiamata_DataEdOraAccettazione is the form that is serialized.
        /// </summary>
        public Int32 Chiamata_DataAccettazione { get; set; }

        public Int32 Chiamata_OraAccettazione { get; set; }

        [DataMember]
        public Nullable<DateTime> Chiamata_DataEdOraAccettazione { get; set; }

        [DataMember]
        public String Chiamata_RisorsaPerManutenzione { get; set; }

        [DataMember]
        public String Chiamata_NoteGiro { get; set; }   //NOTE MANUTENZIONE

        /// <summary>
        /// Another flag without DataMember, so it is not sent over the contract.
        /// </summary>
        public bool Chiamata_InEsecuzione { get; set; }

        [DataMember]
        public List<PostIt_Detail> PostIt { get; set; }

        /// <summary>
        /// Opening date and time as Int32 values, local only. The contract carries
        /// Chiamata_DataApertura and its description text instead.
        /// </summary>
        public Int32 Chiamata_AperturaData { get; set; }

        public Int32 Chiamata_AperturaOra { get; set; }

        [DataMember]
        public String Chiamata_NoteRifiuto { get; set; }

        [DataMember]
        public Risorsa Risorsa { get; set; }

        [DataMember]
        public String NoteSospensione { get; set; }

        [DataMember]
        public String Ente_Descrizione { get; set; }

        [DataMember]
        public Nullable<DateTime> DataProxVisitaIspettiva { get; set; }

        [DataMember]
        public String DataProxVisitaIspettiva_Descrizione { get; set; }

        [DataMember]
        public bool Impianto_PresenzaDisabile { get; set; }

        /// <summary>
        /// Creates an empty PostIt list. DataContractSerializer skips constructors, so a received
        /// item has PostIt only as the payload gives it.
        /// </summary>
        public Lista_Chiamate_Item()
        {
            PostIt = new List<PostIt_Detail>();
        }
    }
}
