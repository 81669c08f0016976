/*
 * Tracks one resource's state on a call. No member has 1 to 3; 4 to 7 match EnStatoChiamata, but
 * from 8 they diverge, so Restituita is 8 here and 3 there.
 */
using System.Runtime.Serialization;
namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public enum EnStatoChiamataRisorsa
    {
        [EnumMember]
        NonDefinito = 0,
        [EnumMember]
        Accettata = 4,
        [EnumMember]
        InEsecuzione = 5,
        [EnumMember]
        Sospesa = 6,
        [EnumMember]
        Chiusa = 7,
        [EnumMember]
        Restituita = 8,
        [EnumMember]
        DaAccettare = 9,
        [EnumMember]
        Annullata = 10,
        [EnumMember]
        Avviata = 11,
        [EnumMember]
        Partecipazione_Chiusa = 12,
        [EnumMember]
        Terminata = 13,
        /// <summary>
        /// None and nothing both alias NonDefinito at 0 without EnumMember, so both serialize as
        /// NonDefinito.
        /// </summary>
        None = NonDefinito,
        nothing = NonDefinito
    }
}
