/*
 * Visit record for a plant. The type is held as a string, as EnTipoVisita and as the Semestrale,
 * Ordinaria and VisitaIspettiva flags. It also holds the date, plant, administrator, works and
 * signature, plus an outcome and the Ente and engineer fields.
 */
using System;
using System.Collections.Generic;
using RenbeRex.Global.Model;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Visita:ModelBase
    {
        [DataMember]
        public String TipoVisita { get; set; }

        /// <summary>
        /// Not nullable, so an unset visit date reads as DateTime.MinValue. DataVisita_int is a
        /// separate Int32 form that the caller must keep in step.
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
        /// Creates the plant, administrator and works list so they are non-null for objects built
        /// in code; Firma stays null.
        /// </summary>
        public Visita()
        {
            this.Impianto = new Impianto();
            this.Amministratore = new Amministratore();
            this.LavoriEseguiti = new List<Lavoro>();
        }

        [DataMember]
        public List<Lavoro> LavoriEseguiti { get; set; }

        [DataMember]
        public Byte[] Firma { get; set; }

        [DataMember]
        public String Firmatario { get; set; }

        [DataMember]
        public String TipoVisita_Descrizione { get; set; }

        [DataMember]
        public Int32 DataVisita_int { get; set; }

        /// <summary>
        /// These flags and EnTipoVisita are independent members, and no code here keeps them
        /// consistent.
        /// </summary>
        [DataMember]
        public bool Semestrale { get; set; }

        [DataMember]
        public bool Ordinaria { get; set; }

        [DataMember]
        public Boolean VisitaIspettiva { get; set; }

        /// <summary>
        /// Outcome as a raw int that defaults to 0.
        /// </summary>
        [DataMember]
        public int Esito { get; set; }

        [DataMember]
        public String Ente_Codice { get; set; }

        [DataMember]
        public String Ente_Descrizione { get; set; }

        [DataMember]
        public String Nomeingegnere { get; set; }

        [DataMember]
        public String CodiceIngegnere { get; set; }
    }
}
