/*
 * Carries one maintenance-visit row as a data contract with ModelBase members: customer and
 * impianto data, visit type and code, visit date and billing state. The visit date travels twice,
 * as a ddMMyyyy int and as DateTime?.
 */
using RenbeRex.Global.Model;
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public class Portal_Zentenia_Lista_VisiteManutenzione_Item : ModelBase
    {
        [DataMember]
        public String Cliente_NomeCompleto { get; set; }

        [DataMember]
        public String Impianto_Indirizzo { get; set; }

        [DataMember]
        public String Impianto_Codice { get; set; }

        [DataMember]
        public String Impianto_Localita { get; set; }

        [DataMember]
        public EnImpiantoStato Impianto_Stato { get; set; }

        [DataMember]
        public String Visita_Tipo { get; set; }

        /// <summary>
        /// Intero rappresentante la data in formato ddMMyyyy
        /// </summary>
        [DataMember]
        public Int32 Visita_Data_int { get; set; }

        /// <summary>
        /// Unlike the call list's int dates, Visita_Data_int is also a DataMember, so both forms
        /// are sent and nothing here keeps them equal.
        /// </summary>
        [DataMember]
        public DateTime? Visita_Data { get; set; }

        [DataMember]
        public EnInterventoFatturazioneStato Visita_Fatturazione_Stato { get; set; }
        
        /// <summary>
        /// A code separate from the text Visita_Tipo above.
        /// </summary>
        [DataMember]
        public String Visita_Tipo_Code { get; set; }
    }
}
