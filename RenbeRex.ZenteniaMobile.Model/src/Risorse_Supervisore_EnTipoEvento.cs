/*
 * Numbers the supervisor summary's events in consecutive blocks, each opening with its undefined
 * state: calls 0–6, maintenance 7–10, inspection 11–14 and repair 15–18.
 */
using System.Runtime.Serialization;
namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Event kinds counted in a supervised technician's summary, per intervention kind and state.
    /// </summary>
    [DataContract]
    public enum Risorse_Supervisore_EnTipoEvento
    {
        /// <summary>
        /// DataContractSerializer writes enum values by member name, so renaming a member changes
        /// what is sent and read. The explicit numbers keep casts from int stable.
        /// </summary>
        [EnumMember]
        ChiamataNonDefinita = 0,
        [EnumMember]
        ChiamataDaAccettare = 1,
        [EnumMember]
        ChiamataAccettataPresaInCarico = 2,
        [EnumMember]
        ChiamataInEsecuzione = 3,
        [EnumMember]
        ChiamataSospesa = 4,
        [EnumMember]
        ChiamataRestituita = 5,
        [EnumMember]
        ChiamataChiusa = 6,
        [EnumMember]
        ManutenzioneNonDefinita = 7,
        [EnumMember]
        ManutenzioneInEsecuzione = 8,
        [EnumMember]
        ManutenzioneSospesa = 9,
        [EnumMember]
        ManutenzioneChiusa = 10,
        [EnumMember]
        IspettivaNonDefinita = 11,
        [EnumMember]
        IspettivaInEsecuzione = 12,
        [EnumMember]
        IspettivaSospesa = 13,
        [EnumMember]
        IspettivaChiusa = 14,
        [EnumMember]
        RiparazioneNonDefinita = 15,
        [EnumMember]
        RiparazioneInEsecuzione = 16,
        [EnumMember]
        RiparazioneSospesa = 17,
        [EnumMember]
        RiparazioneChiusa = 18
    }
}
