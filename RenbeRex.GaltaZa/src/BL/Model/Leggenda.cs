namespace RenbeRex.GaltaZa.BL.Model
{
    /// <summary>
    /// One row of a legend page: a colour or icon and what it means.
    /// </summary>
    public class Leggenda
    {
        public string colorHex { get; set; }
        public string Descrizione { get; set; }
        public string Title { get; set; }
        public string Image { get; set; }
    }
}
