/*
 * No member has value 0, so default(EnTipoAbilitazione) matches no name.
 */
namespace RenbeRex.AppMag.Model
{
    public enum EnTipoAbilitazione { Implicita = 2, Esplicita = 1}
}
