/*
 * Nine members declared on one line, numbered from Accetta 0 through TerminaPartecipazione 8.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniChiamata
    {
        Accetta,Sospendi,Riprendi,Termina,StampaRapportino,Assegna,Restituisci,Inizia,TerminaPartecipazione
    }
}
