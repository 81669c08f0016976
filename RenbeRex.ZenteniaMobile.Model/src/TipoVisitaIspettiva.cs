/*
 * Describes a visit type by Code, Descrizione and Name. The VisOrdinaria and VisSemestrale flags
 * are independent, so both, either or neither may be true.
 */
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public class TipoVisitaIspettiva
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Descrizione { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool VisOrdinaria { get; set; }

        [DataMember]
        public bool VisSemestrale { get; set; }
    }
}
