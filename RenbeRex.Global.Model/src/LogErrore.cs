/*
 * Holds one error log entry as a data contract: an id, an optional timestamp, and the device,
 * company and user it came from, with the error message and stack trace.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.Global.Model
{
    [DataContract]
    [Serializable]
    public class LogErrore
    {
        [DataMember]
        public int ID { get; set; }
        /// <summary>
        /// Nullable, so an entry can go out with no timestamp.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> DataLog { get; set; }
        [DataMember]
        public string DeviceId { get; set; }
        [DataMember]
        public string Ditta { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public string StackTrace { get; set; }
        [DataMember]
        public string Username { get; set; }
    }
}
