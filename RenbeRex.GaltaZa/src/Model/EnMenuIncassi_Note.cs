/*
 * Four-member enum: Fotocamera 0, Salva 1, Elimina 2, Annulla 3.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnMenuIncassi_Note
    {
        Fotocamera,
        Salva,
        Elimina,
        Annulla
    }
}
