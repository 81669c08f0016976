/*
 * Six-member enum with implicit values, from Aggiungi 0 through Impostazioni 5.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnArticoloSelezio
    {
        Aggiungi,
        Lista,
        Invia,
        Magazzino,
        Leggi,
        Impostazioni
    }
}
