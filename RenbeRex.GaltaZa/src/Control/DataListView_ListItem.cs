namespace RenbeRex.GaltaZa.Control
{
    /// <summary>
    /// One row of a DataListView: up to three lines of text and the entity behind them.
    /// </summary>
    public class DataListView_ListItem
    {
        public string Row1 { get; set; }
        public string Row2 { get; set; }
        public string Row3 { get; set; }
        public object Source { get; set; }
    }
}
