/*
 * User states for data-contract serialization; every member, Ready and Suspended included, carries
 * EnumMember, and zero is nonValorizzato.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public enum EnStatoUtente
    {
        [EnumMember] nonValorizzato = 0,
        [EnumMember] Abilitato = 1,
        [EnumMember] Disabilitato = 2,
        [EnumMember] Scaduto = 3,
        [EnumMember] Ready = 4,
        [EnumMember] Suspended = 5
    }
}
