/*
 * Periods stored as char codes, e.g. Mensile is 'M', value 77; nothing is zero.
 */
namespace RenbeRex.ElevApp.Model
{
    public enum enTipoCanone
    {
        nothing = 0,
        Mensile='M',
        Bimestrale='B',
        Trimestrale='T',
        Semestrale='S',
        Quadrimestrale='Q',
        Annuale='A'
    }
}
