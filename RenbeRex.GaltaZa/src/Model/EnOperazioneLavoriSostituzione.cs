/*
 * Two members declared on one line with implicit values: Salva 0, Sostituisci 1.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioneLavoriSostituzione
    {
        Salva,Sostituisci
    }
}
