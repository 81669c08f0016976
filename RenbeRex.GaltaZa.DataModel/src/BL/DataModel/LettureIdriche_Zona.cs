namespace RenbeRex.GaltaZa.BL.DataModel
{
    /// <summary>
    /// Reading zone (route). Meters refer to it through CodiceZona.
    /// </summary>
    public class LettureIdriche_Zona:DataModelBase
    {

        /// <summary>
        /// Descrizione Zona
        /// </summary>
        public string Descrizione { get; set; }

        /// <summary>
        /// Codice Zona (Percorso di lettura) corrisponde alla selezioe BLTA010>BLDSC010
        /// </summary> 

        public string Codice { get; set; }

        public bool IsLocal { get; set; } //serve per capire se è stato popolato da sql (quindi no da azienda web semplificato) o è stato creato localmnete mediante inserimento
         
        /// <summary>
        /// In-memory selection state, stored as a column because it carries no Ignore.
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// Marks a zone to be sent to QuaneLix.
        /// </summary>
        public bool DaInviareAdQuaneLix { get; set; }

    }
}
