namespace RenbeRex.ElevApp.Model
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Module kind carried by Modulo; the app matches modules by Codice, so only the default is
    /// known here.
    /// </summary>
    [DataContract]
    public enum EnModuli
    {
        [EnumMember]
        NonDefinito = 0
    }
}
