using System.Runtime.Serialization;
namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Line type of the installation's telephone dialler; only the default is known to the app.
    /// </summary>
    [DataContract]
    public enum EnTipoLineaCombinatoreTelefonico_Impianti
    {
        [EnumMember]
        NonDefinito = 0
    }
}
