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
        Chiusa = 7
    }
}
