/*
 * Three-member enum with implicit values Partita 0, VisualizzaPartita 1 and DettaglioPartita 2.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnElencoIncassi
    {
        Partita,
        VisualizzaPartita,
        DettaglioPartita
    }
}
