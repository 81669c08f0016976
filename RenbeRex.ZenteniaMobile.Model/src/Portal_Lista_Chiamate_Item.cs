/*
 * Flat data contract for one row of the portal call list, merging call, impianto, customer,
 * requester, assigned resource, its supervisors and company data into one object. Only DataMember
 * members cross the wire. DataContractSerializer drops the unmarked int dates and times, the
 * Sospesa and InEsecuzione flags and the assigned resource id, so a receiver sees 0, false or null
 * for them. Those values reach the receiver only through the DateTime? and string counterparts.
 * Some facts appear twice in different forms, such as Chiamata_Stato beside the enum Stato, and
 * nothing here keeps them in step.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public class Portal_Lista_Chiamate_Item
    {
        #region A

        /// <summary>
        /// Text status, separate from the EnStatoChiamata property Stato further down.
        /// </summary>
        [DataMember]
        public String Chiamata_Stato { get; set; }

        [DataMember]
        public String Impianto_Indirizzo { get; set; }

        [DataMember]
        public String Chiamata_Apertura_DescrizioneBreve { get; set; }

        [DataMember]
        public String Chiamata_Chiusura_Descrizione { get; set; }

        [DataMember]
        public DateTime? Chiamata_Apertura_DataEdOra { get; set; }

        [DataMember]
        public string Chiamata_Apertura_Descrizione { get; set; }

        [DataMember]
        public int Chiamata_Anno { get; set; }

        /// <summary>
        /// Call is annullata
        /// </summary>
        [DataMember]
        public bool Chiamata_AnnullataDaCliente { get; set; }

        [DataMember]
        public int Chiamata_Numero { get; set; }

        [DataMember]
        public String Cliente_NomeCompleto { get; set; }

        [DataMember]
        public String Impianto_PossessoreChiavi { get; set; }

        [DataMember]
        public String Impianto_Codice { get; set; }

        [DataMember]
        public String Impianto_TipoContratto { get; set; }

        [DataMember]
        public String Impianto_Descrizione { get; set; }

        [DataMember]
        public String Impianto_Matricola { get; set; }

        [DataMember]
        public String Impianto_CodFabbr { get; set; }

        /// <summary>
        /// Stato
        /// </summary>
        [DataMember]
        public EnStatoChiamata Stato { get; set; }

        /// <summary>
        /// Int rappresentante la data di chiusura nel formato ddMMyyyy
        /// ES. 07092013 = 7 Settembre 2013
        /// </summary>
        public int Chiamata_DataChiusura { get; set; }

        /// <summary>
        /// Int rappresentante l'ora di chiusura in formato 24 ore 
        /// ES. 140659
        /// </summary>
        public int Chiamata_OraChiusura { get; set; }

        /// <summary>
        /// Serialized counterpart of the unmarked int pair above. Decoding 7092013 and 140659 gives
        /// day 7092013 / 1000000 = 7, month 7092013 / 10000 % 100 = 9, year 7092013 % 10000 = 2013,
        /// and hour 140659 / 10000 = 14, minute 140659 / 100 % 100 = 6, second 59. As an int,
        /// 07092013 is stored as 7092013.
        /// </summary>
        [DataMember]
        public DateTime? Chiamata_DataEdOraChiusura { get; set; }


        [DataMember]
        public DateTime? Chiamata_DataRestituzione { get; set; }

        /// <summary>
        /// Not a DataMember, so it is left out when serialized and a receiver gets false.
        /// </summary>
        public bool Chiamata_Sospesa { get; set; }

        /// <summary>
        /// The assigned resource id stays local; only Chiamata_RisorsaAssegnata below is
        /// serialized.
        /// </summary>
        public String Chiamata_IDRisorsaAssegnata { get; set; }
        [DataMember]
        public string Chiamata_RisorsaAssegnata { get; set; }

        /// <summary>
        /// Intero in ddMMyyyy
        /// 07092013 --> 7 Settembre 2013
        /// </summary>
        public int Chiamata_Accettazione_Data { get; set; }

        /// <summary>
        /// Neither acceptance int is a DataMember; Chiamata_DataEdOraAccettazione below carries the
        /// serialized acceptance time.
        /// </summary>
        public int Chiamata_OraAccettazione { get; set; }

        [DataMember]
        public DateTime? Chiamata_DataEdOraAccettazione { get; set; }
        
        [DataMember]
        public string Chiamata_RisorsaPerManutenzione { get; set; }

        /// <summary>
        /// Chiamata_InEsecuzione, Chiamata_Apertura_Data and Chiamata_Apertura_Ora are local only;
        /// the opening time is sent through Chiamata_Apertura_DataEdOra.
        /// </summary>
        public bool Chiamata_InEsecuzione { get; set; }

        public int Chiamata_Apertura_Data { get; set; }

        public int Chiamata_Apertura_Ora { get; set; }

        [DataMember]
        public string Cliente_Descrizione { get; set; }
        [DataMember]
        public string Cliente_Indirizzo { get; set; }
        [DataMember]
        public string Cliente_Localita { get; set; }

        [DataMember]
        public string Cliente_Provincia { get; set; }

        [DataMember]
        public string Richiedente_Nome { get; set; }

        [DataMember]
        public string Richiedente_Tel { get; set; }

        [DataMember]
        public string Richiedente_Cell { get; set; }

        [DataMember]
        public string Richiedente_Ruolo { get; set; }

        [DataMember]
        public string Chiamata_Priorita { get; set; }

        /// <summary>
        /// A Byte, so the reminder count ranges from 0 to 255.
        /// </summary>
        [DataMember]
        public Byte Chiamata_Solleciti_Numero { get; set; }

        [DataMember]
        public bool Impianto_PresenzaDisabile { get; set; }

        [DataMember]
        public bool Chiamata_ImpiantoFermo { get; set; }

        [DataMember]
        public string Chiamata_RisorsaPerChiamata { get; set; }

        [DataMember]
        public EnStatoAssegnazione Chiamata_StatoAssegnazione { get; set; }

        [DataMember]
        public string Tempi_Descrizione { get; set; }

        /// <summary>
        /// Chiamata_CondizioneUscita further down is a separate member with a near name; each is
        /// serialized on its own and neither is copied into the other here.
        /// </summary>
        [DataMember]
        public string Chiamata_CondizioneAllUscita { get; set; }

        [DataMember]
        public string Supervisore_NomeCompleto { get; set; }

        [DataMember]
        public string Supervisore_Telefono { get; set; }

        [DataMember]
        public string Ditta_RagioneSociale { get; set; }

        [DataMember]
        public string Ditta_Codice { get; set; }

        [DataMember]
        public int Ditta_CodiceCliente { get; set; }

        [DataMember]
        public string Impianto_CodiceDescrittivo { get; set; }

        [DataMember]
        public string Chiamata_CondizioneUscita { get; set; } 

        /// <summary>
        /// Telefono Risorsa
        /// </summary>
        [DataMember]
        public String Risorsa_Telefono { get; set; }

        /// <summary>
        /// Email RIsorsa
        /// </summary>
        [DataMember]
        public string Risorsa_Email { get; set; }

        [DataMember]
        public string Risorsa_Responsabile_Telefono { get; set; }

        [DataMember]
        public string Risorsa_Responsabile_Email { get; set; }

        [DataMember]
        public string Risorsa_Responsabile_Backup_Telefono { get; set; }

        [DataMember]
        public string Risorsa_Responsabile_Backup_Email { get; set; } 
        #endregion
        #region ROW        
        /// <summary>
        /// Row-type state kept apart from the call fields, as its own string.
        /// </summary>
        [DataMember]
        public string ChiamataRowTypeState { get; set; } 
        #endregion
    }
}
