/*
 * Carries one entry of the detailed impianti listing as a data contract, with ModelBase members
 * inherited. It holds codes, the address both as one full string and split into parts, notes,
 * contract terms, current fee and inspection data. There is no logic: the producer fills each
 * value and the receiver reads it as sent. Dates travel as strings rather than DateTime, so the
 * serializer does no date conversion and their format is whatever the producer writes.
 */
using RenbeRex.Global.Model;
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public class Portal_Elenco_Impianti_Item : ModelBase
    {
        [DataMember]
        public String Codice { get; set; }

        [DataMember]
        public String CodiceDescrittivo { get; set; }

        [DataMember]
        public String IndirizzoCompleto { get; set; }

        [DataMember]
        public String NoteAmministratore { get; set; }

        [DataMember]
        public String NoteImpianto { get; set; }

        [DataMember]
        public String PossessoreChiavi { get; set; }

        /// <summary>
        /// ContrattoStato_ToString below carries a text form of this enum as a separate value, and
        /// nothing here keeps the two in step.
        /// </summary>
        [DataMember]
        public EnStatoContrattoImpianto ContrattoStato { get; set; }

        [DataMember]
        public String ContrattoStato_ToString { get; set; }

        /// <summary>
        /// Contract Type
        /// </summary>
        [DataMember]
        public String ContrattoTipo { get; set; }

        /// <summary>
        /// The split address parts are independent values; IndirizzoCompleto is not built from them
        /// here.
        /// </summary>
        [DataMember]
        public String Indirizzo { get; set; }
        [DataMember]
        public String Cap { get; set; }
        [DataMember]
        public String Localita { get; set; }
        [DataMember]
        public String Provincia { get; set; }
        [DataMember]
        public String Matricola { get; set; }

        /// <summary>
        /// Data firma contratto in ddMMyyyy
        /// </summary>
        [DataMember]
        public String Contratto_DataFirma { get; set; }

        [DataMember]
        public String Contratto_Numero { get; set; }

        /// <summary>
        /// The start date is plain text with no format fixed here, unlike Contratto_DataFirma,
        /// whose summary states ddMMyyyy; as a string, a leading zero such as in 07092013 survives.
        /// </summary>
        [DataMember]
        public String Contratto_DataDecorrenza { get; set; }

        /// <summary>
        /// These integers default to 0 when the producer leaves them unset, so a 0 here cannot be
        /// told apart from a missing value.
        /// </summary>
        [DataMember]
        public Int32 Contratto_Rinnovo_Mensile { get; set; }

        [DataMember]
        public Int32 Contratto_GiorniPreavviso { get; set; }

        /// <summary>
        /// The amount is a binary floating-point Double, so sums of fees may show small rounding
        /// differences.
        /// </summary>
        [DataMember]
        public Double DatiCanone_Attuale_Importo { get; set; }

        [DataMember]
        public String OneriAggiuntivi { get; set; }

        [DataMember]
        public String Ispezione_DataUltimaVisita { get; set; }

        [DataMember]
        public String Ispezione_Ente { get; set; }

        /// <summary>
        /// Ente ispezione - Localita
        /// </summary>
        [DataMember]
        public String Ispezione_LocalitaEnte { get; set; }

        [DataMember]
        public String Ispezione_Visita_Risultato { get; set; }

        [DataMember]
        public String Ispezione_ProssimaVisita { get; set; }

        [DataMember]
        public String Cliente { get; set; }
    }
}
