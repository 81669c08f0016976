using System.Runtime.Serialization;
namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Document kinds that open a repair.
    /// </summary>
    [DataContract]
    public enum EnTipologiaDocumenti
    {
        [EnumMember]
        NonDefinito = 0,
        [EnumMember]
        RIPARAZIONE = 1
    }
}
