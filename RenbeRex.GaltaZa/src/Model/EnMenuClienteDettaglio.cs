/*
 * Four-member enum numbered 0 to 3; it lacks AnagraficaClienti, so AnagraficaImpianti is 3 here
 * but 4 in EnMenuAmminiDettaglio.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnMenuClienteDettaglio
    {
        EstrattoConto,
        Incassi,
        PreventiviOrdini,
        AnagraficaImpianti
    }
}
