/*
 * Four members on one line: Nuovo 0, Salva 1, Elimina 2, Evadi 3.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniPostIt
    {
        Nuovo,Salva,Elimina,Evadi
    }
}
