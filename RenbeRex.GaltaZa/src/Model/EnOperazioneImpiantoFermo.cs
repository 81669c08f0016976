/*
 * Two-member enum numbered by declaration order: FermaImpianto 0, AttivaImpianto 1.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioneImpiantoFermo
    {
        FermaImpianto,
        AttivaImpianto
    }
}
