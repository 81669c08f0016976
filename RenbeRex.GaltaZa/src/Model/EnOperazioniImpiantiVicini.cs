/*
 * Explicit values 1 and 2, so the default value 0 names neither member.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniImpiantiVicini
    {
        DaPosizioneTecnico = 1,
        DaPosizioneImpianto = 2
    }
}
