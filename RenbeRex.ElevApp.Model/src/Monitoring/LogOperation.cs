/*
 * Data-contract record of one operation entry: id, log time, page, user, company, start and end
 * times, and device id.
 */
namespace RenbeRex.ElevApp.Model.Monitoring
{
    using System;
    using System.Runtime.Serialization;

    [DataContract()]
    public class LogOperation
    {
        #region Constructor
        public LogOperation()
        {
        }
        #endregion

        #region Properties

        [DataMember()]
        public int id { get; set; }

        /// <summary>
        /// All three dates in this class are nullable, so null marks an absent value instead of
        /// DateTime.MinValue.
        /// </summary>
        [DataMember()]
        public DateTime? DataLog { get; set; }

        [DataMember()]
        public string Page { get; set; }

        [DataMember()]
        public string UserName { get; set; }

        [DataMember()]
        public string Ditta { get; set; }

        [DataMember()]
        public DateTime? dataInizio { get; set; }

        /// <summary>
        /// Kept as a separate value from dataInizio; nothing here derives one from the other.
        /// </summary>
        [DataMember()]
        public DateTime? dataFine { get; set; }

        [DataMember()]
        public string DeviceId { get; set; }
        #endregion
    }
}
