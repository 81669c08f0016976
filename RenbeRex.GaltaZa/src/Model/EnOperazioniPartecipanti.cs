/*
 * Two-member enum with Rimuovi 0 and Aggiungi 1, so Rimuovi is the default.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniPartecipanti
    {
        Rimuovi,Aggiungi
    }
}
