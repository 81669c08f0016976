/*
 * Has the same shape as TipoVisitaIspettiva, but its description property is named Desc. The
 * VisManOrdinaria and VisManSemestrale flags are independent and both default to false.
 */
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public class TipoVisitaManutenzione
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Desc { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool VisManOrdinaria { get; set; }

        [DataMember]
        public bool VisManSemestrale { get; set; }      
    }
}
