/*
 * Summarizes one repair for a list: its number, type, description, state, requester, the
 * installation both as an Impianto_Detail and as flat Impianto_ strings, works, dates and upcoming
 * visits. The class only stores values, and nothing keeps the flat fields in step with Impianto.
 */
using RenbeRex.Global.Model;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Lista_Riparazione_Item : ModelBase
    {

        /// <summary>
        /// The constructor gives Partecipanti an empty list so callers can add to it at once.
        /// DataContractSerializer creates instances without running constructors, and Partecipanti
        /// has no [DataMember], so on a deserialized instance it is null.
        /// </summary>
        public Lista_Riparazione_Item()
        {
            this.Partecipanti = new List<Risorsa>();
        }

        #region Prop

        [DataMember]
        public string Descrizione_AperturaCompleta
        {
            get;
            set;
        }

        public List<Risorsa> Partecipanti
        {
            get;
            set;
        }

        [DataMember]
        public String Riparazione_codCommessa
        {
            get;
            set;
        }

        [DataMember]
        public String Riparazione_DescrizioneTipo
        {
            get;
            set;
        }

        [DataMember]
        public String Riparazione_CodiceTipo
        {
            get;
            set;
        }

        [DataMember]
        public int Riparazione_Numero
        {
            get;
            set;
        }

        [DataMember]
        public String Richiedente_Nome
        {
            get;
            set;
        }

        [DataMember]
        public Impianto_Detail Impianto
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike Partecipanti, Lavoro is not created in the constructor and stays null until set.
        /// </summary>
        [DataMember]
        public List<Lavoro> Lavoro
        {
            get;
            set;
        }

        [DataMember]
        public String Riparazione_Descrizione
        {
            get;
            set;
        }

        [DataMember]
        public EnStatoRiparazione Stato
        {
            get;
            set;
        }

        [DataMember]
        public String Impianto_Codice
        {
            get;
            set;
        }

        [DataMember]
        public String Impianto_TipoContratto
        {
            get;
            set;
        }

        [DataMember]
        public String Impianto_Descrizione
        {
            get;
            set;
        }

        [DataMember]
        public String Impianto_CodiceDescrittivo
        {
            get;
            set;
        }

        [DataMember]
        public String Impianto_Matricola
        {
            get;
            set;
        }

        [DataMember]
        public String Impianto_CodFabbr
        {
            get;
            set;
        }

        /// <summary>
        /// The repair date is held both as a string and as a nullable DateTime; neither is derived
        /// from the other here.
        /// </summary>
        [DataMember]
        public String Riparazione_Data
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? Riparazione_Data_date{
            get;
            set;
        }

        [DataMember]
        public String IdRisorsa
        {
            get;
            set;
        }

        /// <summary>
        /// StatoPerRisorsa uses its own enum, separate from Stato, and the two are set
        /// independently.
        /// </summary>
        [DataMember]
        public EnStatoRiparazioneRisorsa StatoPerRisorsa
        {
            get;
            set;
        }


        /// <summary>
        /// The visit dates below are strings, so their format and ordering depend only on what the
        /// caller writes.
        /// </summary>
        [DataMember]
        public string ProxVisitaManuProg
        {
            get;
            set;
        }

        [DataMember]
        public string ProxVisitaSemestrale
        {
            get;
            set;
        }


        [DataMember]
        public string Ente
        {
            get;
            set;
        }


        [DataMember]
        public string ProxVisitaIspettiva
        {
            get;
            set;
        }

        [DataMember]
        public string UltimaVisitaManutenzione
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? DataEsecuzioneLavori
        {
            get;
            set;
        }

        /// <summary>
        /// DataDecContratto is held as an int, and PresenzaDisabile is false until set.
        /// </summary>
        [DataMember]
        public int DataDecContratto
        {
            get;
            set;
        }

        [DataMember]
        public bool PresenzaDisabile
        {
            get;
            set;
        }

        #endregion

    }
}
