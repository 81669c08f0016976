/*
 * Holds a person's identity and contact data as a serializable data contract: code, names, postal
 * data, birth date, email, VAT number and mobile number.
 */
using System;


namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class Ingegnere
    {
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Codice { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Nome { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Cognome { get; set; }

        /// <summary>
        /// This is its own member beside Nome and Cognome. The class does not build it from them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Nome_Cognome { get; set; }

        /// <summary>
        /// The postal code is an int, so any leading zeros are lost.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public int Cap { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Località { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Provincia { get; set; }

        /// <summary>
        /// The birth date is stored as an int, not a DateTime, and no conversion happens here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public int DataDiNascita { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Email { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string PartitaIVA { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Cellulare { get; set; }
    }
}
