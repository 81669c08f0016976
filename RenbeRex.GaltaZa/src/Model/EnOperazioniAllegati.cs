/*
 * Five-member enum: Fotocamera 0, Galleria 1, Salva 2, Elimina 3, Nuovo 4.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniAllegati
    {
        Fotocamera,
        Galleria,
        Salva,
        Elimina,
        Nuovo
    }
}
