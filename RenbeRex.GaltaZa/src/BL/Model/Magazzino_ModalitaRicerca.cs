namespace RenbeRex.GaltaZa.BL.Model
{
    /// <summary>
    /// A way of searching articles in the warehouse, as offered in its settings.
    /// </summary>
    public class Magazzino_ModalitaRicerca
    {
        public string Modalità { get; set; }
        public int Valore { get; set; }
    }
}
