/*
 * Carries the full data of one visit as a ModelBase-derived data contract, with nested Impianto,
 * Amministratore and Ingegnere objects, lists of prescribed works, notes and attached documents, a
 * signature and status values. The constructor fills in Impianto, Amministratore and
 * LavoriPrescritti, so those start non-null after new. PostIt, Verbali and ingegnere stay null
 * until assigned. Several values come in pairs, such as DataVisita with DataVisita_int and
 * StatoVisita with its description strings, and nothing in the class keeps a pair consistent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using RenbeRex.Global.Model;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class VisitaIspettivaDetail : ModelBase
    {
        [DataMember]
        public string TipoVisita { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so an unset visit date reads as DateTime.MinValue.
        /// DataVisita_int is a separate number with no conversion in this class.
        /// </summary>
        [DataMember]
        public DateTime DataVisita { get; set; }



        [DataMember]
        public Impianto Impianto { get; set; }

        [DataMember]
        public Amministratore Amministratore { get; set; }

        [DataMember]
        public EnTipoVisita EnTipoVisita { get; set; }

        /// <summary>
        /// These defaults apply only to objects built with new. DataContractSerializer skips
        /// constructors when deserializing, so a payload without Impianto, Amministratore or
        /// LavoriPrescritti still yields nulls there.
        /// </summary>
        public VisitaIspettivaDetail()
        {
            this.Impianto = new Impianto();
            this.Amministratore = new Amministratore();
            LavoriPrescritti = new List<Lavoro_Prescritto>();
        }



        #region Autorabilizzabili popolate

        [DataMember]
        public List<Lavoro_Prescritto> LavoriPrescritti { get; set; }

        /// <summary>
        /// A raw byte array, which DataContractSerializer writes as base64 text in XML. It is null
        /// until a signature is assigned.
        /// </summary>
        [DataMember]
        public byte[] Firma { get; set; }

        [DataMember]
        public string Firmatario { get; set; }




        [DataMember]
        public string TipoVisita_Descrizione { get; set; }




        [DataMember]
        public int DataVisita_int { get; set; }

        [DataMember]
        public bool Semestrale { get; set; }

        [DataMember]
        public bool Ordinaria { get; set; }

     

        [DataMember]
        public string StatoVisitaIspettiva_description { get; set; }



        [DataMember]
        public EnStatoVisitaIspettiva StatoVisita { get; set; }

        [DataMember]
        public string RisorsaAssegnata { get; set; }

        /// <summary>
        /// A separate flag. It is not derived from StatoVisita or NoteSospensione, so callers must
        /// update them together.
        /// </summary>
        [DataMember]
        public bool Sospesa { get; set; }

        [DataMember]
        public string StatoVisita_description { get; set; }

        [DataMember]
        public string DescrizioneSospensione { get; set; }

        [DataMember]
        public DateTime? DataProxVisitaManutenzione { get; set; }

        /// <summary>
        /// Stored, not calculated from DataProxVisitaManutenzione. It is null when no value has
        /// been assigned, rather than 0.
        /// </summary>
        [DataMember]
        public double? DifferenzaGiorniDataProxVisManOrd { get; set; }

        [DataMember]
        public string DataProxVisitaManutenzioneDescrizione { get; set; }

        /// <summary>
        /// Unlike LavoriPrescritti, this list is not created by the constructor. Check it for null
        /// before adding to it.
        /// </summary>
        [DataMember]
        public List<PostIt_Detail> PostIt { get; set; }

        [DataMember]
        public int VerbaliCount { get; set; }

        [DataMember]
        public DateTime? DataProxVisitaSemestrale { get; set; }


        [DataMember]
        public string DataProxVisitaSemestraleDescrizione { get; set; }

        [DataMember]
        public string DataUltimaVisitaManutenzione { get; set; }

        [DataMember]
        public string GiorniTraVisite { get; set; }

        [DataMember]
        public string NoteSospensione { get; set; }

        [DataMember]
        public string Ente_Codice { get; set; }

        [DataMember]
        public string Ente_Descrizione { get; set; }

        [DataMember]
        public EnEsitoVisitaIspettiva EsitoVisitaIspettiva { get; set; }


        [DataMember]
        public EnStatoVisitaISpettivaRisorsa StatoVisitaRisorsa { get; set; }


        [DataMember]
        public string Prescrizioni { get; set; }

        [DataMember]
        public Ingegnere ingegnere { get; set; }

        [DataMember]
        public string NomeIngegnere { get; set; }

        [DataMember]
        public List<DocumentoAllegato> Verbali { get; set; }

        [DataMember]
        public string IdRisorsaAsseganta { get; set; }

        [DataMember]
        public string RisorsaPerManutenzione { get; set; }
        #endregion
    }
}
