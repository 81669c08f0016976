/*
 * Three-member enum with no explicit numbers, so Riparazione is 0, Prova 1 and Superprova 2.
 */
namespace RenbeRex.GaltaZa.Control
{
    public enum EnTipoTempi
    {
        Riparazione,
        Prova,
        Superprova
    }
}
