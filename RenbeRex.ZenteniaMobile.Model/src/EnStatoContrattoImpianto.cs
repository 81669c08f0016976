/*
 * Plant contract states with NonDefinito at 0; the same names in EnImpiantoStato carry other
 * numbers, such as Attivo being 5 here but 4 there.
 */
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public enum EnStatoContrattoImpianto
    {
        [EnumMember]
        NonDefinito = 0,
        [EnumMember]
        Cessato = 1,
        [EnumMember]
        NonDecorso = 2,
        [EnumMember]
        SospensioneServizi = 3,
        [EnumMember]
        InDisdetta = 4,
        [EnumMember]
        Attivo = 5,
        [EnumMember]
        NonContrattualizzato = 6
    }
}
