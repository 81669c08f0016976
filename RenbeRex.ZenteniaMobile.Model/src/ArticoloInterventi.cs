/*
 * Holds one article line used in an intervention. It is a data contract, and every member carries
 * DataMember, so DataContractSerializer writes the whole set. The class has no logic, and callers
 * fill and read each property directly.
 */
namespace RenbeRex.ZenteniaMobile.Model
{
    [System.Serializable()]
    [System.Runtime.Serialization.DataContract]
    public class ArticoloInterventi
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string id { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodeImpianto { get; set; }

        /// <summary>
        /// The date is stored as an int, not a DateTime. This class does no conversion, so the
        /// writer and the reader must agree on how it is encoded.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Data { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Descrizione { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NProgr { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NRiga { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FamigliaArticolo { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodiceArticolo { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double CostoUltimo { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MagazzinoPerScarico { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Quantita { get; set; }

        /// <summary>
        /// Despite its name this is a bool flag. It is separate from the NumeroBollaDiCarico string
        /// below.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NumeroBollaDiCaricoSpecifico { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NumeroBollaDiCarico { get; set; }
    }
}
