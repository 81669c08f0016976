/*
 * Ten members on one line, numbered implicitly from Calendario 0 through Termina 9.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniTempi
    {
        Calendario,ElencoAttivita,Aggiungi,Modifica,Salva,Elimina,GiornoPrecedente,GiornoSuccessivo,Inizia,Termina
    }
}
