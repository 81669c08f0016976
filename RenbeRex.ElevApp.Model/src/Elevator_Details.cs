/*
 * Holds one elevator's code, address parts, two boolean flags and its linked administrator record,
 * all marked for data-contract serialization.
 */
using System;

using System.Runtime.Serialization;
using RenbeRex.Global.Model;


    namespace RenbeRex.ElevApp.Model
{

    [Serializable]
    [DataContract]
    public class Elevator_Details : ModelBase 
    {
       [DataMember]
        public string Code { get; set; }
       [DataMember]
        public string Agente { get; set; }       
       [DataMember]
        public string Address { get; set; }
       [DataMember]
        public string Cap { get; set; }
       [DataMember]
        public string Locality { get; set; }
       [DataMember]
        public string Prov { get; set; }
       [DataMember]
        public string Matr { get; set; }
       [DataMember]
       public bool IsContrattualizzato { get; set; }
       [DataMember]
       public bool PresenzaDisabile { get; set; }
       /// <summary>
       /// The administrator is nested as a full object, so serializing an elevator also serializes
       /// that record's members. The lowercase property name becomes the serialized member name.
       /// </summary>
       [DataMember]
       public Amministrator_Details administrator { get; set; }
       
    }
   
}
