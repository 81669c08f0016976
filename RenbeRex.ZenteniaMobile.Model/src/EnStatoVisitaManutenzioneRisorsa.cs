/*
 * Lists a resource's states in a maintenance visit as a data contract enum, sharing 0 and 5 to 7
 * with the visit states.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Has no Proposta value, unlike EnStatoVisitaManutenzione.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum EnStatoVisitaManutenzioneRisorsa
    {
        [EnumMember]
        NonDefinito = 0,       
        [EnumMember]
        InEsecuzione = 5,
        [EnumMember]
        Sospesa = 6,
        [EnumMember]
        Chiusa = 7,
        /// <summary>
        /// Here 8 is Accettata, while in EnStatoVisitaManutenzione it is Associata, so a cast
        /// between the two changes the meaning from 8 upward.
        /// </summary>
        [EnumMember]
        Accettata = 8,
        [EnumMember]
        EsecuzioneSospesa = 9,
        /// <summary>
        /// Aliases without EnumMember: Chiuso 7, Sospeso 6, and Empty and Nessuna both 0.
        /// </summary>
        Chiuso = Chiusa,
        Sospeso = Sospesa,
        Empty = NonDefinito,
        Nessuna = NonDefinito
    }
}
