/*
 * Carries the full data of one visit as a ModelBase-derived data contract, with nested Impianto
 * and Amministratore objects, participants, suggested and performed works, notes, a signature and
 * status values. The constructor creates Impianto, Amministratore, LavoriEseguiti and
 * Partecipanti. LavoriSuggeriti and PostIt remain null until assigned. Typed values and their
 * display strings, such as StatoVisita and StatoVisita_description, are stored separately and are
 * not kept in step here.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using RenbeRex.Global.Model;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class VisitaManutenzioneDetail : ModelBase
    {
        [DataMember]
        public string TipoVisita { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so an unset date reads as DateTime.MinValue. DataVisita_int is
        /// stored apart and is not computed from it.
        /// </summary>
        [DataMember]
        public DateTime DataVisita { get; set; }



        [DataMember]
        public Impianto Impianto { get; set; }

        [DataMember]
        public Amministratore Amministratore { get; set; }

        [DataMember]
        public EnTipoVisita EnTipoVisita { get; set; }

        [DataMember]
        public List<Risorsa> Partecipanti { get; set; }

        /// <summary>
        /// Only construction with new sets these defaults. DataContractSerializer does not call
        /// constructors, so after deserialization any of these four can be null if the payload
        /// omits it.
        /// </summary>
        public VisitaManutenzioneDetail()
        {
            this.Impianto = new Impianto();
            this.Amministratore = new Amministratore();
            LavoriEseguiti = new List<Lavoro>();
            Partecipanti = new List<Risorsa>();
        }



        #region Autorabilizzabili popolate


        /// <summary>
        /// Not created by the constructor, unlike LavoriEseguiti below, so it is null on a new
        /// object until assigned.
        /// </summary>
        [DataMember]
        public List<Lavoro> LavoriSuggeriti { get; set; }

        [DataMember]
        public List<Lavoro> LavoriEseguiti { get; set; }



        /// <summary>
        /// A raw byte array, written as base64 text by DataContractSerializer in XML. It is null
        /// until a signature is set.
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
        public string StatoVisitaManutenzione_description { get; set; }



        [DataMember]
        public EnStatoVisitaManutenzione StatoVisita { get; set; }

        [DataMember]
        public string RisorsaAssegnata { get; set; }

        /// <summary>
        /// A separate flag. It is not derived from StatoVisita or NoteSospensione, so those values
        /// can disagree unless set together.
        /// </summary>
        [DataMember]
        public bool Sospesa { get; set; }

        [DataMember]
        public string StatoVisita_description { get; set; }

        [DataMember]
        public string DescrizioneSospensione { get; set; }

        [DataMember]
        public DateTime? DataProxVisitaManutenzione { get; set; }

        [DataMember]
        public string DataProxVisitaManutenzioneDescrizione { get; set; }

        [DataMember]
        public List<PostIt_Detail> PostIt { get; set; }

        [DataMember]
        public int AllegatiCount { get; set; }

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
        public EnStatoVisitaManutenzioneRisorsa StatoVisitaRisorsa { get; set; }

        [DataMember]
        public string StatoVisitaManutenzioneRisorsa_description { get; set; }

        [DataMember]
        public string Suggerimenti { get; set; }

        [DataMember]
        public string NoteImpiantoGiroManutenzione { get; set; }

        [DataMember]
        public string NoteChiamatista { get; set; }


        #endregion
    }
}
