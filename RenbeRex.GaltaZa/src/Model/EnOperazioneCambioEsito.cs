/*
 * Its single member salva is set explicitly to 1, so the enum's default value 0 has no name.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioneCambioEsito
    {
        salva = 1,
    }
}
