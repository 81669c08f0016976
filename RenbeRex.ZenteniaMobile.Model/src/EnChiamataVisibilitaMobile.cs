/*
 * Chooses whether a call shows on mobile at once, never, or from some point; Immediata is zero,
 * the default.
 */
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public enum EnChiamataVisibilitaMobile
    {
        [EnumMember]
        Immediata = 0,
        [EnumMember]
        NonVisibile = 1,
        [EnumMember]
        VisibileDal = 2
    }
}
