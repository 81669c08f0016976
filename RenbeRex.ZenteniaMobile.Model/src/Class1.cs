/*
 * Defines the serializable data shapes that carry quotes, orders, inspection and maintenance
 * visits, service calls, call priorities and activity/absence table entries between the Zentenia
 * portal and mobile client. Most types derive from ModelBase and hold only auto-properties, so all
 * values are set by whoever fills them; no member derives one value from another. Only properties
 * marked [DataMember] travel through DataContractSerializer, and each keeps its property name on
 * the wire. The detail types' constructors pre-allocate nested objects and some lists, but
 * DataContractSerializer does not run constructors when it deserializes, so those defaults hold
 * only for instances built in code.
 */
using System;
using System.Collections.Generic;
using RenbeRex.Global.Model;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace RenbeRex.ZenteniaMobile.Model
{
    #region --Preventivi--

    /// <summary>
    /// One row of a quote list. Every property is a [DataMember] with no explicit Name, so the wire
    /// name is the property name, and renaming any property breaks clients that exchange this
    /// contract.
    /// </summary>
    [Serializable()]
    [DataContract()]
    public class Portal_Zentenia_Lista_Preventivo_Item : ModelBase
    {
        public Portal_Zentenia_Lista_Preventivo_Item()
            : base()
        {

        }
        [DataMember]
        public string Codice { get; set; }
        [DataMember]
        public string Stato { get; set; }
        [DataMember]
        public string Cliente { get; set; }
        [DataMember]
        public string Amministratore { get; set; }
        [DataMember]
        public string Lavori_Tipologia { get; set; }
        [DataMember]
        public string Impianto_Indirizzo { get; set; }
        /// <summary>
        /// The class does not compute PrezzoTotale from PrezzoUnitario, Quantita and Sconto, or
        /// PrezzoNetto from anything else. Each double is stored exactly as assigned, and nothing
        /// here checks that they agree.
        /// </summary>
        [DataMember]
        public double PrezzoNetto { get; set; }
        [DataMember]
        public double PrezzoUnitario { get; set; }
        [DataMember]
        public double Sconto { get; set; }
        [DataMember]
        public int Quantita { get; set; }
        [DataMember]
        public double PrezzoTotale { get; set; }
        /// <summary>
        /// Documento_Data and Documento_Data_ToString are separate members. Changing the date does
        /// not update the text, so the producer must set both.
        /// </summary>
        [DataMember]
        public DateTime Documento_Data { get; set; }
        [DataMember]
        public string Documento_Data_ToString { get; set; }
        [DataMember]
        public string Offerta_Numero { get; set; }
        /// <summary>
        /// Numero is an int, while Codice and Offerta_Numero are strings. The three are independent
        /// fields with no link enforced here.
        /// </summary>
        [DataMember]
        public int Numero { get;set;}
        [DataMember]
        public string Offerta_Tipo { get; set; }
        
        [DataMember]
        public string Documento_DescrizioneTipo { get; set; }
        
        [DataMember]
        public string Impianto_Localita { get; set; }
        
        [DataMember]
        public string Impianto_Provincia { get; set; }
        
        [DataMember]
        public string Lavori_Lista { get; set; }
    }

    #endregion

    #region --VisiteIspettive--

    /// <summary>
    /// One row of the inspection-visit schedule. Unlike the quote row it carries only
    /// [DataContract], not [Serializable], so it goes through DataContractSerializer, not through
    /// binary or [Serializable]-based paths.
    /// </summary>
    [DataContract()]
    public class Portal_Zentenia_Lista_ProspettoVisiteIspettive_Item : ModelBase
    {
        [DataMember]
        public string Cliente_NomeCompleto { get; set; }
        [DataMember]
        public string Impianto_Indirizzo { get; set; }
        [DataMember]
        public string Impianto_Codice { get; set; }
        [DataMember]
        public string Impianto_Localita { get; set; }
        [DataMember]
        public EnImpiantoStato Impianto_Stato { get; set; }
        [DataMember]
        public string Visita_Tipo { get; set; }
        /// <summary>
        /// The int and nullable DateTime forms of the visit date are carried side by side. Nothing
        /// here keeps them in step, and the int defaults to 0 when unset while the DateTime?
        /// defaults to null.
        /// </summary>
        [DataMember]
        public int Visita_Data_int { get; set; }
        [DataMember]
        public DateTime? Visita_Data { get; set; }
        [DataMember]
        public int ProssimaVisita_Data_int { get; set; }
        [DataMember]
        public DateTime? ProssimaVisita_Data { get; set; }
        [DataMember]
        public string Visita_Tipo_Code { get; set; }
        [DataMember]
        public string Visita_Ente { get; set; }
        /// <summary>
        /// Visita_Esito and Visita_Esito_ToString are independent. A client that shows the text
        /// must not assume it matches the enum unless the producer sets both.
        /// </summary>
        [DataMember]
        public EnEsitoVisitaIspettiva Visita_Esito { get; set; }
        [DataMember]
        public string Visita_Esito_ToString { get; set; }
        /// <summary>
        /// The state of the next visit date comes as an enum with its own text companion on the
        /// following member. Both must be filled together by the producer.
        /// </summary>
        [DataMember]
        public EnStatoDataProssimaVisitaIspettiva ProssimaVisita_StatoDataVisita { get; set; }
        [DataMember]
        public string ProssimaVisita_StatoDataVisita_ToString { get; set; }
        [DataMember]
        public string ProssimaVisita_EnteTeorico { get; set; }
    }

    #endregion

    #region -- VisiteManutenzione -- 

    /// <summary>
    /// One row of the maintenance-visit schedule. It uses the same names and types as the first ten
    /// members of the inspection row, so list code can treat the two alike for those fields, but it
    /// is a separate contract.
    /// </summary>
    [DataContract()]
    public class Portal_Zentenia_Lista_ProspettoVisiteManutenzione_Item : ModelBase
    {
        [DataMember]
        public string Cliente_NomeCompleto { get; set; }
        [DataMember]
        public string Impianto_Indirizzo { get; set; }
        [DataMember]
        public string Impianto_Codice { get; set; }
        [DataMember]
        public string Impianto_Localita { get; set; }
        [DataMember]
        public EnImpiantoStato Impianto_Stato { get; set; }
        [DataMember]
        public string Visita_Tipo { get; set; }
        [DataMember]
        public int Visita_Data_int { get; set; }
        [DataMember]
        public DateTime? Visita_Data { get; set; }
        [DataMember]
        public int ProssimaVisita_Data_int { get; set; }
        [DataMember]
        public DateTime? ProssimaVisita_Data { get; set; }
    }

    #endregion

    #region --Ordini--

    /// <summary>
    /// Header of an order as shown on the portal: numbering, type, description, amount and status
    /// for one installation.
    /// </summary>
    [Serializable()]
    [DataContract()]
    public class Portal_Zentenia_OrdineDetail : ModelBase
    {
        public Portal_Zentenia_OrdineDetail()
            : base()
        {
            // The constructor pre-creates Impianto so code that builds an instance can set
            // installation fields right away. After deserialization, Impianto is whatever the
            // payload held, possibly null.
            this.Impianto = new Impianto();

        }
        [DataMember]
        public Impianto Impianto { get; set; }
        [DataMember]
        public string Codice { get; set; }
        [DataMember]
        public int Numero { get; set; }
        [DataMember]
        public string DataToString { get; set; }
        [DataMember]
        public int Tipo { get; set; }
        [DataMember]
        public string Descrizione { get; set; }
        [DataMember]
        public string Testo { get; set; }
        [DataMember]
        public double Importo { get; set; }
        /// <summary>
        /// Importo and ImportoToString are both sent. The formatted text is not derived from the
        /// double here, so the two can disagree if only one is set.
        /// </summary>
        [DataMember]
        public string ImportoToString { get; set; }
        [DataMember]
        public string TipoDoc { get; set; }
        [DataMember]
        public string Stato { get; set; }
        /// <summary>
        /// CodiceStato is the numeric status and Stato its text. Both are plain fields with no
        /// mapping between them in this class.
        /// </summary>
        [DataMember]
        public int CodiceStato { get; set; }

    }

    #endregion

    #region --Preventivi--

    /// <summary>
    /// This has the same members and the same initialisation as Portal_Zentenia_OrdineDetail but is a
    /// separate contract type. A change to one is not carried over to the other.
    /// </summary>
    [Serializable()]
    [DataContract()]
    public class Portal_Zentenia_PreventivoDetail : ModelBase
    {
        public Portal_Zentenia_PreventivoDetail()
            : base()
        {
            // As with the order detail, this allocation holds only for objects created by this
            // constructor, not for ones produced by DataContractSerializer.
            this.Impianto = new Impianto();

        }
        [DataMember]
        public Impianto Impianto { get; set; }
        [DataMember]
        public string Codice { get; set; }
        [DataMember]
        public int Numero { get; set; }
        [DataMember]
        public string DataToString { get; set; }
        [DataMember]
        public int Tipo { get; set; }
        [DataMember]
        public string Descrizione { get; set; }
        [DataMember]
        public string Testo { get; set; }
        [DataMember]
        public double Importo { get; set; }
        [DataMember]
        public string ImportoToString { get; set; }
        [DataMember]
        public string TipoDoc { get; set; }
        [DataMember]
        public string Stato { get; set; }
        [DataMember]
        public int CodiceStato { get; set; }

    }

    #endregion

    #region --VisiteIspettive--

    /// <summary>
    /// Full detail of one inspection visit: installation, administrator, technician resource, work
    /// done and suggested, signature, notes, invoices and the visit's own inspection data.
    /// </summary>
    [Serializable()]
    [DataContract()]
    public class Portal_Zentenia_VisitaIspettivaDetail : ModelBase
    {
        [DataMember]
        public Impianto Impianto
        {
            get;
            set;
        }
        [DataMember]
        public Amministratore Amministratore
        {
            get;
            set;
        }
        [DataMember]
        public List<Lavoro> LavoriEseguiti
        {
            get;
            set;
        }
        [DataMember]
        public List<Lavoro> LavoriSuggeriti
        {
            get;
            set;
        }
        [DataMember]
        public Risorsa Risorsa
        {
            get;
            set;
        }
        [DataMember]
        public string Firmatario
        {
            get;
            set;
        }
        [DataMember]
        public string Richiedente_Nome
        {
            get;
            set;
        }
        /// <summary>
        /// The signature image travels as a raw byte array. DataContractSerializer writes byte[] as
        /// base64 text in XML, so large signatures grow the message by about a third.
        /// </summary>
        [DataMember]
        public byte[] Firma
        {
            get;
            set;
        }
        [DataMember]
        public string DataProxVisitaManutenzione_Description
        {
            get;
            set;
        }
        [DataMember]
        public string DataApertura_Description { get; set;}
        /// <summary>
        /// AllegatiCount is only a count. The attachments themselves are not part of this contract.
        /// </summary>
        [DataMember]
        public int AllegatiCount { get; set; }
        [DataMember]
        public List<PostIt_Detail> PostIt { get; set; }
        [DataMember]
        public List<PostIt_Detail> PostIt_Amministratore { get; set; }
        [DataMember]
        public bool ImpiantoFermo { get; set; }
        [DataMember]
        public string IdStatoAssegnazione { get; set; }
        [DataMember]
        public DateTime? DataStatoAssegnazione { get; set; }
        /// <summary>
        /// DataUltimaVisitaManutenzione has no [DataMember], so DataContractSerializer neither
        /// writes nor reads it. Its value stays on the side that set it and is null on the
        /// receiving side.
        /// </summary>
        public DateTime? DataUltimaVisitaManutenzione { get; set; }
        [DataMember]
        public DateTime? DataProxVisitaManutenzione { get; set; }
        [DataMember]
        public List<Portal_Zentenia_Intervento_Fattura_Detail> Visita_ElencoFatture { get; set; }

        #region --REABILITAZIONE (QUESTIONE VISITE ISPETTIVE)--

        [DataMember]
        public string Visita_Tipo { get; set; }
        [DataMember]
        public DateTime? Visita_Data { get; set; }
        [DataMember]
        public string Visita_Ente { get; set; }
        [DataMember]
        public string Visita_Ente_Localita { get; set; }
        [DataMember]
        public string Visita_Ingegnere { get; set; }
        /// <summary>
        /// Fatturazione_Stato is a non-nullable enum, so when the payload omits it the field keeps
        /// the enum's default value.
        /// </summary>
        [DataMember]
        public EnInterventoFatturazioneStato Fatturazione_Stato { get; set; }

        #endregion

        /// <summary>
        /// PostIt is allocated here, but PostIt_Amministratore and Visita_ElencoFatture are not, so
        /// on a newly built instance those two are null until assigned.
        /// </summary>
        public Portal_Zentenia_VisitaIspettivaDetail()
            : base()
        {
            this.Impianto = new Impianto();
            this.Amministratore = new Amministratore();
            LavoriEseguiti = new List<Lavoro>();
            LavoriSuggeriti = new List<Lavoro>();
            this.Risorsa = new Risorsa();
            PostIt = new List<PostIt_Detail>();
        }
    }

    #endregion

    #region ----

    /// <summary>
    /// Full detail of one maintenance visit. It has the same members as the inspection detail minus
    /// the authority, authority locality and engineer fields, but it is a separate contract type,
    /// and a change to one is not carried over to the other.
    /// </summary>
    [Serializable()]
    [DataContract()]
    public class Portal_Zentenia_VisitaManutenzioneDetail : ModelBase
    {
        [DataMember]
        public Impianto Impianto
        {
            get;
            set;
        }
        [DataMember]
        public Amministratore Amministratore
        {
            get;
            set;
        }
        [DataMember]
        public List<Lavoro> LavoriEseguiti
        {
            get;
            set;
        }
        [DataMember]
        public List<Lavoro> LavoriSuggeriti
        {
            get;
            set;
        }
        [DataMember]
        public Risorsa Risorsa
        {
            get;
            set;
        }
        [DataMember]
        public string Firmatario
        {
            get;
            set;
        }
        [DataMember]
        public string Richiedente_Nome
        {
            get;
            set;
        }
        [DataMember]
        public byte[] Firma
        {
            get;
            set;
        }
        [DataMember]
        public string DataProxVisitaManutenzione_Description
        {
            get;
            set;
        }
        [DataMember]
        public string DataApertura_Description { get; set;}
        [DataMember]
        public int AllegatiCount { get; set; }
        [DataMember]
        public List<PostIt_Detail> PostIt { get; set; }
        [DataMember]
        public List<PostIt_Detail> PostIt_Amministratore { get; set; }
        [DataMember]
        public bool ImpiantoFermo { get; set; }
        [DataMember]
        public string IdStatoAssegnazione { get; set; }
        [DataMember]
        public DateTime? DataStatoAssegnazione { get; set; }
        /// <summary>
        /// Like the matching property in the inspection detail, this has no [DataMember] and is not
        /// exchanged through the data contract.
        /// </summary>
        public DateTime? DataUltimaVisitaManutenzione { get; set; }
        [DataMember]
        public DateTime? DataProxVisitaManutenzione { get; set; }
        [DataMember]
        public List<Portal_Zentenia_Intervento_Fattura_Detail> Visita_ElencoFatture { get; set; }

        #region --REABILITAZIONE (QUESTIONE VISITE ISPETTIVE)--

        [DataMember]
        public string Visita_Tipo { get; set; }
        [DataMember]
        public DateTime? Visita_Data { get; set; }
        [DataMember]
        public EnInterventoFatturazioneStato Fatturazione_Stato { get; set; }

        #endregion

        /// <summary>
        /// Same allocation pattern as the inspection detail: PostIt_Amministratore and
        /// Visita_ElencoFatture start null.
        /// </summary>
        public Portal_Zentenia_VisitaManutenzioneDetail()
            : base()
        {
            this.Impianto = new Impianto();
            this.Amministratore = new Amministratore();
            LavoriEseguiti = new List<Lavoro>();
            LavoriSuggeriti = new List<Lavoro>();
            this.Risorsa = new Risorsa();
            PostIt = new List<PostIt_Detail>();
        }
    }

    #endregion

    #region --CHIAMATE--

    /// <summary>
    /// Full detail of one service call: identity, installation and administrator, requester data,
    /// scheduling and closing timestamps, call and resource states, participants, notes, invoicing
    /// and installation conditions on arrival and departure.
    /// </summary>
    [Serializable()]
    [DataContract()]
    public class Portal_Zentenia_ChiamataDetail : ModelBase
    {
        /// <summary>
        /// Progressivo and Anno are both sent as separate ints. Nothing here combines them or
        /// checks them against each other.
        /// </summary>
        [DataMember]
        public int Progressivo
        {
            get;
            set;
        }
        [DataMember]
        public int Anno
        {
            get;
            set;
        }
        [DataMember]
        public string NoteRifiuto
        {
            get;
            set;
        }
        [DataMember]
        public Impianto Impianto
        {
            get;
            set;
        }
        [DataMember]
        public Amministratore Amministratore
        {
            get;
            set;
        }
        [DataMember]
        public string DescrizioneAperturaCompleta
        {
            get;
            set;
        }
        [DataMember]
        public List<Lavoro> LavoriEseguiti
        {
            get;
            set;
        }
        [DataMember]
        public List<Lavoro> LavoriSuggeriti
        {
            get;
            set;
        }
        [DataMember]
        public Risorsa Risorsa
        {
            get;
            set;
        }
        [DataMember]
        public DateTime? DataApertura
        {
            get;
            set;
        }
        [DataMember]
        public string Firmatario
        {
            get;
            set;
        }
        [DataMember]
        public string Richiedente_Nome
        {
            get;
            set;
        }
        [DataMember]
        public DateTime? DataProxVisitaManutenzione
        {
            get;
            set;
        }
        [DataMember]
        public byte[] Firma
        {
            get;
            set;
        }
        [DataMember]
        public string NoteSospensione
        {
            get;
            set;
        }
        [DataMember]
        public string DataRestituzione_Description
        {
            get;
            set;
        }
        /// <summary>
        /// DataEdOraChiusura and DataEdOraChiusura_Description are filled independently. A null
        /// date does not blank the description.
        /// </summary>
        [DataMember]
        public DateTime? DataEdOraChiusura
        {
            get;
            set;
        }
        [DataMember]
        public string DataEdOraChiusura_Description
        {
            get;
            set;
        }
        [DataMember]
        public string IDRisorsaAssegnata
        {
            get;
            set;
        }
        /// <summary>
        /// DataEdOraAccettazione has no [DataMember], so only DataEdOraAccettazione_Description
        /// reaches the other side of the contract. A receiver always sees this property as null.
        /// </summary>
        public DateTime? DataEdOraAccettazione
        {
            get;
            set;
        }
        [DataMember]
        public string DataEdOraAccettazione_Description
        {
            get;
            set;
        }
        /// <summary>
        /// StatoChiamata describes the call as a whole, while StatoChiamataRisorsa is a second,
        /// separate status for the resource. Each has its own text member,
        /// StatoChiamata_description and StatoChiamataRisorsa_description.
        /// </summary>
        [DataMember]
        public EnStatoChiamata StatoChiamata
        {
            get;
            set;
        }
        [DataMember]
        public EnStatoChiamataRisorsa StatoChiamataRisorsa
        {
            get;
            set;
        }
        [DataMember]
        public string StatoChiamata_description
        {
            get;
            set;
        }
        [DataMember]
        public bool InEsecuzione
        {
            get;
            set;
        }
        [DataMember]
        public string DescrizioneChiusura
        {
            get;
            set;
        }
        /// <summary>
        /// Partecipanti is not allocated by the constructor, so code that adds to it must create
        /// the list first.
        /// </summary>
        [DataMember]
        public List<Risorsa> Partecipanti
        {
            get;
            set;
        }
        [DataMember]
        public string DataProxVisitaManutenzione_Description
        {
            get;
            set;
        }
        [DataMember]
        public string DataApertura_Description { get; set;}
        [DataMember]
        public int AllegatiCount { get; set; }
        [DataMember]
        public List<PostIt_Detail> PostIt { get;set;}
        [DataMember]
        public List<PostIt_Detail> PostIt_Amministratore { get;set;}
        [DataMember]
        public string Richiedente_Telefono { get; set; }
        [DataMember]
        public string Richiedente_Note { get; set; }
        [DataMember]
        public string Richiedente_Ruolo { get; set; }
        [DataMember]
        public string IdVoceApertura { get; set; }
        [DataMember]
        public string IdPriorità { get; set; }
        [DataMember]
        public int Solleciti { get; set; }
        [DataMember]
        public bool ImpiantoFermo { get; set; }
        [DataMember]
        public string IdStatoAssegnazione { get; set; }
        [DataMember]
        public DateTime? DataStatoAssegnazione { get; set; }
        /// <summary>
        /// VisibilitaMobile is nullable, so null and 0 are distinct values on the wire.
        /// GradoVisibilita further down is a separate nullable int.
        /// </summary>
        [DataMember]
        public int? VisibilitaMobile { get; set; }
        [DataMember]
        public DateTime? DataVisibilitaMobile { get; set; }
        [DataMember]
        public string NotificaEmail { get; set; }
        [DataMember]
        public bool ChiamataSospesa { get; set; }
        [DataMember]
        public bool ChiamataInReperibilita { get; set; }
        [DataMember]
        public DateTime? DataStimaIntervento { get; set; }
        [DataMember]
        public bool ChiamataAnnullataCliente { get; set; }
        [DataMember]
        public string CodiceChiusuraChiamata { get; set; }
        /// <summary>
        /// Chiamata_StatoAssegnazione is an enum, while IdStatoAssegnazione above is a string. Both
        /// are exchanged and neither is derived from the other here.
        /// </summary>
        [DataMember]
        public EnStatoAssegnazione Chiamata_StatoAssegnazione { get; set; }
        [DataMember]
        public DateTime? Chiamata_DataRestituzione { get; set; }
        [DataMember]
        public bool Chiamata_InAssegnazione { get; set; }
        [DataMember]
        public string Chiamata_LavoriEseguiti { get; set; }
        [DataMember]
        public EnInterventoFatturazioneStato Chiamata_Fattura_Stato { get; set; }
        /// <summary>
        /// The invoice amount is a double, and the invoice list on the next members is left null by
        /// the constructor.
        /// </summary>
        [DataMember]
        public Double Chiamata_Fattura_Importo { get; set; }
        [DataMember]
        public string Chiamata_Fattura_EstremiDocumento { get; set; }
        [DataMember]
        public List<Portal_Zentenia_Intervento_Fattura_Detail> Chiamata_ElencoFatture { get; set; }

        #region --REABILITAZIONE (QUESTIONE VISITE ISPETTIVE)--

        /// <summary>
        /// Arrival and departure conditions each come in three parts: a code, a note and a text
        /// member. They are all set independently.
        /// </summary>
        [DataMember]
        public string CondizioneImpianto_Arrivo_Code { get; set; }
        [DataMember]
        public string CondizioneImpianto_Arrivo_Note { get; set; }
        [DataMember]
        public string CondizioneImpianto_Uscita_Code { get; set; }
        [DataMember]
        public string CondizioneImpianto_Uscita_Note { get; set; }
        [DataMember]
        public string Motivazione_Code { get; set; }
        [DataMember]
        public string Motivazione_Note { get; set; }
        [DataMember]
        public string Motivazione { get; set; }
        [DataMember]
        public string CondizioneImpianto_Uscita { get; set; }
        [DataMember]
        public string CondizioneImpianto_Arrivo { get; set; }        
        [DataMember]
        public string StatoChiamataRisorsa_description { get; set; }
        [DataMember]
        public DateTime? DataUltimaVisitaManutenzione { get; set; }
        [DataMember]
        public int? GradoVisibilita { get; set; }

        #endregion

        /// <summary>
        /// Pre-allocates the installation, administrator, resource and the work and post-it lists.
        /// PostIt_Amministratore, Partecipanti and Chiamata_ElencoFatture are not created here.
        /// </summary>
        public Portal_Zentenia_ChiamataDetail()
            : base()
        {
            this.Impianto = new Impianto();
            this.Amministratore = new Amministratore();
            LavoriEseguiti = new List<Lavoro>();
            LavoriSuggeriti = new List<Lavoro>();
            this.Risorsa = new Risorsa();
            PostIt = new List<PostIt_Detail>();

        }
    }

    /// <summary>
    /// A selectable call priority. It does not derive from ModelBase and has only an id, a label
    /// and a default flag. Nothing here stops more than one entry from having Predefinito set.
    /// </summary>
    [Serializable()]
    [DataContract()]
    public class ChiamataPriorità
    {
        [DataMember]
        public string Descrizione { get; set; }
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public bool Predefinito { get; set; }
    }

    #endregion

    /// <summary>
    /// One entry of the activity and absence table. It does not derive from ModelBase and includes
    /// audit fields, the creator and modifier with their dates and process names.
    /// </summary>
    [Serializable()]
    [DataContract()]
    public class EleTabTrAttivitaEAssenze
    {
        [DataMember]
        public string TaId { get; set; }
        [DataMember]
        public string TaIndex { get; set; }
        [DataMember]
        public string TaDescrizione { get; set; }
        /// <summary>
        /// TaTipologia and TaTipoOrigine are bytes, so any value the source holds must fit in 0 to
        /// 255 or the assignment will not compile without a cast.
        /// </summary>
        [DataMember]
        public byte TaTipologia { get; set; }
        [DataMember]
        public byte TaTipoOrigine { get; set; }
        [DataMember]
        public string TaCodVoceRilevNoAttivita_Key { get; set; }
        /// <summary>
        /// The default duration is a short holding minutes, so the largest value is 32767 minutes,
        /// about 546 hours. Negative values are not rejected here.
        /// </summary>
        [DataMember]
        public short TaMinutiDurataPredefinita { get; set; }
        [DataMember]
        public string TaTipoCommessaPredef { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? DateCreated { get; set; }
        [DataMember]
        public string ModifiedBy { get; set; }
        [DataMember]
        public DateTime? DateModified { get; set; }
        /// <summary>
        /// TaNonEsportareInMobile is a plain flag. This class does not filter entries by it, so any
        /// exclusion happens wherever the entries are read.
        /// </summary>
        [DataMember]
        public bool TaNonEsportareInMobile { get; set; }
        [DataMember]
        public short TaQualificatoreDato { get; set; }
        [DataMember]
        public string PrcCreated { get; set; }
        [DataMember]
        public string PrcModified { get; set; }
        /// <summary>
        /// VoceInizioTurno and VoceFineTurno are independent flags, and nothing here prevents both
        /// from being true on one entry.
        /// </summary>
        [DataMember]
        public bool VoceInizioTurno { get; set; }
        [DataMember]
        public bool VoceFineTurno { get; set; }
    }

    
}
