/*
 * Describes one water meter within a building: current and previous readings, consumptions and
 * dates, meter and processing types, and the building's numeric code. Every value is stored as
 * given; ConsumoAttuale, for instance, is not computed from the readings here.
 */
using RenbeRex.Global.Model;
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class LettureIdriche_Contatore : ModelBase
    {
        [DataMember]
        public string RagioneSociale { get; set; }
        [DataMember]
        public string Codice { get; set; }
        [DataMember]
        public string Indirizzo { get; set; }
        [DataMember]
        public string CausaleNonLettura { get; set; }
        [DataMember]
        public int ProgressivoContatore { get; set; }
        /// <summary>
        /// Readings, consumptions and dates are nullable, so a missing value (null) can be told
        /// apart from a real 0.
        /// </summary>
        [DataMember]
        public int? LetturaAttuale { get; set; }
        [DataMember]
        public DateTime? DataLetturaPrecedente { get; set; }
        [DataMember]
        public int? LetturaPrecedente { get; set; }
        [DataMember]
        public string NoteLetturaPrecedente { get; set; }
        [DataMember]
        public int? ConsumoPrecedente { get; set; }
        [DataMember]
        public int? ConsumoAttuale { get; set; }
        [DataMember]
        public DateTime? DataLetturaAttuale { get; set; }
        [DataMember]
        public int? LetturaEsportata { get; set; }
        [DataMember]
        public LettureIdriche_EnTipoContatore TipoContatore { get; set; }
        /// <summary>
        /// These Int16 codes accept only -32768 to 32767, so a value such as 40000 does not fit.
        /// </summary>
        [DataMember]
        public Int16 CodeInquilino { get; set; }
        [DataMember]
        public Int16 CodeGruppo { get; set; }
        [DataMember]
        public LettureIdriche_EnTipoElaborazione TipoElaborazione { get; set; }
        /// <summary>
        /// CodiceCondominio is an Int32, the same type as Codice in LettureIdriche_Condominio,
        /// while this class's own Codice is a string.
        /// </summary>
        [DataMember]
        public Int32 CodiceCondominio { get; set; }
        [DataMember]
        public int? PeriodoRiferimento { get; set; }
    }
}
