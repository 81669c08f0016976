using System.Runtime.Serialization;
namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Reading periods of a meter. M, T, Q and P are the one-letter codes
    /// that the calculation page labels; they are kept apart from the long names.
    /// </summary>
    [DataContract]
    public enum LettureIdriche_EnTipoElaborazione
    {
        [EnumMember]
        Mensile = 0,
        [EnumMember]
        Trimestrale = 1,
        [EnumMember]
        BimestralePari = 2,
        [EnumMember]
        BimestraleDispari = 3,
        [EnumMember]
        Semestrale = 4,
        [EnumMember]
        Annuale = 5,
        [EnumMember]
        MensileSettimana = 6,
        [EnumMember]
        MensileGiorno = 7,
        [EnumMember]
        QuadrimestraleAG = 8,
        [EnumMember]
        Regolazione = 9,
        [EnumMember]
        Definitiva = 10,
        [EnumMember]
        M = 11,
        [EnumMember]
        T = 12,
        [EnumMember]
        Q = 13,
        [EnumMember]
        P = 14
    }
}
