/*
 * Four-member enum numbered implicitly from Switch_info 0 through TextBoxSearchWithBinding 3.
 */
namespace RenbeRex.GaltaZa.Model
{
    public enum EnOperazioneFiltri
    {
        Switch_info,
        TextBoxSearch,
        LabelValueLists_Detail,
        TextBoxSearchWithBinding
    }
}
