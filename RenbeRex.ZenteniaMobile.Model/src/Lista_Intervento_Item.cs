/*
 * Describes one intervention in a list: descriptions, dates, resources, works done and suggested,
 * notes and inspection results. Intervento is typed object; the [KnownType] attributes let
 * DataContractSerializer carry a Visita, Riparazione, Lavoro, ChiamataDetail or Chiamata in it,
 * and no other runtime type.
 */
using RenbeRex.ZenteniaMobile.Model;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(Visita))]
    [KnownType(typeof(Riparazione))]
    [KnownType(typeof(Lavoro))]
    [KnownType(typeof(ChiamataDetail))]
    [KnownType(typeof(Chiamata))]
    public class Lista_Intervento_Item
    {
        [DataMember]
        public string Descrizione { get; set; }
        [DataMember]
        public string DescrizioneChiusura { get; set; }

        /// <summary>
        /// The closing and opening dates exist only as strings beside the nullable Date; nothing
        /// here parses them or keeps them in step with Date.
        /// </summary>
        [DataMember]
        public string DataChiusura_String { get; set; }

        [DataMember]
        public DateTime? Date { get; set; }


        [DataMember]
        public EnTipologiaInterventi TipoIntervento { get; set; }

        /// <summary>
        /// The lists have no initializer and no constructor fills them, so each is null until set.
        /// </summary>
        [DataMember]
        public List<string> Risorse { get; set; }


        [DataMember]
        public string DettaglioRisorse { get; set; }

        [DataMember]
        public List<string> LavoriEseguiti { get; set; }


        [DataMember]
        public List<string> LavoriSuggeriti { get; set; }

        [DataMember]
        public string DataApertura_String { get; set; }
        [DataMember]
        public string DescrizioneApertura { get; set; }
        [DataMember]
        public string NoteLavori { get; set; }

        [DataMember]
        public string Note { get; set; }

        /// <summary>
        /// TipoIntervento_String and EsitoVisitaIspettiva_string are set separately from
        /// TipoIntervento and EsitoVisitaIspettiva; changing one leaves the other as it was.
        /// </summary>
        [DataMember]
        public string TipoIntervento_String { get; set; }

        [DataMember]
        public Object Intervento { get; set; }

        [DataMember]
        public int EsitoVisitaIspettiva { get; set; }

        [DataMember]
        public string EsitoVisitaIspettiva_string { get; set; }

        [DataMember]
        public string Ente { get; set; }

        [DataMember]
        public string Nomeingegnere { get; set; }

        [DataMember]
        public string NumeroVerbale { get; set; }

    }
}
