/*
 * Flat data-contract record in which every member is a string, including the Abilitato and chiave
 * members. Company declares many of the same names with other types (Guid chiave, bool? flags), so
 * copying between the two needs explicit conversion.
 */
namespace RenbeRex.ElevApp.Model.Monitoring
{
    using System.Runtime.Serialization;
    #region AnagraficaDitta

    [DataContract()]
    public class AnagraficaDitta
    {

        [DataMember()]
        public string VersioneQuaneLix { get; set; }

        [DataMember()]
        public string Ditta { get; set; }

        [DataMember()]
        public string RagioneSociale { get; set; }

        [DataMember()]
        public string UrlWcfData { get; set; }

        /// <summary>
        /// UtentiElevapp and UtentiElevApp differ only in case; data member names are
        /// case-sensitive, so each is serialized as its own element.
        /// </summary>
        [DataMember()]
        public string UtentiElevapp { get; set; }

        [DataMember()]
        public string UserName { get; set; }

        [DataMember()]
        public string RemoteIP { get; set; }

        [DataMember()]
        public string PasswordWebService { get; set; }

        [DataMember()]
        public string DittaSulCliente { get; set; }

        /// <summary>
        /// Stored as a string here, while Company and DeviceLogon type chiave as Guid.
        /// </summary>
        [DataMember()]
        public string chiave { get; set; }

        [DataMember()]
        public string NetworkCredentialUser { get; set; }

        [DataMember()]
        public string NetworkCredentialPassword { get; set; }

        [DataMember()]
        public string AbilitatoAziUserPgm { get; set; }

        [DataMember()]
        public string UtentiElevApp { get; set; }

        [DataMember()]
        public string UtentiElevAppIncassi { get; set; }

        /// <summary>
        /// A string, not a bool, so any text, including null or empty, can arrive here.
        /// </summary>
        [DataMember()]
        public string Abilitato_GestioneTempiRisorse { get; set; }
    }
    #endregion
}
