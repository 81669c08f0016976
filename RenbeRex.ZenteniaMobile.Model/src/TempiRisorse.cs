using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Classe che mappa l'entityEleTabTRTempiRisorse
    /// </summary>
    [Serializable]
    [DataContract]
    public class TempiRisorse
    {
        //Id generato dal dataBase
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Resource that owns this time entry.
        /// </summary>
        [DataMember]
        public string IdRisorsa { get; set; }

       
        [DataMember]
        public bool Stato_ConfermatoDaPalamare { get; set; }

        //In quale tipo di attività dovrà impiegare il TimeTracking 
        [DataMember]
        public string TipologiaTempo { get; set; }     

        [DataMember]
        public DateTime? Data { get; set; }

        //Data e ora di inizio dello stato attuale di lavoro della risorsa
        [DataMember]
        public DateTime DataInizio { get; set; }

        //Data e ora di fine dello stato attuale di lavoro della risorsa
        [DataMember]
        public DateTime? DataFine { get; set; }

        //Descrizione della tipologia di attività corrente della risorsa
        [DataMember]
        public string TipoLavoro_string { get; set; }

        /// <summary>
        /// Duration is stored apart from the dates. Nothing here computes it from DataInizio and
        /// DataFine.
        /// </summary>
        [DataMember]
        public int DurataMovimento { get; set; }

        /// <summary>
        /// The linked activity objects are optional. Usually only the one that matches
        /// TipologiaTempo is filled, so check each for null before using it.
        /// </summary>
        [DataMember]
        public Riparazione Riparazione { get; set; }

        [DataMember]
        public string Stato_string { get; set; }

        [DataMember]
        public Impianto_Detail Impianto { get; set; }
        [DataMember]
        public Chiamata Chiamata { get; set; }

        [DataMember]
        public Lista_VisitaManutenzione_Item VisitaManutenzione
        { get; set; }

        [DataMember]
        public Visita Visita { get; set; }



        [DataMember]
        public EleTabTrAttivitaEAssenze AttivitaEAssenze { get; set; }

        [DataMember]
        public string Note { get; set; }

        [DataMember]
        public string Commessa_Descrizione { get; set; }
    }
}
