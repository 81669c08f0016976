namespace RenbeRex.GaltaZa.BL.Model
{
    /// <summary>
    /// An NFC tag as read by the device: its hardware id, the code it carries, the URL it was
    /// written with and how it was read (0 id or URL, 1 MIME payload).
    /// </summary>
    public class TagNFC
    {
        public string Id { get; set; }
        public string Code { get; set; }
        public string Url { get; set; }
        public int Type { get; set; }
    }
}
