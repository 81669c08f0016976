/*
 * Thirteen-member enum from Lavori 0 to AssegnaATecnico 12; values follow declaration order, so
 * inserting a member renumbers every member after it.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnMenuRiparazione
    {
        Lavori,
        Incassi,
        PreventiviOrdini,
        DettagliImpianti,
        PostIt,
        Tempi,
        Partecipanti,
        Firma,
        StoricoInterventi,
        MaterialiUtilizzati,
        NoteRiparazioni,
        FermoImpianto,
        AssegnaATecnico
    }
}
