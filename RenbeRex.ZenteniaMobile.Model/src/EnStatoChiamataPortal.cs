/*
 * Collapses call state to Aperta or Chiusa with NonDefinito at zero; these numbers differ from
 * EnStatoChiamata's.
 */
using System.Runtime.Serialization;
namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public enum EnStatoChiamataPortal
    {
        [EnumMember]
        NonDefinito = 0,
        [EnumMember]
        Aperta = 1,
        [EnumMember]
        Chiusa = 2
    }
}
