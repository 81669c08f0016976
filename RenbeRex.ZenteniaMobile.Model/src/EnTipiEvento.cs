using System.Runtime.Serialization;
namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Kind of the supervised technician's last event; only the default is known to the app.
    /// </summary>
    [DataContract]
    public enum EnTipiEvento
    {
        [EnumMember]
        NonDefinito = 0
    }
}
