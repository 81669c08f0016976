/*
 * Three-member enum: SceltaMagazzino 0, Leggi 1, Annulla 2.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioniInventario
    {
        SceltaMagazzino,
        Leggi,
        Annulla
        
    }
}
