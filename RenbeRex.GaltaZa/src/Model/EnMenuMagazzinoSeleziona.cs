/*
 * Two-member enum with Inizia 0 and Impostazioni 1, whereas Impostazioni is 0 in
 * EnMenuInventarioSeleziona.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnMenuMagazzinoSeleziona
    {
        Inizia,
        Impostazioni
    }
}
