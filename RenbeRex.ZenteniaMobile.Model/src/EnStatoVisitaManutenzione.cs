/*
 * Lists the states of a maintenance visit as a data contract enum, with explicit numbers 0, 2 and
 * 5 to 17 plus two aliases.
 */
using System;
using System.Runtime.Serialization;
namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Proposta is 2, placed between NonDefinito and the shared 5 to 7 states.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum EnStatoVisitaManutenzione
    {
        [EnumMember]
        NonDefinito = 0,
        [EnumMember]
        Proposta = 2,
        [EnumMember]
        InEsecuzione = 5,
        [EnumMember]
        Sospesa = 6,
        [EnumMember]
        Chiusa = 7,
        [EnumMember]
        Associata = 8,
        [EnumMember]
        Azzerata = 9,
        /// <summary>
        /// EsecuzioneSospesa (10) is a separate number from Sospesa (6), so a test for one value
        /// does not match the other.
        /// </summary>
        [EnumMember]
        EsecuzioneSospesa = 10,
        [EnumMember]
        Eseguita = 11,
        [EnumMember]
        Fatturazione = 12,
        [EnumMember]
        Impegnata = 13,
        [EnumMember]
        InCorso = 14,
        [EnumMember]
        InLavorazione = 15,
        [EnumMember]
        Preparazione = 16,
        [EnumMember]
        Registrata = 17,
        /// <summary>
        /// Chiuso equals 7 and Sospeso equals 6. They have no EnumMember, so they stay out of the
        /// data contract.
        /// </summary>
        Chiuso = Chiusa,
        Sospeso = Sospesa
    }
}
