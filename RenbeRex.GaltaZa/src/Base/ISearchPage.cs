/*
 * Contract requiring each implementer to expose a selectedItem event of the SelectedItem delegate
 * type.
 */
using RenbeRex.GaltaZa.BL.Pages;

namespace RenbeRex.GaltaZa.Base
{
    public interface ISearchPage
    {
        event SelectedItem selectedItem;
    }
}
