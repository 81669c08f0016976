/*
 * Plant contract states numbered 0 to 5 by order; EnStatoContrattoImpianto uses the same names
 * with other numbers.
 */
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public enum EnImpiantoStato
    {
        [EnumMember]
        NonContrattualizzato,
        [EnumMember]
        Cessato,
        [EnumMember]
        NonDecorso,
        [EnumMember]
        InDisdetta,
        [EnumMember]
        Attivo,
        [EnumMember]
        Sospeso
    }
}
