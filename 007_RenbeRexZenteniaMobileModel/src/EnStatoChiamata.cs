using System.Runtime.Serialization;
namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Call states numbered 0 to 8; Restituita is 3 here but 8 in EnStatoChiamataRisorsa, so the
    /// two enums cannot be cast into each other.
    /// </summary>
    [DataContract]
    public enum EnStatoChiamata
    {
        [EnumMember]
        NonDefinito = 0,
        [EnumMember]
        NonAncoraAccettataDaAlcunTecnico = 1,
        [EnumMember]
        DaAccettare = 2,
        [EnumMember]
        Restituita = 3,
        [EnumMember]
        Accettata = 4,
        [EnumMember]
        InEsecuzione = 5,
        [EnumMember]
        Sospesa = 6,
        [EnumMember]
        Chiusa = 7,
        /// <summary>
        /// A cancellation by the customer is stored as its own state after Chiusa.
        /// </summary>
        [EnumMember]
        AnnullataDaCliente = 8         
    }
}
