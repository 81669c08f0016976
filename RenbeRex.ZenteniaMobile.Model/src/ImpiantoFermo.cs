/*
 * Records the stop state of an installation: its status and description, stop dates and times, who
 * set or ended the stop, the cause and the total minutes. DataContractSerializer writes only the
 * members that carry DataMember.
 */
using RenbeRex.Global.Model;
using System;



namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Classe che descrive le informazioni di un pianto loccato
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class ImpiantoFermo
    {
        [System.Runtime.Serialization.DataMember]
        public EnStatoImpianto Stato { get; set; }

        /// <summary>
        /// This property has no DataMember, so DataContractSerializer leaves it out. It reads false
        /// after deserialization unless it is set again.
        /// </summary>
        public bool StatoBool { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string Stato_Descrizione { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public string NoteBloccoImpianto { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public DateTime? DataEOraFermoImpianto { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public DateTime? DataOraInizioFermo { get; set; }
        
        /// <summary>
        /// The lowercase name is also the serialized name, so renaming it changes the contract.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public DateTime? dataOraFineFermo { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public string UtenteFIneFermo { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public string ProgrammaFIneFermo { get; set; }

        /// <summary>
        /// Codice della causale bloccoi impianto
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public CausaleFermoImpianto CausaleFermo { get; set; }
        
        /// <summary>
        /// The total minutes are held as text, not as a number.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string TotaleMinutiFermo { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public string ImpostatoDaUtente { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public string ImpostatoDaProgramma { get; set; }
    }
}
