/*
 * Module value kinds numbered from one, so zero matches no member.
 */
namespace RenbeRex.ElevApp.Model
{
    public enum EnTipoValoreModulo
    {
        Flag = 1,
        Valore_string = 2,
        Valore_bool = 3,
        Valore_int = 4
    }
}
