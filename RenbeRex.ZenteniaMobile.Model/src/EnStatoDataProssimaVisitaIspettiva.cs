/*
 * Tells whether the next inspection date is theoretical or set by a fixed appointment; Teorica is
 * the default.
 */
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public enum EnStatoDataProssimaVisitaIspettiva
    {
        [EnumMember]
        Teorica = 0,
        [EnumMember]
        DaAppuntamentoFissato = 1
    }
}
