/*
 * Carries user and company login data as a data contract. It holds identity and credentials, the
 * chosen company and the company list, device and notification tokens, per-module Enable_ flags,
 * and lists of enabled modules, company parameters and sites. Only properties marked [DataMember]
 * are serialized. Logged is computed from CodeUser on each read and is never sent, so a receiver
 * derives it from the CodeUser it gets.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Under DataContractSerializer, [DataContract] takes precedence over [Serializable]. The
    /// KnownType entries let Modulo, List&lt;Modulo&gt; and EnTipoAbilitazione values be read
    /// inside this contract.
    /// </summary>
    [Serializable]
    [KnownType(typeof(List<Modulo>))]
    [KnownType(typeof(Modulo))]
    [KnownType(typeof(EnTipoAbilitazione))]
    [DataContract()]
    public class UserLogin
    {
        [DataMember()]
        public string CompanyGroup { get; set; }
        /// <summary>
        /// Element type comes from the RenbeRex.ZenteniaMobile.Model namespace, not this one.
        /// </summary>
        [DataMember()]
        public List<RenbeRex.ZenteniaMobile.Model.Ditta> ListCompany { get; set; }
        [DataMember()]
        public string CompanyCode { get; set; }
        [DataMember()]
        public string TokenDevice { get; set; }
        [DataMember()]
        public string CodeUser { get; set; }
        [DataMember()]
        public string StringaSediSoloConAziUsPgm { get; set; }
        /// <summary>
        /// A plain bool; it reads false when unset or absent.
        /// </summary>
        [DataMember()]
        public bool SavePassword { get; set; }
        [DataMember()]
        public string Password { get; set; }
        [DataMember()]
        public string Username { get; set; }
        [DataMember()]
        public string UserState { get; set; }
        [DataMember()]
        public string AnaDittaKey { get; set; }
        [DataMember()]
        public string UserDescription { get; set; }
        [DataMember()]
        public string CompanyDescription { get; set; }
        [DataMember()]
        public string DatabaseVersion { get; set; }
        [DataMember()]
        public int IdLanguage { get; set; }
        [DataMember()]
        public bool Enable_Accounting { get; set; }
        [DataMember()]
        public bool Enable_Inventory { get; set; }
        [DataMember()]
        public bool Enable_ZenteniaMobile { get; set; }
        [DataMember()]
        public bool Enable_GestioneTempiRisorse { get; set; }
        /// <summary>
        /// Nullable, so null means no size was given, distinct from 0.
        /// </summary>
        [DataMember()]
        public double? FontSize { get; set; }
        [DataMember()]
        public string NotificationId { get; set; }
        [DataMember()]
        public string UserId { get; set; }
        /// <summary>
        /// Nullable int rather than bool, so it can carry null or any integer value.
        /// </summary>
        [DataMember()]
        public int? Https { get; set; }
        /// <summary>
        /// Not a DataMember, so it is never serialized. It returns false for a null or empty
        /// CodeUser and true for any other value; for example, "  " gives true because whitespace
        /// is not empty.
        /// </summary>
        public bool Logged { get { return !string.IsNullOrEmpty(this.CodeUser); } }

        /// <summary>
        /// Null when unset; a null list is distinct from an empty one on the wire.
        /// </summary>
        [DataMember()]
        public List<Modulo> ModuliAbilitati { get; set; }

        [DataMember()]
        public bool Enable_ElevApp { get; set; }

        [DataMember()]
        public bool Enable_ZenteniaMobile_Montaggi { get; set; }

        [DataMember()]
        public bool Enable_Store { get; set; }

        [DataMember()]
        public bool Enable_Attendence { get; set; }

        [DataMember()]
        public bool Enable_NFCWriter { get; set; }

        /// <summary>
        /// DataContractSerializer writes a byte array as one base64 value.
        /// </summary>
        [DataMember()]
        public byte[] Image { get; set; }

        /// <summary>
        /// Null when unset, like the other lists in this class.
        /// </summary>
        [DataMember()]
        public List<Config> ParametriDitta { get; set; }

        [DataMember()]
        public bool Enable_Supervisione { get; set; }

        [DataMember()]
        public EnStatoUtente StatoUtente { get; set; }

        [DataMember()]
        public EnStatoPassword StatoPassword { get; set; }

        /// <summary>
        /// Nullable; null means no validation date was given.
        /// </summary>
        [DataMember()]
        public System.DateTime? DataValidazioneUtente { get; set; }

        [DataMember()]
        public bool Enable_LettureIdriche { get; set; }

        [DataMember()]
        public List<SedeDitta> SediAbilitate { get; set; }

        /// <summary>
        /// Nullable int; null is kept distinct from 0.
        /// </summary>
        [DataMember()]
        public int? TipoLogin { get; set; }
    }
}
