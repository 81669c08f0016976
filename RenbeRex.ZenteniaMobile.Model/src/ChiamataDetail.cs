/*
 * Full detail of a service call as sent to the mobile client: identity by year and progressive
 * number, linked plant, administrator and resource, and the opening, acceptance, closing and
 * next-visit dates. It also holds assignment and suspension state, plant condition on arrival and
 * exit, suggested and performed works and post-it notes. Several dates come paired with a
 * _Description string; this class never derives one from the other, so whoever fills the object
 * must keep both consistent. Its only behavior is the constructor's defaulting.
 */
using System;
using System.Collections.Generic;
using RenbeRex.Global.Model;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class ChiamataDetail:ModelBase
    {
        [DataMember]
        public Int32 Progressivo { get; set; }

        [DataMember]
        public Int32 Anno { get; set; }

        [DataMember]
        public String NoteRifiuto { get; set; }

        [DataMember]
        public Amministratore Amministratore { get; set; }

        [DataMember]
        public Impianto Impianto { get; set; }

        [DataMember]
        public Risorsa Risorsa { get; set; }

        /// <summary>
        /// Nullable, so a call without an opening date stays null; the DataApertura_Description
        /// text is a separate member set independently.
        /// </summary>
        [DataMember]
        public DateTime? DataApertura { get; set; }

        [DataMember]
        public DateTime? DataProxVisitaManutenzione { get; set; }

        [DataMember]
        public String DataProxVisitaManutenzione_Description { get; set; }

        [DataMember]
        public String DataApertura_Description { get; set; }

        [DataMember]
        public String DescrizioneAperturaCompleta { get; set; }

        [DataMember]
        public List<Lavoro> LavoriEseguiti { get; set; }

        [DataMember]
        public List<Lavoro> LavoriSuggeriti { get; set; }

        [DataMember]
        public String Firmatario { get; set; }

        [DataMember]
        public String Richiedente_Nome { get; set; }

        [DataMember]
        public Byte[] Firma { get; set; }

        [DataMember]
        public String NoteSospensione { get; set; }

        [DataMember]
        public List<PostIt_Detail> PostIt { get; set; }

        /// <summary>
        /// Unlike PostIt, the constructor does not create this list, so it stays null until
        /// assigned.
        /// </summary>
        [DataMember]
        public List<PostIt_Detail> PostIt_Amministratore { get; set; }

        [DataMember]
        public String NotePerChiamatista { get; set; }

        /// <summary>
        /// Creates the plant, administrator and resource objects and the executed, suggested and
        /// post-it lists. PostIt_Amministratore and Partecipanti are left null. Deserialization
        /// through DataContractSerializer skips this constructor.
        /// </summary>
        public ChiamataDetail()
        {
            this.Impianto = new Impianto();
            this.Amministratore = new Amministratore();
            this.LavoriEseguiti = new List<Lavoro>();
            this.LavoriSuggeriti = new List<Lavoro>();
            Risorsa = new Risorsa();
            PostIt = new List<PostIt_Detail>();
        }

        [DataMember]
        public String DataRestituzione_Description { get; set; }

        [DataMember]
        public DateTime? DataEdOraChiusura { get; set; }

        [DataMember]
        public String DataEdOraChiusura_Description { get; set; }

        [DataMember]
        public String IDRisorsaAssegnata { get; set; }

        /// <summary>
        /// Has no DataMember attribute, so it is not part of the data contract. Only the
        /// DataEdOraAccettazione_Description text reaches the other side, and this value arrives as
        /// null.
        /// </summary>
        public DateTime? DataEdOraAccettazione { get; set; }

        [DataMember]
        public String DataEdOraAccettazione_Description { get; set; }

        /// <summary>
        /// Overall call state, kept beside StatoChiamataRisorsa, the state for the resource. The
        /// _description strings hold their text and are filled separately.
        /// </summary>
        [DataMember]
        public EnStatoChiamata StatoChiamata { get; set; }

        [DataMember]
        public EnStatoChiamataRisorsa StatoChiamataRisorsa { get; set; }

        [DataMember]
        public String StatoChiamata_description { get; set; }

        [DataMember]
        public bool InEsecuzione { get; set; }

        [DataMember]
        public String DescrizioneChiusura { get; set; }

        /// <summary>
        /// Other resources on the call; it is null unless assigned, because the constructor does
        /// not create it.
        /// </summary>
        [DataMember]
        public List<Risorsa> Partecipanti { get; set; }

        [DataMember]
        public Int32 AllegatiCount { get; set; }

        [DataMember]
        public String Richiedente_Telefono { get; set; }

        [DataMember]
        public String Richiedente_Note { get; set; }

        [DataMember]
        public String Richiedente_Ruolo { get; set; }

        [DataMember]
        public String IdVoceApertura { get; set; }

        [DataMember]
        public String IdPriorità { get; set; }

        [DataMember]
        public Int32 Solleciti { get; set; }

        [DataMember]
        public bool ImpiantoFermo { get; set; }

        [DataMember]
        public String IdStatoAssegnazione { get; set; }

        [DataMember]
        public DateTime? DataStatoAssegnazione { get; set; }

        /// <summary>
        /// Nullable Int32, so an absent value stays distinct from zero.
        /// </summary>
        [DataMember]
        public Int32? VisibilitaMobile { get; set; }

        [DataMember]
        public DateTime? DataVisibilitaMobile { get; set; }

        [DataMember]
        public String NotificaEmail { get; set; }

        [DataMember]
        public bool ChiamataSospesa { get; set; }

        [DataMember]
        public bool ChiamataInReperibilita { get; set; }

        [DataMember]
        public DateTime? DataStimaIntervento { get; set; }

        [DataMember]
        public bool ChiamataAnnullataCliente { get; set; }

        [DataMember]
        public String CodiceChiusuraChiamata { get; set; }

        /// <summary>
        /// These Chiamata_-prefixed assignment fields sit beside IdStatoAssegnazione and
        /// DataStatoAssegnazione; nothing in this class relates the two groups.
        /// </summary>
        [DataMember]
        public EnStatoAssegnazione Chiamata_StatoAssegnazione { get; set; }

        [DataMember]
        public DateTime? Chiamata_DataRestituzione { get; set; }

        [DataMember]
        public bool Chiamata_InAssegnazione { get; set; }

        /// <summary>
        /// Plant condition on arrival and on exit each come as a code, free notes and a text. The
        /// text is in CondizioneImpianto_Arrivo and CondizioneImpianto_Uscita below. Motivazione
        /// follows the same code, note and text layout.
        /// </summary>
        [DataMember]
        public String CondizioneImpianto_Arrivo_Code { get; set; }

        [DataMember]
        public String CondizioneImpianto_Arrivo_Note { get; set; }

        [DataMember]
        public String CondizioneImpianto_Uscita_Code { get; set; }

        [DataMember]
        public String CondizioneImpianto_Uscita_Note { get; set; }

        [DataMember]
        public String Motivazione_Code { get; set; }

        [DataMember]
        public String Motivazione_Note { get; set; }

        [DataMember]
        public String Motivazione { get; set; }

        [DataMember]
        public String CondizioneImpianto_Uscita { get; set; }

        [DataMember]
        public String CondizioneImpianto_Arrivo { get; set; }

        [DataMember]
        public String StatoChiamataRisorsa_description { get; set; }

        [DataMember]
        public DateTime? DataUltimaVisitaManutenzione { get; set; }

        [DataMember]
        public String UtenteCreazione { get; set; }

        [DataMember]
        public DateTime? DataeOraCreazione { get; set; }
    }
}
