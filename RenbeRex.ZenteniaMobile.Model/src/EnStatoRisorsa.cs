/*
 * Whether a resource is active, numbered from 1, so zero matches neither.
 */
namespace RenbeRex.ZenteniaMobile.Model
{
    public enum EnStatoRisorsa
    {
        Attivo = 1,
        NonAttivo = 2
    }
}
