/*
 * Data-contract record of company settings that mirrors AnagraficaDitta but adds CodiceCliente and
 * VersioneWCF. It uses typed members where AnagraficaDitta uses strings: chiave is a Guid, and the
 * two Abilitato members are bool?.
 */
namespace RenbeRex.ElevApp.Model.Monitoring
{
    using System;
    using System.Runtime.Serialization;

    [DataContract()]
    public class Company
    {
        [DataMember()]
        public string Ditta { get; set; }

        [DataMember()]
        public string RagioneSociale { get; set; }

        [DataMember()]
        public string UrlWcfData { get; set; }

        /// <summary>
        /// Separate from UtentiElevApp below; the names differ only in case and serialize as
        /// distinct members.
        /// </summary>
        [DataMember()]
        public string UtentiElevapp { get; set; }

        [DataMember()]
        public string UserName { get; set; }

        [DataMember()]
        public string RemoteIP { get; set; }

        [DataMember()]
        public string DittaSulCliente { get; set; }

        /// <summary>
        /// Non-nullable Guid, so it reads Guid.Empty when unset or absent.
        /// </summary>
        [DataMember()]
        public Guid chiave { get; set; }

        [DataMember()]
        public string NetworkCredentialUser { get; set; }

        [DataMember()]
        public string NetworkCredentialPassword { get; set; }

        /// <summary>
        /// Nullable, so three states travel on the wire: true, false and null for not given.
        /// </summary>
        [DataMember()]
        public bool? AbilitatoAziUserPgm { get; set; }

        [DataMember()]
        public string UtentiElevApp { get; set; }

        [DataMember()]
        public string UtentiElevAppIncassi { get; set; }

        /// <summary>
        /// Nullable like AbilitatoAziUserPgm; null is kept distinct from false.
        /// </summary>
        [DataMember()]
        public bool? Abilitato_GestioneTempiRisorse { get; set; }

        [DataMember()]
        public string CodiceCliente { get; set; }

        [DataMember()]
        public string VersioneQuaneLix { get; set; }

        [DataMember()]
        public string VersioneWCF { get; set; }
    }
}
