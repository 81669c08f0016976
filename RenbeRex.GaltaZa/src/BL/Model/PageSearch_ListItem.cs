namespace RenbeRex.GaltaZa.BL.Model
{
    /// <summary>
    /// One entry of a search list or drop-down: the text shown, the code chosen, the entity it
    /// stands for and the control that asked for it.
    /// </summary>
    public class PageSearch_ListItem
    {
        public string Text { get; set; }
        public string Value { get; set; }
        public object Source { get; set; }
        public string IdControl { get; set; }
    }
}
