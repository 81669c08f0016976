/*
 * Describes one configured company for transfer: identifiers and names, the service address and
 * remote host, web-service and network credentials, a Guid key, several per-feature user fields
 * held as strings, enable flags, a nullable Https value and version strings. Every property is a
 * data member, so the credential fields are serialized along with the rest of the record.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;


    /// <summary>
    /// Classe che riporta i dettagli delle ditte configurate
    /// </summary>
    [Serializable]
    [DataContract()]
    public class Config_AnagraficaDitta_Detail
    {
        #region PROPERTIES

        [DataMember()]
        public string VersioneQuaneLix { get; set; }
        [DataMember()]
        public string Ditta { get; set; }
        [DataMember()]
        public string RagioneSociale { get; set; }
        [DataMember()]
        public string UrlWcfData { get; set; }
        [DataMember()]
        public string RemoteIP { get; set; }
        [DataMember()]
        public string PasswordWebService { get; set; }
        [DataMember()]
        public string DittaSulCliente { get; set; }
        [DataMember()]
        public Guid chiave { get; set; }
        [DataMember()]
        public string NetworkCredentialUser { get; set; }
        [DataMember()]
        public string NetworkCredentialPassword { get; set; }
        [DataMember()]
        public string CodiceCliente { get; set; }
        /// <summary>
        /// These user fields are strings, so no format or numeric range is enforced here.
        /// </summary>
        [DataMember()]
        public string UtentiElevapp { get; set; }
        [DataMember()]
        public string UtentiElevappIncassi { get; set; }
        [DataMember()]
        public string UtentiElevappInventario { get; set; }
        [DataMember()]
        public string UtentiElevappTimbrature { get; set; }
        [DataMember()]
        public string UtentiElevappNFCWriter { get; set; }
        [DataMember()]
        public string UtentiElevappMagazzino { get; set; }
        [DataMember()]
        public bool AbilitatoAziUserPgm { get; set; }
        /// <summary>
        /// Attivo and Abilitato_GestioneTempiRisorse are nullable, so an absent value stays
        /// distinct from false; AbilitatoAziUserPgm is a plain bool and defaults to false.
        /// </summary>
        [DataMember()]
        public bool? Attivo { get; set; }
        [DataMember()]
        public bool? Abilitato_GestioneTempiRisorse { get; set; }
        [DataMember()]
        public string UtentiLettureIdriche { get; set; }
        /// <summary>
        /// A nullable int rather than a bool; its allowed values are not constrained here.
        /// </summary>
        [DataMember()]
        public int? Https { get; set; }

        [DataMember()]
        public string VersioneWCF { get; set; }
        [DataMember()]
        public bool? ReinoltroAutomaticoChiamate { get; set; }
        [DataMember()]
        public string NomeDittaZenteniaWeb { get; set; }
        /// <summary>
        /// Id is a string here, not an int.
        /// </summary>
        [DataMember()]
        public string Id { get; set; }
        #endregion
    }
}
