/*
 * Lists inspection visit outcomes, numbered 0 to 4 by declaration order.
 */
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public enum EnEsitoVisitaIspettiva
    {
        [EnumMember]
        Positivo,
        [EnumMember]
        Negativo,
        [EnumMember]
        PositivoConRiserva,
        [EnumMember]
        NonIndicato,
        [EnumMember]
        NessunEsito,
        /// <summary>
        /// Alias with value 2 and no EnumMember, so it serializes as PositivoConRiserva.
        /// </summary>
        PositivoRiserva = PositivoConRiserva
    }
}
