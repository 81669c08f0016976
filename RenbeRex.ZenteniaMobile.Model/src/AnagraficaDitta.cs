using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Login and endpoint details for one company. User and Password are DataMembers, so they are
    /// serialised in whatever form they are given.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AnagraficaDitta
    {
        /// <summary>
        /// URL del servizio Wcf
        /// </summary>
        [DataMember]
        public String UrlWcf { get; set; }
        /// <summary>
        /// USERNAME
        /// </summary>
        [DataMember]
        public String User { get; set; }
        /// <summary>
        /// PASSWORD
        /// </summary>
        [DataMember]
        public String Password { get; set; }
        /// <summary>
        /// CODICE DELLA DITTA
        /// </summary>
        [DataMember]
        public string CompayCode { get; set; }

        /// <summary>
        /// UTENTE CHE ESEGUE IL LOGIN
        /// </summary>
        [DataMember]
        public string UserLogged { get; set; }

        /// <summary>
        /// DESCRIZIONE DITTA
        /// </summary>
        [DataMember]
        public string CompanyDescription { get; set; }
    }
}
