/*
 * Holds one operation log entry as a data contract, with the same id, timestamp, device, company
 * and user fields as LogErrore, but a page name and an optional integer duration in place of error
 * details.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.Global.Model
{
    [DataContract]
    [Serializable]
    public class LogOperation
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public Nullable<DateTime> DataLog { get; set; }
        [DataMember]
        public string DeviceId { get; set; }
        [DataMember]
        public string Ditta { get; set; }
        [DataMember]
        public string Page { get; set; }
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public int? Duration { get; set; }
    }
}
