/*
 * Holds a descriptive record for an entity: name, code, address, locality, province and two phone
 * numbers. All of them are strings exposed through DataMember.
 */
using System;


namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Modello Ente
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class Ente
    {
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Descrizione { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Code { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Indirizzo { get; set; }

        /// <summary>
        /// The accented property name is also the serialized member name, so any client must match
        /// it exactly.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Località { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Provincia { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Telefono { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Cellulare { get; set; }
    }
}
