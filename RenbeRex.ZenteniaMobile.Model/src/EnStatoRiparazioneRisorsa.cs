/*
 * Lists a resource's states in a repair as a data contract enum, with explicit numbers that leave
 * 1 to 4 unused.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// 5 to 7 match the other resource states, and DaEseguire is 8.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum EnStatoRiparazioneRisorsa
    {
        /// <summary>
        /// A stored value from 1 to 4 still casts to this type, but it matches no named member.
        /// </summary>
        [EnumMember]
        NonDefinito = 0,

        [EnumMember]
        InEsecuzione = 5,

        [EnumMember]
        Sospesa = 6,

        [EnumMember]
        Chiusa = 7,

        [EnumMember]
        DaEseguire = 8,
        [EnumMember]
        RisorsaPartecipante = 9,
        [EnumMember]
        RisorsaSoloPartecipante = 10,
        [EnumMember]
        TerminaPartecipante = 11
    }
}
