/*
 * Describes a closing code for a call: a code, a description and an external code. The class is
 * marked only as a data contract.
 */
using RenbeRex.Global.Model;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public class ChiamataCodiceChiusura
    {
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ExternalCode { get; set; }
    }
}
