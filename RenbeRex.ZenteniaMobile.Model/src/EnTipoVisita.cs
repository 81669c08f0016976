using System.Runtime.Serialization;
namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Visit type; labels are looked up by its number.
    /// </summary>
    [DataContract]
    public enum EnTipoVisita
    {
        [EnumMember]
        NonSpecificata = 0,
        [EnumMember]
        Ordinaria = 1,
        [EnumMember]
        Semestrale = 2
    }
}
