using RenbeRex.Global.Model;
using System;

namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Classe in grado di mostrare i dati del cliente
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class Portal_Zentenia_Cliente_Info
    {
        /// <summary>
        /// Codice del cliente
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public int Codice { get; set; }

        /// <summary>
        /// Ragione sociale
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string RagioneSociale { get; set; }

        /// <summary>
        /// Indirizzo del cliente
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Indirizzo { get; set; }

        /// <summary>
        /// Località del cliente
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Localita { get; set; }

        /// <summary>
        /// Partita IVA
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string PartitaIva { get; set; }

        /// <summary>
        /// Codice Fiscale
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string CodiceFiscale { get; set; }

        /// <summary>
        /// Numero di Fax
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Fax { get; set; }

        /// <summary>
        /// Telefono
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Telefono { get; set; }

        /// <summary>
        /// Posta elettronica
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string ClEmail { get; set; }

        /// <summary>
        /// Testo
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string IndirizzoInternet { get; set; }

        /// <summary>
        /// Posta elettronica certificata
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string EmailPec { get; set; }


        /// <summary>
        /// Indirizzo posta elettronica per comunicazioni
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string EmailComunicazioni { get; set; }

        /// <summary>
        /// Indirizzo posta elettronica del titolare
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string EmailTitolare { get; set; }

        /// <summary>
        /// Indirizzo posta elettronica dell'amministrazione
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string EmailAmministrazione { get; set; }

        /// <summary>
        /// Indirizzo posta elettronica per l'invio delle conferme ordine
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string EmailInvioConfermeOrdine { get; set; }

        /// <summary>
        /// Indirizzo posta elettronica per l'invio delle fatture
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string EmailInvioFatture { get; set; }

        /// <summary>
        /// Elen copdi poste elettroniche per l'invio delle fatture in CC
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string EmailInvioFattureCc { get; set; }

        /// <summary>
        /// Indirizzo per l'invio delle notifiche per le richieste di assistenza
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string EmailNotificaRichiesteAssistenza { get; set; }

        /// <summary>
        /// Nome del'utente editor del cliente
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Editor_Nome { get; set; }

        /// <summary>
        /// Cognome dell'utente editor del cliente
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Editor_Cognome { get; set; }

        /// <summary>
        /// Email dell'utente editor del cliente
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Editor_Email { get; set; }
    }
}
