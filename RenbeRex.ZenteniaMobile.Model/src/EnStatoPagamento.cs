/*
 * Payment state with DaPagare 1 and Pagata 2; Tutti at zero is the default and names neither.
 */
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public enum EnStatoPagamento
    {
        [EnumMember]
        Tutti = 0,
        [EnumMember]
        DaPagare = 1,
        [EnumMember]
        Pagata = 2
    }
}
