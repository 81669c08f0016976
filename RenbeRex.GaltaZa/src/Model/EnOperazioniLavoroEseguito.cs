/*
 * Four members on one line: Nuovo 0, Salva 1, Elimina 2, Sostituzione 3.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniLavoroEseguito
    {
        Nuovo,Salva,Elimina,Sostituzione
    }
}
