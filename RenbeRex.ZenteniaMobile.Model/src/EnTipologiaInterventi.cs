using System.Runtime.Serialization;
namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Intervention kinds. The lower-case names are the other spelling of the same kinds.
    /// </summary>
    [DataContract]
    public enum EnTipologiaInterventi
    {
        [EnumMember]
        NonDefinito = 0,
        [EnumMember]
        Chiamata = 1,
        [EnumMember]
        Manutenzione = 2,
        [EnumMember]
        VerificaPeriodica = 3,
        [EnumMember]
        VisitaIspettivva = 4,
        chiamata = Chiamata,
        visitamanutenzione = Manutenzione,
        visitaispettiva = VisitaIspettivva
    }
}
