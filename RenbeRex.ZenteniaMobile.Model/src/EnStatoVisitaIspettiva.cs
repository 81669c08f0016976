/*
 * Inspection visit states whose InEsecuzione, Sospesa and Chiusa take 5, 6 and 7 as in
 * EnStatoChiamata, while 8 and 9 mean different states there.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public enum EnStatoVisitaIspettiva
    {
        [EnumMember]
        NonDefinito = 0,
        [EnumMember]
        InEsecuzione = 5,
        [EnumMember]
        Sospesa = 6,
        [EnumMember]
        Chiusa = 7,
        [EnumMember]
        InCarico = 8,
        [EnumMember]
        Validata = 9
    }
}
