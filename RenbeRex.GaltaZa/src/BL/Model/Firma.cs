namespace RenbeRex.GaltaZa.BL.Model
{
    /// <summary>
    /// A customer signature: the drawn image, who signed, and whether it may still be changed.
    /// </summary>
    public class Firma
    {
        public byte[] FirmaImage { get; set; }
        public string Firmatario { get; set; }
        public bool ModifyEnable { get; set; }
    }
}
