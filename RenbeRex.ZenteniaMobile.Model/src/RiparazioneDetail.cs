/*
 * Gathers what a repair needs: document type and number, repair state, the installation,
 * maintenance dates, post-its for the installation and the administrator, and the component jobs.
 * It also holds the closing data: signature, signer, execution time, participants and assigned
 * resource. Every member carries DataMember, so all of them are part of the serialized contract
 * alongside ModelBase.
 */
using RenbeRex.Global.Model;
using System;
using System.Collections.Generic;


namespace RenbeRex.ZenteniaMobile.Model
{
     [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class RiparazioneDetail : RenbeRex.Global.Model.ModelBase
    {
        /// <summary>
        /// Tipo and DescrizioneTipoDocumento are plain strings, and nothing here links them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Tipo { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string IdCommessa { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string DescrizioneTipoDocumento { get; set; }

        /// <summary>
        /// Numero is an int, while NumeroOffertaCommessa is held as text.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public int Numero { get; set; }

        /// <summary>
        /// This is the overall repair state. StatoRiparazioneRisorsa further down holds a separate
        /// per-resource state.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public EnStatoRiparazione StatoRiparazione { get; set; }

        /// <summary>
        /// The full installation object is nested here and stays null unless set.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public Impianto_Detail Impianto { get; set; }

         [System.Runtime.Serialization.DataMemberAttribute]
        public string NumeroOffertaCommessa { get; set; }

        /// <summary>
        /// Each maintenance date comes as a nullable DateTime plus a string. The string is stored,
        /// not formatted from the date, so both must be set together.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public Nullable<System.DateTime> DataMaxProxVisitaManutenzioneSemestrale { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string DataMaxProxVisitaManutenzioneSemestrale_String { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public Nullable<System.DateTime> DataProxVisitaManutenzione { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string DataProxVisitaManutenzione_string { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public Nullable<System.DateTime> DataUltimaVisitaManutenzione { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string DataUltimaVisitaManutenzione_string { get; set; }

        /// <summary>
        /// The two post-it lists and Lavori start out null. A null list and an empty list serialize
        /// differently.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public List<PostIt_Detail> PostIt_Impianti { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public List<PostIt_Detail> PostIt_Amministratore { get; set; }

        /// <summary>
        /// The jobs are Lavoro_Componenti items, each tied to a component id and a job id.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public List<Lavoro_Componenti> Lavori { get; set; }

        /// <summary>
        /// This is a nullable repair date, and null means it has not been set.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public Nullable<System.DateTime> Data_Riparazione { get; set; }
        //Gestione chiusura

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Impianto_Matricola { get; set; }

        /// <summary>
        /// Matricola and CodiceFabbricazione repeat installation identifiers at the top level,
        /// apart from the Impianto object. Nothing here keeps them in sync.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Impianto_CodiceFabbricazione { get; set; }

        /// <summary>
        /// Note del tecnico per la chiamata
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Note { get; set; }


        /// <summary>
        /// Firma
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public byte[] Firma { get; set; }

        /// <summary>
        /// Nome firmatario
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Firmatario { get; set; }

        /// <summary>
        /// Data e Ora di esecuzione dei lavori
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public Nullable<System.DateTime> DataEsecuzioneLavori { get; set; }

        /// <summary>
        /// Lista dei tecnici impegnati nel lavoro
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public List<Risorsa> Partecipanti { get; set; }

        /// <summary>
        /// Stato della riparazione in funzione della risorsa
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public EnStatoRiparazioneRisorsa StatoRiparazioneRisorsa { get; set; }

        /// <summary>
        /// Risorsa assegnatao per la chiamata
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string RisorsaAssegnata { get; set; }
    }
}
