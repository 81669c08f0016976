/*
 * Describes one fee period for a plant: amounts as doubles, with their display strings and every
 * date held as separate text members. The derogation and suspension members sit in the same flat
 * record, with no link enforced between them.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Portal_Impianto_DatiCanone_Detail
    {
        [DataMember]
        public string DataDecorrenza { get; set; }

        [DataMember]
        public double ImportoCanone { get; set; }

        [DataMember]
        public string ImportoCanone_ToString { get; set; }

        /// <summary>
        /// Contract member names default to the property names and are case-sensitive.
        /// Importo_tostring and ImportoCanone_ToString are therefore distinct wire names, and
        /// renaming either breaks existing consumers.
        /// </summary>
        [DataMember]
        public String Importo_tostring { get; set; } 

        [DataMember]
        public Double Importo { get; set; }

        [DataMember]
        public String Tipo { get; set; }

        [DataMember]
        public Double ImportoDeroga { get; set; }

        [DataMember]
        public String Derogation_Amount_tostring { get; set; }

        /// <summary>
        /// The derogation and suspension dates are free strings. An empty or null value is passed
        /// through unchanged.
        /// </summary>
        [DataMember]
        public String DataDeroga { get; set; }

        [DataMember]
        public String DataInizioSospensione { get; set; }

        [DataMember]
        public String DataFineSospensione { get; set; }
    }
}
