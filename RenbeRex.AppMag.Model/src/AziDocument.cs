/*
 * Data contract with a single string Id, not marked Serializable for binary formatters.
 */
using System.Runtime.Serialization;

namespace RenbeRex.AppMag.Model
{
    [DataContract]
    public class AziDocument
    {
        [DataMember]
        public string Id { get; set; }
    }
}
