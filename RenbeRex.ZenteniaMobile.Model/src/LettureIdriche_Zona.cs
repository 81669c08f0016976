/*
 * Pairs a zone code with its description, both strings that stay null until set.
 */
using RenbeRex.Global.Model;
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class LettureIdriche_Zona :  ModelBase
    {
        [DataMember]
        public String Descrizione { get; set; }
        [DataMember]
        public String Codice { get; set; }
    }
}
