/*
 * Declares an empty class with no members, so instances carry no data.
 */
namespace RenbeRex.ElevApp.Model
{
    public class AziMobIncassiTestate
    {
    }
}
