/*
 * Ranks message priority from Zero to Critical, so a larger number means more urgent and values
 * compare directly.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public enum EnPriorityMessage
    {
        [EnumMember]
        Zero = 0,
        [EnumMember]
        Low = 1,
        [EnumMember]
        Medium = 2,
        [EnumMember]
        Important = 3,
        [EnumMember]
        Critical = 4
    }
}
