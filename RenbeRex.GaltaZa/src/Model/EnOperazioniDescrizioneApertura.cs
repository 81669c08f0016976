/*
 * Two distinct values, SalvaAperturaChiamata 0 and IniziaChiamata 1; ApriChiamata is an alias that
 * also equals 0.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniDescrizioneApertura
    {
        SalvaAperturaChiamata,IniziaChiamata,
        ApriChiamata = SalvaAperturaChiamata
    }
}
