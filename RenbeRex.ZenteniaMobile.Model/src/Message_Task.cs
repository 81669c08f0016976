using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// La classe di scambio deve avere le stesse proprietà della classe dell'EF
    /// invece la classe risultato deve implementare i campi della tabella più
    /// gli eventuali campi aggiuntivi richiesti dalla query.
    /// </summary>
    public class Message_Task
    {
        /// <summary>
        /// Only Id is marked DataMember and the class has no DataContract attribute, so the
        /// DataMember attribute has no effect on how the other properties serialize.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        public Nullable<int> IDUser { get; set; }
        /// <summary>
        /// Holds the numeric value of EnStateMessage; nullable, so null means no state was set.
        /// </summary>
        public Nullable<int> State { get; set; }
        /// <summary>
        /// Holds the numeric value of EnPriorityMessage, from 0 to 4.
        /// </summary>
        public Nullable<int> Priority { get; set; }
        public string Sender { get; set; }
        public string Dest { get; set; }
        public Nullable<System.DateTime> DateSended { get; set; }
        /// <summary>
        /// Nullable, so a message may have no scheduled send time.
        /// </summary>
        public Nullable<System.DateTime> DateSendScheduled { get; set; }
        public Nullable<System.DateTime> DateInsertJournal { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Error { get; set; }
        public Nullable<bool> IsHtml { get; set; }
        public string CCN { get; set; }
        public string CC { get; set; }
        public string SenderTitle { get; set; }        
    }
}
