using System.Runtime.Serialization;
namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Meter kinds: main and secondary meters count up, a reverse one counts down.
    /// </summary>
    [DataContract]
    public enum LettureIdriche_EnTipoContatore
    {
        [EnumMember]
        Primario = 0,
        [EnumMember]
        Secondario = 1,
        [EnumMember]
        Rovescio = 2
    }
}
