/*
 * Lists call states with explicit numbers 0 to 19. Several names recur in EnStatoChiamataRisorsa
 * under other numbers, such as Restituita being 3 here and 8 there, so a numeric cast between the
 * two enums mismatches states.
 */
using System.Runtime.Serialization;
namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public enum EnStatoChiamata
    {
        [EnumMember]
        NonDefinito = 0,
        [EnumMember]
        NonAncoraAccettataDaAlcunTecnico = 1,
        [EnumMember]
        DaAccettare = 2,
        [EnumMember]
        Restituita = 3,
        [EnumMember]
        Accettata = 4,
        [EnumMember]
        InEsecuzione = 5,
        [EnumMember]
        Sospesa = 6,
        [EnumMember]
        Chiusa = 7,
        [EnumMember]
        AnnullataDaCliente = 8,
        [EnumMember]
        Aperta = 9,
        [EnumMember]
        Apertura = 10,
        [EnumMember]
        Assegnata = 11,
        [EnumMember]
        Avviata = 12,
        [EnumMember]
        Eseguita = 13,
        [EnumMember]
        InAttesaDiInizio = 14,
        [EnumMember]
        InAttesaPresaInCarico = 15,
        [EnumMember]
        InCorso = 16,
        [EnumMember]
        Iniziata = 17,
        [EnumMember]
        Proposta = 18,
        [EnumMember]
        Terminata = 19,
        /// <summary>
        /// Alias of NonDefinito at 0 without EnumMember, so it serializes as NonDefinito.
        /// </summary>
        nothing = NonDefinito
    }
}
