/*
 * Describes one timed entry for a resource: its Sequenza, an optional date, start and end, a
 * DurataMovimento value, and the activity it refers to through ID_Attivita, Index_Attivita and
 * DescrizioneAttivita. TurnoIniziato is a bool?, so it has three states: true, false and null when
 * unset.
 */
using System;
using System.Runtime.Serialization;


namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Timbratura
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string IDRisorsa { get; set; }

        [DataMember]
        public DateTime? Data { get; set; }

        [DataMember]
        public int Sequenza { get; set; }

        [DataMember]
        public DateTime? DataInizio { get; set; }

        [DataMember]
        public DateTime? DataFine { get; set; }

        /// <summary>
        /// Stored on its own. Nothing here computes it from DataInizio and DataFine, so the three
        /// can disagree if only some are updated.
        /// </summary>
        [DataMember]
        public int DurataMovimento { get; set; }

        [DataMember]
        public string DescrizioneAttivita { get; set; }


        [DataMember]
        public string Index_Attivita { get; set; }

        [DataMember]
        public string ID_Attivita { get; set; }

        [DataMember]
        public bool? TurnoIniziato { get; set; }
    }
}
