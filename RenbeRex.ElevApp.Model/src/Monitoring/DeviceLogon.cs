/*
 * Data-contract record of one device login: company code, user, time, key, device id and info,
 * password and token.
 */
namespace RenbeRex.ElevApp.Model.Monitoring
{
    using System;
    using System.Runtime.Serialization;

    [DataContract()]
    public class DeviceLogon
    {

        [DataMember()]
        public string codiceDitta { get; set; }

        [DataMember()]
        public string userName { get; set; }

        /// <summary>
        /// Non-nullable, so it reads DateTime.MinValue when unset.
        /// </summary>
        [DataMember()]
        public DateTime dataLogin { get; set; }

        /// <summary>
        /// Reads Guid.Empty when unset.
        /// </summary>
        [DataMember()]
        public Guid chiave { get; set; }

        [DataMember()]
        public string deviceId { get; set; }

        [DataMember()]
        public string Password { get; set; }

        [DataMember()]
        public string infoDevice { get; set; }

        [DataMember()]
        public string tokenId { get; set; }
    }
}
