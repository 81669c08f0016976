/*
 * Billing state of an intervention, explicitly numbered 0 to 5; zero, the default, is
 * DaNonFatturare, so an unset field reads as not to be billed.
 */
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public enum EnInterventoFatturazioneStato
    {
        [EnumMember]
        DaNonFatturare = 0,

        [EnumMember]
        DaFatturare = 1,

        [EnumMember]
        FatturazioneSospesa = 2,

        [EnumMember]
        DaDefinire = 3,

        [EnumMember]
        Fatturata = 4,

        [EnumMember]
        PassataAFatturazione = 5,
    }
}
