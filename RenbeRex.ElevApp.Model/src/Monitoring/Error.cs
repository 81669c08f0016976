/*
 * Data-contract record for one error entry. Log declares the same six members with the same names
 * and types.
 */
namespace RenbeRex.ElevApp.Model.Monitoring
{
    using System;
    using System.Runtime.Serialization;

    [DataContract()]
    public class Error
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

        /// <summary>
        /// Non-nullable int; it reads 0 when unset.
        /// </summary>
        [DataMember()]
        public int id { get; set; }
    }
}
