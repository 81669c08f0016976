/*
 * Interna, Esterna and InternaEsterna take 0, 1 and 2 implicitly; Tutti is pinned to 4, so no
 * member has 3.
 */
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public enum EnDocumentoDestinazioneUso
    {
        [EnumMember]
        Interna,
        [EnumMember]
        Esterna,
        [EnumMember]
        InternaEsterna,
        [EnumMember]
        Tutti = 4
    }
}
