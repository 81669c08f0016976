/*
 * Carries one device login as a data contract: the device's id, model, platform and version, the
 * company code and user, the login time, a token id, the language, the app build and a test flag.
 * Every property is a DataMember, so the serializer writes each one under its property name.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.Global.Model
{
    [DataContract]
    [Serializable]
    public class DeviceLogon
    {
        [DataMember]
        public string Chiave { get; set; }
        [DataMember]
        public string DeviceId { get; set; }
        [DataMember]
        public string CodiceDitta { get; set; }
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public DateTime DataLogin { get; set; }
        [DataMember]
        public string DeviceModel { get; set; }
        [DataMember]
        public string DevicePlatform { get; set; }
        [DataMember]
        public string DeviceVersion { get; set; }
        [DataMember]
        public string TokenId { get; set; }
        [DataMember]
        public int? IdLanguage { get; set; }
        [DataMember]
        public string AppVersion { get; set; }
        /// <summary>
        /// Nullable, so a login that sends no value stays apart from one that sends false.
        /// </summary>
        [DataMember]
        public bool? IsTest { get; set; }
    }
}
