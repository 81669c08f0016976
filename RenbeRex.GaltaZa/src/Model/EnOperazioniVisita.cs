/*
 * Six members: Inizia 0, Sospendi 1, Termina 2, Riprendi 3, TerminaPartecipazione 4, Nuova 5.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniVisita
    {
        Inizia, Sospendi, Termina, Riprendi, TerminaPartecipazione,Nuova
    }
}
