/*
 * Serializable enum whose marked members run from 0 to 3; the two unmarked aliases reuse value 2
 * and so serialize as StatoNonUtilizzabile.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.AppMag.Model
{ 
    [Serializable]
    [DataContract]
    public enum EnStatoArticolo
    {
        [EnumMember]
        StatoAttivo = 0,
        [EnumMember]
        StatoFuoriListino,
        [EnumMember]
        StatoNonUtilizzabile,
        [EnumMember]
        StatoEliminabile,
        Non_Utilizzabile = StatoNonUtilizzabile,
        Inutilizzabile = StatoNonUtilizzabile
    }
}
