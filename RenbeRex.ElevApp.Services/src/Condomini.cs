/*
 * Holds response shapes for locality and administrator lookups. Most Get… wrappers carry an error
 * text and a total, and every one carries a results list as DataMember properties. The row classes
 * have no attributes and are serialized through all their public read/write properties.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// Unlike the other wrappers here, it carries only the results list, with no error text or
    /// total.
    /// </summary>
    [DataContract]
    public class GetAppointmentList
    {
        [DataMember]
        public List<ClsLocalita> results { get; set; }
    }
    public class ClsLocalita
    {
        public int Licod { get; set; }
        public string Localita { get; set; }        
    }


    [DataContract]
    public class GetAmministratoriList
    {
        [DataMember]
        public string errorMethod { get; set; }

        [DataMember]
        public int total { get; set; }

        [DataMember]
        public List<EleAmmini> results { get; set; }
    }

    public class EleAmmini
    {
        public int AmClCod { get; set; }
        public string AmClRag { get; set; }
        public string AmClRagSupp { get; set; }
        public string AmClInd { get; set; }        
        public string AmClLoc { get; set; }
        public string AmClPr { get; set; }
    }


    [DataContract]
    public class GetAmministratoriListDettaglio
    {
        [DataMember]
        public string errorMethod { get; set; }

        [DataMember]
        public int total { get; set; }

        [DataMember]
        public List<EleAmminiDettaglio> results { get; set; }
    }

    /// <summary>
    /// Repeats every EleAmmini property and adds AmClCAP and two phone pairs; the two classes share
    /// no base type, so a change to one leaves the other as it is.
    /// </summary>
    public class EleAmminiDettaglio
    {
        public int AmClCod { get; set; }
        public string AmClRag { get; set; }
        public string AmClRagSupp { get; set; }
        public string AmClInd { get; set; }
        public string AmClLoc { get; set; }
        public string AmClPr { get; set; }
        public string AmClCAP { get; set; }
        public string AmClTel { get; set; }
        public string AmClCell { get; set; }
        public string AmClTel2 { get; set; }
        public string AmClCell2 { get; set; }
    }
}
