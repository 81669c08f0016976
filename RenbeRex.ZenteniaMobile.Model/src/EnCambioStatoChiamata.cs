/*
 * Names four changes of state a call can take, numbered 0 to 3.
 */
namespace RenbeRex.ZenteniaMobile.Model
{
    public enum EnCambioStatoChiamata
    {
        AccettazioneChiamata = 0,
        InizioViaggio = 1,
        Sospensione = 2,
        Chiusura = 3
    }
}
