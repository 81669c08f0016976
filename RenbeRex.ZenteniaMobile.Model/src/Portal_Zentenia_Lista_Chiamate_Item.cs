/*
 * Holds one row of a call list, combining call, plant, customer, requester, assigned resource and
 * billing data in a single flat data contract. Only members marked DataMember are serialized by
 * DataContractSerializer. The split integer dates and times, the suspended and in-execution flags
 * and the assigned resource ID have no attribute, so they exist only in memory and arrive as
 * defaults (0, false, null) after a round trip. Invoice references nest as a list of
 * Portal_Zentenia_Intervento_Fattura_Detail.
 */
using System;
using System.Collections.Generic;

namespace RenbeRex.ZenteniaMobile.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class Portal_Zentenia_Lista_Chiamate_Item
    {
        /// <summary>
        /// Chiamata_Stato is stored text beside the Stato enum further down, and the two are not
        /// kept in step by this type.
        /// </summary>
        [DataMember]
        public string Chiamata_Stato { get; set; }

        [DataMember]
        public string Impianto_Indirizzo { get; set; }

        [DataMember]
        public string Chiamata_Apertura_DescrizioneBreve { get; set; }

        [DataMember]
        public string Chiamata_Chiusura_Descrizione { get; set; }

        [DataMember]
        public DateTime? Chiamata_Apertura_DataEdOra { get; set; }

        [DataMember]
        public string Chiamata_Apertura_Descrizione { get; set; }

        /// <summary>
        /// The year and the number are non-nullable ints, so an unset pair reads as 0 and 0.
        /// </summary>
        [DataMember]
        public int Chiamata_Anno { get; set; }

        [DataMember]
        public bool Chiamata_AnnullataDaCliente { get; set; }

        [DataMember]
        public int Chiamata_Numero { get; set; }

        [DataMember]
        public string Cliente_NomeCompleto { get; set; }

        [DataMember]
        public string Impianto_PossessoreChiavi { get; set; }

        [DataMember]
        public string Impianto_Codice { get; set; }

        [DataMember]
        public string Impianto_TipoContratto { get; set; }

        [DataMember]
        public string Impianto_Descrizione { get; set; }

        [DataMember]
        public string Impianto_Matricola { get; set; }

        [DataMember]
        public string Impianto_CodFabbr { get; set; }

        [DataMember]
        public string Impianto_Localita { get; set; }

        /// <summary>
        /// Stato is the enum form of the call state. It is in the contract alongside the text in
        /// Chiamata_Stato.
        /// </summary>
        [DataMember]
        public EnStatoChiamata Stato { get; set; }

        /// <summary>
        /// The closing date and time are integer members without DataMember, so they are not
        /// serialized. Only Chiamata_DataEdOraChiusura below crosses the wire.
        /// </summary>
        public int Chiamata_DataChiusura { get; set; }

        public int Chiamata_OraChiusura { get; set; }

        [DataMember]
        public DateTime? Chiamata_DataEdOraChiusura { get; set; }

        [DataMember]
        public DateTime? Chiamata_DataRestituzione { get; set; }

        /// <summary>
        /// Not in the contract, so after deserialization this reads false whatever the sender held.
        /// </summary>
        public Boolean Chiamata_Sospesa { get; set; }

        /// <summary>
        /// The resource ID stays local, while the Chiamata_RisorsaAssegnata text is serialized.
        /// </summary>
        public string Chiamata_IDRisorsaAssegnata { get; set; }

        [DataMember]
        public string Chiamata_RisorsaAssegnata { get; set; }

        /// <summary>
        /// The integer acceptance date and time are also outside the contract. Receivers get only
        /// Chiamata_DataEdOraAccettazione.
        /// </summary>
        public int Chiamata_Accettazione_Data { get; set; }

        public int Chiamata_OraAccettazione { get; set; }

        [DataMember]
        public DateTime? Chiamata_DataEdOraAccettazione { get; set; }

        [DataMember]
        public string Chiamata_RisorsaPerManutenzione { get; set; }

        /// <summary>
        /// In-execution, opening date and opening time are outside the contract.
        /// Chiamata_Apertura_DataEdOra carries the opening moment instead.
        /// </summary>
        public Boolean Chiamata_InEsecuzione { get; set; }

        public int Chiamata_Apertura_Data { get; set; }

        public int Chiamata_Apertura_Ora { get; set; }

        [DataMember]
        public string Cliente_Descrizione { get; set; }

        [DataMember]
        public int Cliente_Codice { get; set; }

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
        /// The reminder count is a byte, so it holds 0 to 255.
        /// </summary>
        [DataMember]
        public byte Chiamata_Solleciti_Numero { get; set; }

        [DataMember]
        public bool Impianto_PresenzaDisabile { get; set; }

        [DataMember]
        public int Impianto_CodiceLocalita { get; set; }

        [DataMember]
        public bool Chiamata_ImpiantoFermo { get; set; }

        [DataMember]
        public string Chiamata_RisorsaPerChiamata { get; set; }

        [DataMember]
        public EnStatoAssegnazione Chiamata_StatoAssegnazione { get; set; }

        [DataMember]
        public string Tempi_Descrizione { get; set; }

        /// <summary>
        /// Chiamata_CondizioneAllUscita and Chiamata_CondizioneUscita are separate members with
        /// separate wire names, and each must be set on its own.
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

        [DataMember]
        public string Risorsa_Telefono { get; set; }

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

        [DataMember]
        public string Chiamata_LavoriEseguiti { get; set; }

        /// <summary>
        /// Billing status, amount and document reference are independent members.
        /// Chiamata_Fattura_Importo is a plain double and does not sum the nested invoice list.
        /// </summary>
        [DataMember]
        public EnInterventoFatturazioneStato Chiamata_Fattura_Stato { get; set; }

        [DataMember]
        public double Chiamata_Fattura_Importo { get; set; }

        [DataMember]
        public string Chiamata_Fattura_EstremiDocumento { get; set; }

        /// <summary>
        /// Null unless assigned. An empty list and a null list serialize differently.
        /// </summary>
        [DataMember]
        public List<Portal_Zentenia_Intervento_Fattura_Detail> Chiamata_Fatturazione_Fatture { get; set; }

        [DataMember]
        public string ChiamataRowTypeState { get; set; }

        /// <summary>
        /// GradoVisibilita is nullable, so a missing value stays null instead of 0.
        /// </summary>
        [DataMember]
        public int? GradoVisibilita { get; set; }

    }
}
