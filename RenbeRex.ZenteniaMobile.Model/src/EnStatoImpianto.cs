/*
 * Whether a plant is stopped or running; Fermo is zero, so an unset value reads as stopped.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public enum EnStatoImpianto
    {
        [EnumMember]
        Fermo = 0,
        [EnumMember]
        Attivo = 1,
        
    }
}
