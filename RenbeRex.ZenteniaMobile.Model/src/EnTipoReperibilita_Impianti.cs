using System.Runtime.Serialization;
namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Availability type of an installation; only the default is known to the app.
    /// </summary>
    [DataContract]
    public enum EnTipoReperibilita_Impianti
    {
        [EnumMember]
        NonDefinito = 0
    }
}
