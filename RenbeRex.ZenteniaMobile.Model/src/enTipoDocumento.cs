using System.Runtime.Serialization;
namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Kind of an attached document; a signature is stored as one.
    /// </summary>
    [DataContract]
    public enum enTipoDocumento
    {
        [EnumMember]
        NonDefinito = 0,
        [EnumMember]
        Firma = 1
    }
}
