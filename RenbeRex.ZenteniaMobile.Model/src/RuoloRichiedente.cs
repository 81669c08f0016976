/*
 * Carries one requester role as a data contract: a description, a string Id and a Predefinito
 * flag. Nothing here stops several roles from being marked Predefinito.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class RuoloRichiedente
    {
        [DataMember]
        public String Descrizione { get; set; }

        /// <summary>
        /// Id Ruolo
        /// </summary>
        [DataMember]
        public String Id { get; set; }

        [DataMember]
        public Boolean Predefinito { get; set; }
    }
}
