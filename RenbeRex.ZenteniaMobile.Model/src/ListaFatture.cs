/*
 * Declares two serializable invoice shapes. The first is a list row that carries each amount as a
 * double and, for several values, a ready-made display string beside it. The second is a small
 * invoice reference that a call list item nests inside its Chiamata_Fatturazione_Fatture list.
 * Both types have Serializable and DataContract, so DataContractSerializer writes only the members
 * marked DataMember.
 */
using System;

namespace RenbeRex.ZenteniaMobile.Model
{
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract]
    public class Portal_Zentenia_Lista_Fatture_Item
    {
        [DataMember]
        public string Fattura_NumeroDocumento { get; set; }

        [DataMember]
        public string Fattura_TipoDocumento { get; set; }

        /// <summary>
        /// The numeric document-type code sits beside the text in Fattura_TipoDocumento, and
        /// nothing here keeps the two in agreement.
        /// </summary>
        [DataMember]
        public int Fattura_TipoDocumento_Codice { get; set; }

        [DataMember]
        public DateTime? Fattura_DataDocumento { get; set; }

        [DataMember]
        public string Fattura_NumeroDocumentoSerieNumerazione_ToString { get; set; }

        /// <summary>
        /// The _ToString members are separate stored strings, not computed from their numeric or
        /// date partners. Setting Fattura_DataDocumento does not update this one, so both must be
        /// filled.
        /// </summary>
        [DataMember]
        public string Fattura_DataDocumento_ToString { get; set; }

        [DataMember]
        public double Fattura_Imponibile { get; set; }

        [DataMember]
        public double Fattura_Iva { get; set; }

        [DataMember]
        public double Fattura_Totale { get; set; }

        [DataMember]
        public string Fattura_Cliente { get; set; }

        [DataMember]
        public string IDSource { get; set; }

        [DataMember]
        public string Fattura_SerieNumerazione { get; set; }

        [DataMember]
        public string Fattura_SerieNumerazione_ToString { get; set; }

        /// <summary>
        /// These two amounts are nullable, unlike Fattura_Totale, so "not known" (null) stays
        /// distinct from 0.0.
        /// </summary>
        [DataMember]
        public Nullable<double> Fattura_TotaleDaPagare { get; set; }

        [DataMember]
        public Nullable<double> Fattura_TotalePagato { get; set; }

        [DataMember]
        public EnStatoPagamento Fattura_StatoPagamento { get; set; }

        [DataMember]
        public string Fattura_StatoPagamento_ToString { get; set; }

        [DataMember]
        public string Fattura_Scadenze { get; set; }
    }

    [Serializable]
    [DataContract]
    public class Portal_Zentenia_Intervento_Fattura_Detail
    {
        [DataMember]
        public string Fattura_Numero { get; set; }

        [DataMember]
        public string Fattura_Data { get; set; }

        /// <summary>
        /// Fattura_Importo is a double, while Fattura_Numero and Fattura_Data are plain strings, so
        /// their format is whatever the producer wrote.
        /// </summary>
        [DataMember]
        public double Fattura_Importo { get; set; }

        [DataMember]
        public string IDSource { get; set; }
    }
}
