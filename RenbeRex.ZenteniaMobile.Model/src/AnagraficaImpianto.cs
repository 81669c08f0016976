/*
 * Plain data contract for a plant's code, postal address and a flag for inspection visits not to
 * be billed. Its seven members match the first seven of Impianto_Detail.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public class AnagraficaImpianto
    {
        [DataMember]
        public String Codice { get; set; }

        [DataMember]
        public String Indirizzo { get; set; }

        [DataMember]
        public String IndirizzoCompleto { get; set; }

        [DataMember]
        public String Prov { get; set; }

        [DataMember]
        public String Localita { get; set; }

        [DataMember]
        public String Cap { get; set; }

        [DataMember]
        public bool VisiteIspettiveDaNonFatturare { get; set; }
    }
}
