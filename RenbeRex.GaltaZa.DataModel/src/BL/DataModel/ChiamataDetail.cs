/*
 * Holds one record as scalar properties that sqlite-net maps to a row keyed by the ID inherited
 * from DataModelBase. It also carries an in-memory graph of objects and lists marked
 * SQLite.Ignore, which are never stored. The constructor creates every ignored object and list
 * except Firma, so a new instance needs no null checks before use. No property computes or updates
 * another, so paired values stay in step only if callers set both.
 */
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;

namespace RenbeRex.GaltaZa.BL.DataModel
{
    /// <summary>
    /// Inherits ModelBase's Data and validation through DataModelBase, which hides both from the
    /// table and from serialization.
    /// </summary>
    public class ChiamataDetail : DataModelBase
    {
        public int Progressivo { get; set; }
        public int Anno { get; set; }
        public string NoteRifiuto { get; set; }
        /// <summary>
        /// The stored code is the only part of the Impianto that persists with this row; the
        /// ignored Impianto object below is never filled from it here.
        /// </summary>
        public string CodiceImpianto { get; set; }
        [SQLite.Ignore]
        public Impianto Impianto { get; set; }
        [SQLite.Ignore]
        public Risorsa Risorsa { get; set; }
        public DateTime? DataApertura { get; set; }
        public DateTime? DataProxVisitaManutenzione { get; set; }
        /// <summary>
        /// Each *_Description string is a separate column next to its nullable date; nothing here
        /// derives it, so setting only the date leaves the text stale.
        /// </summary>
        public string DataProxVisitaManutenzione_Description { get; set; }
        public string DataApertura_Description { get; set; }

        [SQLite.Ignore]
        public List<PostIt_Detail> PostIt { get; set; }

        [SQLite.Ignore]
        public List<PostIt_Detail> PostIt_Amministratore { get; set; }

        /// <summary>
        /// Each instance gets its own fresh, empty lists and objects, so instances never share
        /// them; Firma stays null.
        /// </summary>
        public ChiamataDetail()
        {
            this.Impianto = new Impianto();
            Amministratore = new ZenteniaMobile.Model.Amministratore();
            LavoriEseguiti = new List<Lavoro>();
            LavoriSuggeriti = new List<Lavoro>();
            this.Risorsa = new Risorsa();
            PostIt = new List<PostIt_Detail>();
            PostIt_Amministratore = new List<PostIt_Detail>();
            Partecipanti = new List<Risorsa>();
        }

        [SQLite.Ignore]
        public ZenteniaMobile.Model.Amministratore Amministratore { get; set; }
        public string DescrizioneAperturaCompleta { get; set; }

        [SQLite.Ignore]
        public List<Lavoro> LavoriEseguiti { get; set; }

        [SQLite.Ignore]
        public List<Lavoro> LavoriSuggeriti { get; set; }

        public string Firmatario { get; set; }
        public string Richiedente_Nome { get; set; }

        /// <summary>
        /// Ignored, so the byte array is lost on a round trip through the table; only FirmaBase64
        /// is stored, and this class converts neither way.
        /// </summary>
        [SQLite.Ignore]
        public byte[] Firma { get; set; }
        public string FirmaBase64 { get; set; }
        public string NoteSospensione { get; set; }

        public string DataRestituzione_Description { get; set; }
        public DateTime? DataEdOraChiusura { get; set; }
        public string DataEdOraChiusura_Description { get; set; }
        public string IDRisorsaAssegnata { get; set; }
        public DateTime? DataEdOraAccettazione { get; set; }
        public string DataEdOraAccettazione_Description { get; set; }

        /// <summary>
        /// Stored as a column separate from IdStatoChiamata; setting one does not change the other.
        /// </summary>
        public EnStatoChiamata StatoChiamata { get; set; }

        public EnStatoChiamataRisorsa StatoChiamataRisorsa { get; set; }

        public string StatoChiamata_description { get; set; }

        public bool InEsecuzione { get; set; }
        public string DescrizioneChiusura { get; set; }

        [SQLite.Ignore]
        public List<Risorsa> Partecipanti { get; set; }

        public int AllegatiCount { get; set; }
        public string Richiedente_Telefono { get; set; }
        public string Richiedente_Note { get; set; }
        public string Richiedente_Ruolo { get; set; }

        public string IdVoceApertura { get; set; }
        public string IdPriorità { get; set; }
        public int Solleciti { get; set; }
        public bool ImpiantoFermo { get; set; }
        public string IdStatoAssegnazione { get; set; }
        public DateTime? DataStatoAssegnazione { get; set; }
        /// <summary>
        /// Nullable, so an unset value (null) stays distinct from 0.
        /// </summary>
        public int? VisibilitaMobile { get; set; }
        public DateTime? DataVisibilitaMobile { get; set; }
        public string NotificaEmail { get; set; }
        public bool ChiamataSospesa { get; set; }
        public bool ChiamataInReperibilita { get; set; }
        public DateTime? DataStimaIntervento { get; set; }
        public bool ChiamataAnnullataCliente { get; set; }
        public string CodiceChiusuraChiamata { get; set; }
        /// <summary>
        /// Enum column kept separately from the string IdStatoAssegnazione; nothing here maps
        /// between them.
        /// </summary>
        public EnStatoAssegnazione Chiamata_StatoAssegnazione { get; set; }
        public DateTime? Chiamata_DataRestituzione { get; set; }
        public bool Chiamata_InAssegnazione { get; set; }
        /// <summary>
        /// Each condition and reason has a _Code, a _Note and a plain text column, and all three
        /// are set independently.
        /// </summary>
        public string CondizioneImpianto_Arrivo_Code { get; set; }
        public string CondizioneImpianto_Arrivo_Note { get; set; }
        public string CondizioneImpianto_Uscita_Code { get; set; }
        public string CondizioneImpianto_Uscita_Note { get; set; }
        public string Motivazione_Code { get; set; }
        public string Motivazione_Note { get; set; }
        public string Motivazione { get; set; }
        public string CondizioneImpianto_Uscita { get; set; }
        public string CondizioneImpianto_Arrivo { get; set; }
        public string StatoChiamataRisorsa_description { get; set; }
        public DateTime? DataUltimaVisitaManutenzione { get; set; }
        public string NotePerChiamatista { get; set; }
        public int IdStatoChiamata { get; set; } 

        public int IdStatoChiamataRisorsa { get; set; }
    }

}
