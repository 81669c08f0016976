/*
 * Five-member enum numbered 0 to 4 in declaration order, with AnagraficaImpianti at 4.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnMenuAmminiDettaglio
    {
        EstrattoConto,
        Incassi,
        PreventiviOrdini,
        AnagraficaClienti,
        AnagraficaImpianti
    }
}
