/*
 * Tracks a queued message from New through sending to sent, error or rejection; zero matches no
 * state.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public enum EnStateMessage
    {
        [EnumMember]
        New = 1,
        [EnumMember]
        InSending = 2,
        [EnumMember]
        Sended = 3,
        [EnumMember]
        InError = 4,
        [EnumMember]
        Reject = 5
    }
}
