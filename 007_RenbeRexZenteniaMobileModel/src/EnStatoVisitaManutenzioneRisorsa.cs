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
        Chiusa = 7
    }
}
