/*
 * Enablement kinds marked for data-contract serialization.
 */
using System.Runtime.Serialization;

namespace RenbeRex.ElevApp.Model
{
    [DataContract]
    public enum EnTipoAbilitazione
    {
        [EnumMember]NonVisibile = 0,
        [EnumMember]Abilitato = 1,
        [EnumMember]Disabilitato = 2,
        /// <summary>
        /// Attivo shares Abilitato's value one but carries no EnumMember attribute.
        /// </summary>
        Attivo = Abilitato
    }
}
