namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;


    /// <summary>
    /// Classe che riporta i dettagli delle ditte configurate
    /// </summary>
    [DataContract()]
    public class Config_AnagraficaDitta_Elenco_Item
    {
        #region PROPERTIES

        /// <summary>
        /// Elenco_Item is the list-row form of a company. It lacks the per-function user fields and
        /// the other extra members of Config_AnagraficaDitta_Detail.
        /// </summary>
        [DataMember()]
        public string Id { get; set; }

        /// <summary>
        /// Versione archivi per quanelix
        /// </summary>
        [DataMember()]
        public string VersioneQuaneLix { get; set; }

        /// <summary>
        /// codice ditta
        /// </summary>
        [DataMember()]
        public string Ditta { get; set; }

        /// <summary>
        /// ragione sociale della ditta
        /// </summary>
        [DataMember()]
        public string RagioneSociale { get; set; }

        /// <summary>
        /// url wcf contenente la ditta
        /// </summary>
        [DataMember()]
        public string UrlWcfData { get; set; }

        /// <summary>
        /// url per connessione remota
        /// </summary>
        [DataMember()]
        public string RemoteIP { get; set; }

        /// <summary>
        /// password wcf dati
        /// </summary>
        [DataMember()]
        public string PasswordWebService { get; set; }

        /// <summary>
        /// ditta di quanelix da passare per creare una nuova azienda quanelix associata al cliente
        /// </summary>
        [DataMember()]
        public string DittaSulCliente { get; set; }

        /// <summary>
        /// chiave is a non-nullable Guid, so an unassigned value serializes as Guid.Empty.
        /// </summary>
        [DataMember()]
        public Guid chiave { get; set; }
        [DataMember()]
        public string NetworkCredentialUser { get; set; }

        [DataMember()]
        public string NetworkCredentialPassword { get; set; }

        /// <summary>
        /// AbilitatoAziUserPgm is a plain bool, so a missing value reads as false.
        /// Abilitato_GestioneTempiRisorse is nullable and can distinguish unset.
        /// </summary>
        [DataMember()]
        public bool AbilitatoAziUserPgm { get; set; }

        [DataMember()]
        public bool? Abilitato_GestioneTempiRisorse { get; set; }
        #endregion
    }
}
