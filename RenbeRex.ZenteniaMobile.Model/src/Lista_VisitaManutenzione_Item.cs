/*
 * Flattens one list row into scalar fields on top of ModelBase: Impianto_ identity and location
 * values, Visita_ status and type, next and last visit dates with their display strings, counts,
 * notes and assignment data. The only behaviour is CopyTo, which builds a fresh instance and
 * assigns each property one by one. Four properties carry no [DataMember]: IDRisorsaAssegnata,
 * VisitaOrdinaria, VisitaPeriodica and DataUltimaVisitaManutenzione_int. Data-contract
 * serialization therefore drops them, and a deserialized item has null or false there. Many values
 * come in pairs, such as a typed date and its description or int form, and nothing in the class
 * keeps a pair in step.
 */
using RenbeRex.Global.Model;
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Lista_VisitaManutenzione_Item : ModelBase
    {
        /// <summary>
        /// Display text kept next to meseProssimaVisita at the end of the class. The setter stores
        /// whatever it receives, so both must be set together or they disagree.
        /// </summary>
        [DataMember]
        public string meseProssimaVisita_description { get; set; }


        [DataMember]
        public string Visita_Stato { get; set; }

        [DataMember]
        public string Impianto_Indirizzo { get; set; }

        [DataMember]
        public string Impianto_Ubicazione { get; set; }

        [DataMember]
        public string Impianto_Localita { get; set; }

        /// <summary>
        /// Either coordinate may be null independently of the other, so check both before treating
        /// them as a point.
        /// </summary>
        [DataMember]
        public double? Impianto_Latitude { get; set; }

        [DataMember]
        public double? Impianto_Longitude { get; set; }


        [DataMember]
        public string MnNumVis { get; set; }

        [DataMember]
        public double SequenzaGiro { get; set; }

        [DataMember]
        public string Cliente_NomeCompleto { get; set; }

        [DataMember]
        public string Impianto_PossessoreChiavi { get; set; }

        [DataMember]
        public DateTime? DataProxVisitaManutenzione { get; set; }

        /// <summary>
        /// Held as text, so an ordering on it is a string comparison. For example, "10" sorts
        /// before "9" because '1' precedes '9'.
        /// </summary>
        [DataMember]
        public string OrderField { get; set; }

        [DataMember]
        public string DataProxVisitaManutenzioneDescrizione { get; set; }

        [DataMember]
        public string Impianto_Codice { get; set; }

        [DataMember]
        public string Impianto_TipoContratto { get; set; }

        [DataMember]
        public string Impianto_Descrizione { get; set; }

        [DataMember]
        public string Impianto_Matricola { get; set; }

        [DataMember]
        public string Impianto_CodFabbr { get; set; }

        [DataMember]
        public DateTime? DataPrevista { get; set; }

        [DataMember]
        public DateTime? DataProxVisitaSemestrale { get; set; }


        [DataMember]
        public string DataProxVisitaSemestraleDescrizione { get; set; }

        /// <summary>
        /// A string, while its sibling DataUltimaVisitaManutenzione_int is an int? and
        /// DataUltimaVisitaSemestrale further down is a DateTime?. No conversion between these
        /// forms happens in this class.
        /// </summary>
        [DataMember]
        public string DataUltimaVisitaManutenzione { get; set; }

        /// <summary>
        /// When unset, this holds the enum's zero value, because the property has no initializer.
        /// </summary>
        [DataMember]
        public EnStatoVisitaManutenzione Stato { get; set; }

        /// <summary>
        /// A plain int, so an item that never had it assigned reports 0.
        /// </summary>
        [DataMember]
        public int IDCache { get; set; }

        /// <summary>
        /// Not a data member, unlike RisorsaAssegnata below it. It is lost over a data-contract
        /// round trip but kept by CopyTo.
        /// </summary>
        public string IDRisorsaAssegnata { get; set; }

        [DataMember]
        public string RisorsaAssegnata { get; set; }

        /// <summary>
        /// Not computed here from Impianto_Latitude and Impianto_Longitude. It stays null until a
        /// caller assigns it.
        /// </summary>
        [DataMember]
        public double? distance { get; set; }

        [DataMember]
        public string PostIt { get; set; }

        [DataMember]
        public EnTipoVisita Visita_Tipo { get; set; }
        /// <summary>
        /// A separate stored string, not derived from Visita_Tipo. Changing the enum alone leaves
        /// this text stale.
        /// </summary>
        [DataMember]
        public string Visita_Tipo_ToString { get; set; }

        [DataMember]
        public string GiorniTraVisite { get; set; }

        #region CacheTags


        /// <summary>
        /// Neither this flag nor VisitaPeriodica is a data member, so both read false after
        /// data-contract deserialization. They are also independent, so both can be true at once.
        /// </summary>
        public bool VisitaOrdinaria
        {
            get;
            set;
        }


        public bool VisitaPeriodica
        {
            get;
            set;
        }

        [DataMember]
        public string IdRiga { get; set; }


        /// <summary>
        /// Stored apart from Visita_Data below it, and neither is computed from the other.
        /// </summary>
        [DataMember]
        public int Visita_Data_int { get; set; }

        [DataMember]
        public DateTime? Visita_Data { get; set; }
        #endregion

        [DataMember]
        public string StatoVisitaManutenzione_description { get; set; }
        [DataMember]
        public string CodiceTipo { get; set; }


        [DataMember]
        public string NoteSospensione { get; set; }
        #region Call ws
        [DataMember]
        public int DataDecorrenzaContratto { get; set; }
        #endregion


        /// <summary>
        /// Unlike DataUltimaVisitaSemestrale_int on the next line, this has no [DataMember], so
        /// only CopyTo carries it across.
        /// </summary>
        public int? DataUltimaVisitaManutenzione_int { get; set; }
        [DataMember]
        public int? DataUltimaVisitaSemestrale_int { get; set; }
        [DataMember]
        public EnStatoVisitaManutenzioneRisorsa StatoVisitaRisorsa { get; set; }
        [DataMember]
        public string StatoVisitaManutenzioneRisorsa_description { get; set; }

        [DataMember]
        public string DescrizioneGiroAutomatico { get; set; }
        /// <summary>
        /// This count and OrdiniCount are doubles, so a whole value such as 3 is held as 3.0 and
        /// fractional values are not rejected.
        /// </summary>
        [DataMember]
        public double PreventiviCount { get; set; }


        #region Call WS DistintaMateriale
        [DataMember]
        public double OrdiniCount { get; set; }


        [DataMember]
        public string NotePerChiamatista { get; set; }

        #endregion

        [DataMember]
        public string NoteGiroAutomatico { get; set; }
        /// <summary>
        /// This field and annoProssimaVisita are plain ints with no range check; both are 0 when
        /// unset.
        /// </summary>
        [DataMember]
        public int meseProssimaVisita { get; set; }

        [DataMember]
        public int annoProssimaVisita { get; set; }



        [DataMember]
        public string mesiVisitaSemestrali { get; set; }
        [DataMember]
        public string MesivisitaManutenzione { get; set; }

        [DataMember]
        public DateTime? DataUltimaVisitaSemestrale { get; set; }

        /// <summary>
        /// Nullable, unlike Amministratore.Code, so a missing value is null rather than 0.
        /// </summary>
        [DataMember]
        public int? amministratore_Code { get; set; }

        [DataMember]
        public string amministratore_Descrizione { get; set; }

        [DataMember]
        public bool Impianto_PresenzaDisabile { get; set; }

        [DataMember]
        public int? tipoGiro { get; set; }

        [DataMember]
        public string DataVisitaIspettivaDescrizione { get; set; }

        [DataMember]
        public DateTime? DataVisitaIspettiva { get; set; }

        /// <summary>
        /// CopyTo uses this constructor. DataContractSerializer does not run constructors when
        /// deserializing, so nothing set up here would apply to deserialized items.
        /// </summary>
        public Lista_VisitaManutenzione_Item() { }


        /// <summary>
        /// Returns a new instance and leaves this one untouched. It does not write into an existing
        /// object. Every property declared in this class is copied, including the four without
        /// [DataMember]. Those properties are strings, numbers, dates, nullables or enums, so
        /// afterwards setting a property on the copy does not change the source. For example,
        /// setting copy.Stato or copy.PostIt leaves the original's values unchanged.
        /// </summary>
        public Lista_VisitaManutenzione_Item CopyTo()
        {
            var o=new Lista_VisitaManutenzione_Item();
            o.IDCache = this.IDCache;
            o.annoProssimaVisita = this.annoProssimaVisita;
            o.Cliente_NomeCompleto = this.Cliente_NomeCompleto;
            o.CodiceTipo = this.CodiceTipo;
            // Members inherited from ModelBase are assigned as they are. If any of them is a
            // reference type, source and copy share the same object.
            o.CompanyCode = this.CompanyCode;
            o.CustomerCode= this.CustomerCode;
            o.Data = this.Data;
            o.PostIt = this.PostIt;
            o.DataVisitaIspettiva = this.DataVisitaIspettiva;
            o.DataVisitaIspettivaDescrizione = this.DataVisitaIspettivaDescrizione;
            o.DataDecorrenzaContratto = this.DataDecorrenzaContratto;
            o.DataLastUpdate = this.DataLastUpdate;
            o.DataPrevista = this.DataPrevista;
            o.DataProxVisitaManutenzione = this.DataProxVisitaManutenzione;
            o.DataProxVisitaManutenzioneDescrizione = this.DataProxVisitaManutenzioneDescrizione;
            o.DataProxVisitaSemestrale = this.DataProxVisitaSemestrale;
            o.DataProxVisitaSemestraleDescrizione = this.DataProxVisitaSemestraleDescrizione;
            o.DataUltimaVisitaManutenzione = this.DataUltimaVisitaManutenzione;
            o.DataUltimaVisitaManutenzione_int = this.DataUltimaVisitaManutenzione_int;
            o.DataUltimaVisitaSemestrale = this.DataUltimaVisitaSemestrale;
            o.DataUltimaVisitaSemestrale_int = this.DataUltimaVisitaSemestrale_int;
            o.DescrizioneGiroAutomatico = this.DescrizioneGiroAutomatico;
            o.GiorniTraVisite = this.GiorniTraVisite;
            o.IdRiga = this.IdRiga;
            o.NoteGiroAutomatico = this.NoteGiroAutomatico;
            o.IDRisorsaAssegnata = this.IDRisorsaAssegnata;
            o.Impianto_CodFabbr = this.Impianto_CodFabbr;
            o.Impianto_Codice = this.Impianto_Codice;
            o.Impianto_Descrizione = this.Impianto_Descrizione;
            o.Impianto_Indirizzo = this.Impianto_Indirizzo;
            o.Impianto_Latitude = this.Impianto_Latitude;
            o.Impianto_Longitude = this.Impianto_Longitude;
            o.Impianto_Matricola = this.Impianto_Matricola;
            o.Impianto_PossessoreChiavi = this.Impianto_PossessoreChiavi;
            o.Impianto_TipoContratto = this.Impianto_TipoContratto;
            o.meseProssimaVisita = this.meseProssimaVisita;
            o.meseProssimaVisita_description = this.meseProssimaVisita_description;
            o.MesivisitaManutenzione = this.MesivisitaManutenzione;
            o.mesiVisitaSemestrali = this.mesiVisitaSemestrali;
            o.MnNumVis = this.MnNumVis;
            o.NotePerChiamatista = this.NotePerChiamatista;
            o.NoteSospensione = this.NoteSospensione;
            o.OrdiniCount = this.OrdiniCount;
            o.PostIt = this.PostIt;
            o.PreventiviCount = this.PreventiviCount;
            o.RisorsaAssegnata = this.RisorsaAssegnata;
            o.Stato = this.Stato;
            o.StatoVisitaManutenzioneRisorsa_description = this.StatoVisitaManutenzioneRisorsa_description;
            o.StatoVisitaManutenzione_description = this.StatoVisitaManutenzione_description;
            o.StatoVisitaRisorsa = this.StatoVisitaRisorsa;
            o.validation = this.validation;
            // These non-data-member flags are copied as well, so CopyTo keeps values that a
            // data-contract round trip would reset to false.
            o.VisitaOrdinaria = this.VisitaOrdinaria; 
            o.VisitaPeriodica = this.VisitaPeriodica;
            o.Visita_Data = this.Visita_Data;
            o.Visita_Data_int = this.Visita_Data_int;
            o.Visita_Stato = this.Visita_Stato;
            o.Visita_Tipo = this.Visita_Tipo;
            o.Visita_Tipo_ToString = this.Visita_Tipo_ToString;
            o.SequenzaGiro = this.SequenzaGiro;
            o.Impianto_Ubicazione = this.Impianto_Ubicazione;
            o.Impianto_Localita = this.Impianto_Localita;
            o.distance = this.distance;
            o.amministratore_Code = this.amministratore_Code;
            o.amministratore_Descrizione = this.amministratore_Descrizione;
            o.Impianto_PresenzaDisabile = this.Impianto_PresenzaDisabile;
            o.tipoGiro = this.tipoGiro;
            o.OrderField = this.OrderField;
            return o;
        }


    }
}
