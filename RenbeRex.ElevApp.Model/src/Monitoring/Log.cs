/*
 * Data-contract record with the same six members as Error: company, user, stack trace, message,
 * optional timestamp and id.
 */
namespace RenbeRex.ElevApp.Model.Monitoring
{
    using System;
    using System.Runtime.Serialization;

    [DataContract()]
    public class Log
    {
        [DataMember()]
        public string Ditta { get; set; }

        [DataMember()]
        public string UserName { get; set; }

        [DataMember()]
        public string StackTrace { get; set; }

        [DataMember()]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Nullable; null means no timestamp was given.
        /// </summary>
        [DataMember()]
        public DateTime? DataLog { get; set; }

        [DataMember()]
        public int id { get; set; }
    }
}
