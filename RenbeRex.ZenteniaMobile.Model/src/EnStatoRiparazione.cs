/*
 * Lists the states of a repair as a data contract enum, numbered 0 to 8 by position, with four
 * alternative spellings that reuse those numbers.
 */
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Implicit numbering from 0; reordering changes stored values.
    /// </summary>
    [DataContract]
    public enum EnStatoRiparazione
    {
        [EnumMember]
        NonDefinita,
        [EnumMember]
        Sospesa,
        [EnumMember]
        InEsecuzione,
        [EnumMember]
        Terminata,
        [EnumMember]
        DaEseguire,
        [EnumMember]
        Attiva,
        [EnumMember]
        Chiusa,
        [EnumMember]
        Eseguita,
        [EnumMember]
        Iniziata,
        /// <summary>
        /// These aliases reuse existing values: Daeseguire is 4, Inesecuzione 2, SOSPESO 1 and nd
        /// 0. They have no EnumMember, so they stay out of the data contract, and ToString on a
        /// shared value may return either name.
        /// </summary>
        Daeseguire = DaEseguire,
        Inesecuzione = InEsecuzione,
        SOSPESO = Sospesa,
        nd = NonDefinita
    }
}
