/*
 * Two-member enum: Salva 0, Inizia 1.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnMenuVisitaManutenzione_Creazione
    {
        Salva,
        Inizia
    }
}
