/*
 * Four-member enum numbered from Calcolo 0 through SalvaEVaiContatoreSuccessivo 3.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniContatore
    {
        Calcolo,
        Annulla,
        Salva,
        SalvaEVaiContatoreSuccessivo
    }
}
