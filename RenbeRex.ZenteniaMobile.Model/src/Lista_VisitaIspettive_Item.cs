/*
 * Flattens an inspection visit for list views: installation address, coordinates and identifiers,
 * client, next and last visit dates, state, assigned resource, post-its and visit type. Many
 * values appear twice, once typed and once as a ready-made string, for example Stato and
 * Stato_Descrizione or Visita_Data and Visita_Data_int. The class keeps no link between the two,
 * so whoever fills it must set both. Members without DataMember live in memory only, and
 * DataContractSerializer drops them.
 */
using RenbeRex.Global.Model;
using System;
using System.Collections.Generic;


namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class Lista_VisitaIspettive_Item : RenbeRex.Global.Model.ModelBase
    {
        [System.Runtime.Serialization.DataMemberAttribute]
        public string meseProssimaVisita_description { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Visita_Stato { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Impianto_Indirizzo { get; set; }

        /// <summary>
        /// Latitude and longitude are nullable. Null means there is no coordinate, and either one
        /// can be null without the other.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public Nullable<double> Impianto_Latitude { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public Nullable<double> Impianto_Longitude { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string MnNumVis { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Cliente_NomeCompleto { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Impianto_PossessoreChiavi { get; set; }

        /// <summary>
        /// This is the nullable next ordinary maintenance date. The Descrizione string after it is
        /// a separate text value, not computed from it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public System.DateTime? DataProxVisitaManutenzione { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string DataProxVisitaManutenzioneDescrizione { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Impianto_Codice { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Impianto_TipoContratto { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Impianto_Descrizione { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Impianto_Matricola { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Impianto_CodFabbr { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public Nullable<System.DateTime> DataPrevista { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public Nullable<System.DateTime> DataProxVisitaSemestrale { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string DataProxVisitaSemestraleDescrizione { get; set; }

        /// <summary>
        /// The last-visit dates here are strings. The _int variants further down hold integers and
        /// are not serialized.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string DataUltimaVisitaManutenzione { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string DataUltimaVisitaIspettiva { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public EnStatoVisitaIspettiva Stato { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Stato_Descrizione { get; set; }

       

        

        /// <summary>
        /// This property has no DataMember, so the resource id is not serialized, while
        /// RisorsaAssegnata below is.
        /// </summary>
        public string IDRisorsaAssegnata { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string RisorsaAssegnata { get; set; }

        /// <summary>
        /// The day differences are nullable doubles, and null leaves them unset. They are stored
        /// apart from the dates they relate to.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public Nullable<double> DifferenzaGiorniDataProxVisManOrd { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public Nullable<double> DifferenzaGiorniDataProxVisManSeme { get; set; }

        /// <summary>
        /// The list is null until assigned. A null list and an empty list serialize differently, so
        /// readers should handle both.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public List<PostIt_Detail> PostIt { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public EnTipoVisita Visita_Tipo { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Visita_Tipo_ToString { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string GiorniTraVisite { get; set; }

        /// <summary>
        /// VisitaOrdinaria and VisitaPeriodica have no DataMember, so they read false after
        /// deserialization.
        /// </summary>
        public bool VisitaOrdinaria { get; set; }

        public bool VisitaPeriodica { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string IdRiga { get; set; }

        /// <summary>
        /// The visit date is held twice, as an int and as a nullable DateTime. The class does not
        /// derive one from the other.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public int Visita_Data_int { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public Nullable<System.DateTime> Visita_Data { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string StatoVisitaIspettiva_description { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string CodiceTipo { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string NoteSospensione { get; set; }

        /// <summary>
        /// This property and the two _int properties after it lack DataMember, so they read zero
        /// after a round trip through DataContractSerializer.
        /// </summary>
        public int DataDecorrenzaContratto { get; set; }

        public int DataUltimaVisitaISpettiva_int { get; set; }

        public int DataUltimaVisitaSemestrale_int { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public EnStatoVisitaISpettivaRisorsa StatoVisitaRisorsa { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string StatoVisitaManutenzioneRisorsa_description { get; set; }

        /// <summary>
        /// The month and year of the next visit are separate ints. meseProssimaVisita_description
        /// at the top holds their text form separately.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public int meseProssimaVisita { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int annoProssimaVisita { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string RisorsaPerManutenzione { get; set; }

        /// <summary>
        /// I2VisSem1 to I2VisSem4 are four independent ints with no logic attached here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public int I2VisSem1 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int I2VisSem2 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int I2VisSem3 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int I2VisSem4 { get; set; }

        /// <summary>
        /// This bool is not nullable, so a value missing from the input reads as false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool Impianto_PresenzaDisabile { get; set; }
    }
}
