namespace RenbeRex.GaltaZa.BL.Model
{
    /// <summary>
    /// A way of entering the article code during the inventory count, as offered in its settings.
    /// </summary>
    public class Inventario_ModalitàInserimento
    {
        public string Modalità { get; set; }
        public int Valore { get; set; }
    }
}
