/*
 * Password states for data-contract serialization; each member has EnumMember so serializers
 * include it, and zero is nonValorizzato.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public enum EnStatoPassword
    {
        [EnumMember] nonValorizzato = 0,
        [EnumMember] Abilitato = 1,
        [EnumMember] Disabilitato = 2,
        [EnumMember] Scaduta = 3
    }
}
