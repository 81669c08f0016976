/*
 * Data contract only, not Serializable; byte Codice matches the type of
 * ArticoloLetto.tipoDocumento.
 */
using System.Runtime.Serialization;

namespace RenbeRex.AppMag.Model
{
    [DataContract]
    public class TipoDocumento
    {
        [DataMember]
        public byte Codice { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
