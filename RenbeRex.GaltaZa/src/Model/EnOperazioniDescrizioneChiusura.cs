/*
 * Six members on one line, numbered from SalvaAperturaChiamata 0 through TerminaPartecipazione 5.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniDescrizioneChiusura
    {
        SalvaAperturaChiamata,SalvaTerminaChiamata,TerminaChiamata,RestituisciChiamata,SospendiChiamata,TerminaPartecipazione
    }
}
