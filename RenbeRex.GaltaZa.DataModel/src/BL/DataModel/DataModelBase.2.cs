/*
 * Defines the list-row models for repairs and maintenance visits, plus the two status enums those
 * rows carry. Lista_Riparazioni_Item and Lista_VisitaManutenzione_Item are plain auto-property
 * records. SQLite.Ignore marks the nested objects that the sqlite-net mapping leaves out of the
 * table, so after a read those must be loaded and attached separately.
 * Lista_VisitaManutenzione_Giro_Item keeps most values in private fields behind DataMember-marked
 * properties, and its setters write only when the incoming value differs. No type here converts
 * one row shape into another, and the paired coded and text fields on each row are set
 * independently by callers.
 */
using System;
using System.Collections.Generic;

namespace RenbeRex.GaltaZa.BL.DataModel
{
    /// <summary>
    /// One repair entry together with identifying data of the plant it belongs to. Riparazione_Data
    /// and the ProxVisita and UltimaVisita fields are strings, so ordering or comparing them as
    /// dates needs parsing by the caller.
    /// </summary>
    public class Lista_Riparazioni_Item : DataModelBase
    {
        public string Riparazione_codCommessa { get; set; }
        public string Riparazione_DescrizioneTipo { get; set; }
        public string Riparazione_CodiceTipo { get; set; }
        public int Riparazione_Numero { get; set; }
        public string Riparazione_Descrizione { get; set; }
        public string Impianto_Codice { get; set; }
        public string Impianto_TipoContratto { get; set; }
        public string Impianto_Descrizione { get; set; }
        public string Impianto_CodiceDescrittivo { get; set; }
        public string Impianto_Matricola { get; set; }
        public string Impianto_CodFabbr { get; set; }
        public string Descrizione_AperturaCompleta { get; set; }
        public string Richiedente_Nome { get; set; }
        public string Riparazione_Data { get; set; }
        /// <summary>
        /// This state type lives in the ZenteniaMobile model namespace, not beside the visit enums
        /// below, so values must not be mixed with EnStatoVisitaManutenzione.
        /// </summary>
        public RenbeRex.ZenteniaMobile.Model.EnStatoRiparazione Stato { get; set; }
        /// <summary>
        /// Typed as string, unlike the int IDRisorsa key of Risorsa; Risorsa's string Id has the
        /// same type as this field.
        /// </summary>
        public string IdRisorsa { get; set; }
        public string ProxVisitaManuProg { get; set; }
        public string ProxVisitaSemestrale { get; set; }
        public string Ente { get; set; }
        public string ProxVisitaIspettiva { get; set; }
        public string UltimaVisitaManutenzione { get; set; }
        /// <summary>
        /// Held as an int while the other dates on this row are strings; nothing in the class
        /// converts between the two forms.
        /// </summary>
        public int DataDecContratto { get; set; }

        /// <summary>
        /// SQLite.Ignore keeps this object out of the sqlite-net table mapping, so a row read back
        /// from the database does not get it restored from the table.
        /// </summary>
        [SQLite.Ignore]
        public RenbeRex.ZenteniaMobile.Model.Impianto_Detail Impianto { get; set; }
        /// <summary>
        /// Also not stored, and the property has no initializer here, so code reading it should
        /// expect null unless the list was populated after loading.
        /// </summary>
        [SQLite.Ignore]
        public List<Lavoro> Lavoro { get; set; }

    }

    /// <summary>
    /// Maintenance-visit states by explicit numeric code. The codes are not contiguous (1, 3 and 4
    /// have no name), so an int cast from stored data can yield an unnamed value, whose ToString
    /// returns the number rather than a name.
    /// </summary>
    public enum EnStatoVisitaManutenzione
    {
        NonDefinito = 0,
        Proposta = 2,
        InEsecuzione = 5,
        Sospesa = 6,
        Chiusa = 7,
        Associata = 8,
        Azzerata = 9,
        EsecuzioneSospesa = 10,
        Eseguita = 11,
        Fatturazione = 12,
        Impegnata = 13,
        InCorso = 14,
        InLavorazione = 15,
        Preparazione = 16,
        Registrata = 17,
        /// <summary>
        /// Chiuso and Sospeso are aliases that share 7 and 6 with Chiusa and Sospesa, so
        /// comparisons treat them as identical, and ToString or Enum.GetName for 7 may return
        /// either spelling; compare values, not names.
        /// </summary>
        Chiuso = Chiusa,
        Sospeso = Sospesa
    }

    /// <summary>
    /// States of a visit from the assigned resource's side. Codes only partly match the visit enum:
    /// 8 is Accettata here but Associata there, and 9 is EsecuzioneSospesa here but Azzerata there,
    /// so converting between the two enums by integer changes meaning.
    /// </summary>
    public enum EnStatoVisitaManutenzioneRisorsa
    {
        NonDefinito = 0,
        InEsecuzione = 5,
        Sospesa = 6,
        Chiusa = 7,
        Accettata = 8,
        EsecuzioneSospesa = 9,
        Chiuso = Chiusa,
        Sospeso = Sospesa,
        /// <summary>
        /// Empty and Nessuna are further names for 0, so default(EnStatoVisitaManutenzioneRisorsa)
        /// equals NonDefinito, Empty and Nessuna at once.
        /// </summary>
        Empty = NonDefinito,
        Nessuna = NonDefinito
    }

    /// <summary>
    /// Row of a maintenance round carrying plant, customer, scheduling and status data. Properties
    /// marked DataMember use explicit backing fields; the auto-properties such as SequenzaGiro,
    /// distance, PostIt and tipoGiro carry no DataMember attribute.
    /// </summary>
    public class Lista_VisitaManutenzione_Giro_Item : DataModelBase
    {
        private string Cliente_NomeCompletoField;

        private System.Nullable<System.DateTime> DataPrevistaField;

        private System.Nullable<System.DateTime> DataProxVisitaManutenzioneField;

        private string DataProxVisitaManutenzioneDescrizioneField;

        private System.Nullable<System.DateTime> DataProxVisitaSemestraleField;

        private string DataProxVisitaSemestraleDescrizioneField;

        private string DataUltimaVisitaManutenzioneField;

        private string GiorniTraVisiteField;

        private string IdRigaField;

        private System.Nullable<double> Impianto_LatitudeField;

        private string amministratore_DescrizioneField;

        private System.Nullable<double> Impianto_LongitudeField;

        private string Impianto_CodFabbrField;

        private string Impianto_CodiceField;

        public string meseProssimaVisita_description { get; set; }
        private string Note_PerChiamatista;

        public string OrderField { get; set; }

        /// <summary>
        /// IDCache is an int on this row but a string on Lista_VisitaManutenzione_Item, so copying
        /// between the two needs a conversion.
        /// </summary>
        public int IDCache { get; set; }
        /// <summary>
        /// PostIt here is a plain string, while Lista_VisitaManutenzione_Item carries PostIt as a
        /// list of PostIt_Detail.
        /// </summary>
        public string PostIt { get; set; }
        /// <summary>
        /// Nullable, so null (no value set) is distinct from 0.
        /// </summary>
        public int? tipoGiro { get; set; }
        private string Descrizione_GiroAutomatico;

        private string Impianto_DescrizioneField;

        private string Impianto_IndirizzoField;

        private string Impianto_MatricolaField;

        private string Impianto_PossessoreChiaviField;

        private string Impianto_TipoContrattoField;

        private RenbeRex.ZenteniaMobile.Model.PostIt_Detail[] PostItField;

        private string RisorsaAssegnataField;

        private EnStatoVisitaManutenzione StatoField;

        private string StatoVisitaManutenzione_descriptionField;

        private System.Nullable<System.DateTime> Visita_DataField;

        private int Visita_Data_intField;

        private string Visita_StatoField;

        private RenbeRex.ZenteniaMobile.Model.EnTipoVisita Visita_TipoField;

        private string Visita_Tipo_ToStringField;

        private string _CompanyCodek__BackingFieldField;

        private int _CustomerCodek__BackingFieldField;

        private System.Nullable<System.DateTime> DataLastUpdatek__BackingFieldField;

        private object Datak__BackingFieldField;

        private RenbeRex.Global.Model.Validation[] validationk__BackingFieldField;

        private double preventiviCount;

        private double ordiniCount;

        private string noteGiroAutomatico;
        /// <summary>
        /// The setter compares by reference, so a different string instance with equal text is
        /// still assigned; either way the only effect is the field write, and no change
        /// notification is raised.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Cliente_NomeCompleto
        {
            get
            {
                return this.Cliente_NomeCompletoField;
            }
            set
            {
                if ((object.ReferenceEquals(this.Cliente_NomeCompletoField, value) != true))
                {
                    this.Cliente_NomeCompletoField = value;
                }
            }
        }

        public double SequenzaGiro { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string amministratore_Descrizione
        {
            get
            {
                return this.amministratore_DescrizioneField;
            }
            set
            {
                if ((object.ReferenceEquals(this.amministratore_DescrizioneField, value) != true))
                {
                    this.amministratore_DescrizioneField = value;
                }
            }
        }

        /// <summary>
        /// Nullable&lt;double&gt;.Equals treats two nulls as equal and, unlike ==, also treats NaN
        /// as equal to NaN, so assigning the same null or NaN leaves the field untouched.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> Impianto_Latitude
        {
            get
            {
                return this.Impianto_LatitudeField;
            }
            set
            {
                if ((this.Impianto_LatitudeField.Equals(value) != true))
                {
                    this.Impianto_LatitudeField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> Impianto_Longitude
        {
            get
            {
                return this.Impianto_LongitudeField;
            }
            set
            {
                if ((this.Impianto_LongitudeField.Equals(value) != true))
                {
                    this.Impianto_LongitudeField = value;
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NoteGiroAutomatico
        {
            get
            {
                return this.noteGiroAutomatico;
            }
            set
            {
                if ((object.ReferenceEquals(this.noteGiroAutomatico, value) != true))
                {
                    this.noteGiroAutomatico = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DataPrevista
        {
            get
            {
                return this.DataPrevistaField;
            }
            set
            {
                if ((this.DataPrevistaField.Equals(value) != true))
                {
                    this.DataPrevistaField = value;
                }
            }
        }

        /// <summary>
        /// Each next-visit date has a companion Descrizione string; the two are stored separately,
        /// and setting the date does not refresh the text.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DataProxVisitaManutenzione
        {
            get
            {
                return this.DataProxVisitaManutenzioneField;
            }
            set
            {
                if ((this.DataProxVisitaManutenzioneField.Equals(value) != true))
                {
                    this.DataProxVisitaManutenzioneField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataProxVisitaManutenzioneDescrizione
        {
            get
            {
                return this.DataProxVisitaManutenzioneDescrizioneField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DataProxVisitaManutenzioneDescrizioneField, value) != true))
                {
                    this.DataProxVisitaManutenzioneDescrizioneField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DataProxVisitaSemestrale
        {
            get
            {
                return this.DataProxVisitaSemestraleField;
            }
            set
            {
                if ((this.DataProxVisitaSemestraleField.Equals(value) != true))
                {
                    this.DataProxVisitaSemestraleField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataProxVisitaSemestraleDescrizione
        {
            get
            {
                return this.DataProxVisitaSemestraleDescrizioneField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DataProxVisitaSemestraleDescrizioneField, value) != true))
                {
                    this.DataProxVisitaSemestraleDescrizioneField = value;
                }
            }
        }

        /// <summary>
        /// These two inspection members are auto-properties without DataMember, unlike the
        /// neighbouring visit dates that use backing fields.
        /// </summary>
        public string DataVisitaIspettivaDescrizione { get; set; }

        public System.Nullable<System.DateTime> DataVisitaIspettiva { get; set; }

        /// <summary>
        /// The last maintenance visit is held as a string, not a DateTime like the next-visit
        /// dates, so it cannot be compared with them without parsing.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataUltimaVisitaManutenzione
        {
            get
            {
                return this.DataUltimaVisitaManutenzioneField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DataUltimaVisitaManutenzioneField, value) != true))
                {
                    this.DataUltimaVisitaManutenzioneField = value;
                }
            }
        }

        /// <summary>
        /// Held as text, so arithmetic on the interval requires parsing it first and handling null
        /// or non-numeric content.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GiorniTraVisite
        {
            get
            {
                return this.GiorniTraVisiteField;
            }
            set
            {
                if ((object.ReferenceEquals(this.GiorniTraVisiteField, value) != true))
                {
                    this.GiorniTraVisiteField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdRiga
        {
            get
            {
                return this.IdRigaField;
            }
            set
            {
                if ((object.ReferenceEquals(this.IdRigaField, value) != true))
                {
                    this.IdRigaField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Impianto_CodFabbr
        {
            get
            {
                return this.Impianto_CodFabbrField;
            }
            set
            {
                if ((object.ReferenceEquals(this.Impianto_CodFabbrField, value) != true))
                {
                    this.Impianto_CodFabbrField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Impianto_Codice
        {
            get
            {
                return this.Impianto_CodiceField;
            }
            set
            {
                if ((object.ReferenceEquals(this.Impianto_CodiceField, value) != true))
                {
                    this.Impianto_CodiceField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Impianto_Descrizione
        {
            get
            {
                return this.Impianto_DescrizioneField;
            }
            set
            {
                if ((object.ReferenceEquals(this.Impianto_DescrizioneField, value) != true))
                {
                    this.Impianto_DescrizioneField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Impianto_Indirizzo
        {
            get
            {
                return this.Impianto_IndirizzoField;
            }
            set
            {
                if ((object.ReferenceEquals(this.Impianto_IndirizzoField, value) != true))
                {
                    this.Impianto_IndirizzoField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Impianto_Matricola
        {
            get
            {
                return this.Impianto_MatricolaField;
            }
            set
            {
                if ((object.ReferenceEquals(this.Impianto_MatricolaField, value) != true))
                {
                    this.Impianto_MatricolaField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Impianto_PossessoreChiavi
        {
            get
            {
                return this.Impianto_PossessoreChiaviField;
            }
            set
            {
                if ((object.ReferenceEquals(this.Impianto_PossessoreChiaviField, value) != true))
                {
                    this.Impianto_PossessoreChiaviField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Impianto_TipoContratto
        {
            get
            {
                return this.Impianto_TipoContrattoField;
            }
            set
            {
                if ((object.ReferenceEquals(this.Impianto_TipoContrattoField, value) != true))
                {
                    this.Impianto_TipoContrattoField = value;
                }
            }
        }
        
        /// <summary>
        /// Giro rows hold only the assigned resource's text, whereas Lista_VisitaManutenzione_Item
        /// also carries IDRisorsaAssegnata.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RisorsaAssegnata
        {
            get
            {
                return this.RisorsaAssegnataField;
            }
            set
            {
                if ((object.ReferenceEquals(this.RisorsaAssegnataField, value) != true))
                {
                    this.RisorsaAssegnataField = value;
                }
            }
        }

        /// <summary>
        /// Enum Equals compares the underlying value, so setting Chiuso over Chiusa is a no-op.
        /// StatoVisitaManutenzione_description and Visita_Stato are separate strings that are not
        /// derived from this value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnStatoVisitaManutenzione Stato
        {
            get
            {
                return this.StatoField;
            }
            set
            {
                if ((this.StatoField.Equals(value) != true))
                {
                    this.StatoField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StatoVisitaManutenzione_description
        {
            get
            {
                return this.StatoVisitaManutenzione_descriptionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.StatoVisitaManutenzione_descriptionField, value) != true))
                {
                    this.StatoVisitaManutenzione_descriptionField = value;
                }
            }
        }

        /// <summary>
        /// Visita_Data and Visita_Data_int are two independent copies of the visit date; neither
        /// setter updates the other, so both need setting to stay consistent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> Visita_Data
        {
            get
            {
                return this.Visita_DataField;
            }
            set
            {
                if ((this.Visita_DataField.Equals(value) != true))
                {
                    this.Visita_DataField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Visita_Data_int
        {
            get
            {
                return this.Visita_Data_intField;
            }
            set
            {
                if ((this.Visita_Data_intField.Equals(value) != true))
                {
                    this.Visita_Data_intField = value;
                }
            }
        }
        

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Visita_Stato
        {
            get
            {
                return this.Visita_StatoField;
            }
            set
            {
                if ((object.ReferenceEquals(this.Visita_StatoField, value) != true))
                {
                    this.Visita_StatoField = value;
                }
            }
        }

        /// <summary>
        /// Visita_Tipo_ToString is stored, not computed from Visita_Tipo, so it matches the enum
        /// only when whoever sets one also sets the other.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RenbeRex.ZenteniaMobile.Model.EnTipoVisita Visita_Tipo
        {
            get
            {
                return this.Visita_TipoField;
            }
            set
            {
                if ((this.Visita_TipoField.Equals(value) != true))
                {
                    this.Visita_TipoField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Visita_Tipo_ToString
        {
            get
            {
                return this.Visita_Tipo_ToStringField;
            }
            set
            {
                if ((object.ReferenceEquals(this.Visita_Tipo_ToStringField, value) != true))
                {
                    this.Visita_Tipo_ToStringField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DescrizioneGiroAutomatico
        {
            get
            {
                return this.Descrizione_GiroAutomatico;
            }
            set
            {
                if ((object.ReferenceEquals(this.Descrizione_GiroAutomatico, value) != true))
                {
                    this.Descrizione_GiroAutomatico = value;
                }
            }
        }

        /// <summary>
        /// Nullable and outside the DataMember set; null stays distinct from a distance of 0.
        /// </summary>
        public double? distance { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NotePerChiamatista
        {
            get
            {
                return this.Note_PerChiamatista;
            }
            set
            {
                if ((object.ReferenceEquals(this.Note_PerChiamatista, value) != true))
                {
                    this.Note_PerChiamatista = value;
                }
            }
        }

        /// <summary>
        /// Counts are doubles rather than ints; double Equals compares exact values, so any
        /// difference at all triggers the write.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double PreventiviCount
        {
            get
            {
                return this.preventiviCount;
            }
            set
            {
                if ((this.preventiviCount.Equals(value) != true))
                {
                    this.preventiviCount = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double OrdiniCount
        {
            get
            {
                return this.ordiniCount;
            }
            set
            {
                // The comparison reads through the OrdiniCount getter, which returns ordiniCount,
                // so it checks the same value as the field.
                if ((this.OrdiniCount.Equals(value) != true))
                {
                    this.ordiniCount = value;
                }
            }
        }
        /// <summary>
        /// Month and year of the next visit are plain ints defaulting to 0, and
        /// meseProssimaVisita_description holds separate text that is not derived from them.
        /// </summary>
        public int meseProssimaVisita { get; set; }
        public int annoProssimaVisita { get; set; }
        public string MnNumVis { get; set; }
        public bool Impianto_PresenzaDisabile { get; set; }
    }

    /// <summary>
    /// Flat maintenance-visit row with auto-properties only. It mirrors many Giro item fields with
    /// different types: IDCache is a string, and the coordinates are non-nullable doubles, so an
    /// unset coordinate reads as 0.0 and cannot be told apart from a real 0.
    /// </summary>
    public class Lista_VisitaManutenzione_Item : DataModelBase
    {
        public string IDCache { get; set; }

        public string Visita_Stato { get; set; }

        public string Impianto_Indirizzo { get; set; }

        public double Impianto_Latitude { get; set; }

        public double Impianto_Longitude { get; set; }

        public string Cliente_NomeCompleto { get; set; }

        public string Impianto_PossessoreChiavi { get; set; }

        public DateTime? DataProxVisitaManutenzione { get; set; }

        public string DataProxVisitaManutenzioneDescrizione { get; set; }

        public string Impianto_Codice { get; set; }

        public string Impianto_TipoContratto { get; set; }

        public string Impianto_Descrizione { get; set; }

        public string Impianto_Matricola { get; set; }

        public string Impianto_CodFabbr { get; set; }

        public DateTime? DataPrevista { get; set; }

        public DateTime? DataProxVisitaSemestrale { get; set; }

        public string DataProxVisitaSemestraleDescrizione { get; set; }

        public string DataUltimaVisitaManutenzione { get; set; }

        /// <summary>
        /// Two states are carried: Stato uses the visit enum and StatoVisitaRisorsa the resource
        /// enum, whose meanings differ for codes 8 and 9. Each state has its own description
        /// string.
        /// </summary>
        public EnStatoVisitaManutenzione Stato { get; set; }

        public string IDRisorsaAssegnata { get; set; }

        public string RisorsaAssegnata { get; set; }

        /// <summary>
        /// Not stored by sqlite-net, so post-its must be attached after loading; with no
        /// initializer, the list can be null.
        /// </summary>
        [SQLite.Ignore]
        public List<RenbeRex.ZenteniaMobile.Model.PostIt_Detail> PostIt { get; set; }

        public RenbeRex.ZenteniaMobile.Model.EnTipoVisita Visita_Tipo { get; set; }

        public string Visita_Tipo_ToString { get; set; }

        public string GiorniTraVisite { get; set; }

        /// <summary>
        /// VisitaOrdinaria and VisitaPeriodica are independent flags; nothing here keeps both or
        /// neither from being true.
        /// </summary>
        public bool VisitaOrdinaria { get; set; }

        public bool VisitaPeriodica { get; set; }

        public string IdRiga { get; set; }

        public int Visita_Data_int { get; set; }

        public DateTime? Visita_Data { get; set; }

        public DateTime? DataUltimaVisitaSemestrale { get; set; }

        public string StatoVisitaManutenzione_description { get; set; }

        public string CodiceTipo { get; set; }

        public string NoteSospensione { get; set; }

        /// <summary>
        /// Integer date forms kept alongside DateTime? members such as DataUltimaVisitaSemestrale;
        /// the nullable _int fields let an absent date be null rather than 0.
        /// </summary>
        public int DataDecorrenzaContratto { get; set; }

        public int? DataUltimaVisitaManutenzione_int { get; set; }

        public int? DataUltimaVisitaSemestrale_int { get; set; }

        public EnStatoVisitaManutenzioneRisorsa StatoVisitaRisorsa { get; set; }

        public string StatoVisitaManutenzioneRisorsa_description { get; set; }

        public string DescrizioneGiroAutomatico { get; set; }

        public int meseProssimaVisita { get; set; }

        public int annoProssimaVisita { get; set; }
        public string MnNumVis { get; set; }
        public bool Impianto_PresenzaDisabile { get; set; }
    }
}
