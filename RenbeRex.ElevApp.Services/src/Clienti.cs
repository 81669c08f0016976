/*
 * Defines the client-list response: GetClientiList is a data contract holding an error text, a
 * total and a list of EleClienti rows.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RenbeRex.ElevApp.Services
{
    [DataContract]
    public class GetClientiList
    {
        [DataMember]
        public string errorMethod { get; set; }

        [DataMember]
        public int total { get; set; }

        [DataMember]
        public List<EleClienti> results { get; set; }
    }

    /// <summary>
    /// Has no DataContract attribute, so the data-contract serializer includes all of its public
    /// read/write properties; ClCod is the only numeric one.
    /// </summary>
    public class EleClienti
    {
        public int ClCod { get; set; }
        public string ClR { get; set; }
        public string ClR2 { get; set; }
        public string ClI { get; set; }
        public string ClL { get; set; }
        public string ClPr { get; set; }
        public string ClCap { get; set; }
        public string ClTel { get; set; }
        public string ClCell { get; set; }
        public string ClPartitaIva { get; set; }
        public string ClCodiceFiscale { get; set; }
        public string ClFax { get; set; }
    }
}
