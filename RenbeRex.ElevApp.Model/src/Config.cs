/*
 * A name and value setting; only name and value are data members, so id and ditta are left out of
 * a data contract payload.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Classe che riporta i dettagli dell'anagrafica
    /// </summary>
    [Serializable]
    [DataContract()]
    public class Config
    {
        #region PROPERTIES

        public int id { get; set; }
        [DataMember()]
        public string value { get; set; }
        public string ditta { get; set; }
        [DataMember()]
        public string name { get; set; }

        #endregion
    }
}
