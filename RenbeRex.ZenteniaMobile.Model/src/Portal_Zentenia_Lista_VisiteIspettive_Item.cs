/*
 * Holds one row of an inspection-visit list as a data contract derived from ModelBase. It carries
 * customer and plant identity, the visit type as text plus a code, the visit date in two forms,
 * and the inspection body, engineer and outcome.
 */
using System;

namespace RenbeRex.ZenteniaMobile.Model
{
    using System.Runtime.Serialization;
    using RenbeRex.Global.Model;

    [DataContract]
    public class Portal_Zentenia_Lista_VisiteIspettive_Item : ModelBase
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
        public string Visita_Tipo_Cod { get; set; }

        /// <summary>
        /// Visita_Data_int and Visita_Data are both serialized and set independently, so a consumer
        /// may see one filled and the other 0 or null.
        /// </summary>
        [DataMember]
        public int Visita_Data_int { get; set; }

        [DataMember]
        public DateTime? Visita_Data { get; set; }

        [DataMember]
        public EnInterventoFatturazioneStato Visita_Fatturazione_Stato { get; set; }

        [DataMember]
        public string Visita_Ispezione_EnteCertificatore { get; set; }

        [DataMember]
        public string Visita_Ispezione_SedeEnte { get; set; }

        [DataMember]
        public string Visita_Ispezione_Ingegnere { get; set; }

        /// <summary>
        /// The outcome comes as an enum and also as stored text in Visita_Ispezione_Esito_ToString,
        /// and nothing here derives one from the other.
        /// </summary>
        [DataMember]
        public EnEsitoVisitaIspettiva Visita_Ispezione_Esito { get; set; }

        [DataMember]
        public string Visita_Ispezione_Esito_ToString { get; set; }
    }
}
