/*
 * Three-member enum; Nessuno is 0 and is therefore the default value.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioneListDetailMenuItem
    {
        Nessuno,
        StatoSalvato,
        ArticoliPrevisti
    }
}
