/*
 * Five-member enum from Sospendi 0 to TerminaPartecipazione 4, with Inizia at 3, after Termina.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioneRiparazione
    {
        Sospendi,
        Riprendi,
        Termina,
        Inizia,
        TerminaPartecipazione
    }
}
