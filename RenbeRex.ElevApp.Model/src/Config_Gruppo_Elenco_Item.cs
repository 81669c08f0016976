namespace RenbeRex.ElevApp.Model
{
    using System.Runtime.Serialization;


    /// <summary>
    /// Classe che riporta i dettagli del gruppo delle ditte
    /// </summary>
    [DataContract()]
    public class Config_Gruppo_Elenco_Item
    {
        #region PROPERTIES

        [DataMember()]
        public string Id { get; set; }

        /// <summary>
        /// Nome del gruppo di ditte
        /// </summary>
        [DataMember()]
        public string Gruppo { get; set; }

        /// <summary>
        /// KEY = id ditta ---- VALUE = Nome visualizzato in gruppo
        /// </summary>
        [DataMember()]
        public string DitteAssociate { get; set; }

        #endregion
    }
}
