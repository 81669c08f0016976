/*
 * A resource's inspection visit state; values 5 to 7 match EnStatoVisitaIspettiva, which adds
 * InCarico and Validata, absent here.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public enum EnStatoVisitaISpettivaRisorsa
    {
        [EnumMember]
        NonDefinito = 0,
        [EnumMember]
        InEsecuzione = 5,
        [EnumMember]
        Sospesa = 6,
        [EnumMember]
        Chiusa = 7
    }
}
