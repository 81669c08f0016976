/*
 * Flattens an elevator, its administrator and its customer into one serializable row. Elevator
 * fields come first, then administrator fields prefixed amm_ and customer fields prefixed cust_,
 * so each list row holds plain strings instead of nested objects.
 */
using System;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public class Elevator_ListItem : ModelBase  
    {
               [DataMember]
        public string Code { get; set; }
               /// <summary>
               /// Carries the full address in its own member. Nothing here builds it from Address,
               /// Cap, Locality and Prov, so whoever fills the row must keep the two in agreement.
               /// </summary>
               [DataMember]
        public string IndirizzoCompleto { get; set; }
               [DataMember]
        public string Description { get; set; }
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
        public string Agente { get; set; }
               /// <summary>
               /// An int here, whereas State in the encashment statement type is a string, so
               /// values moved between the two types need a conversion.
               /// </summary>
               [DataMember]
        public int State { get; set; }
               [DataMember]
        public string amm_Address { get; set; }
               [DataMember]
        public string amm_Cap { get; set; }
               [DataMember]
        public string amm_Description { get; set; }
               [DataMember]
        public string amm_Prov { get; set; }
               [DataMember]
        public string amm_Code { get; set; }
               [DataMember]
        public string amm_Locality { get; set; }
               [DataMember]
        public string cust_Address { get; set; }
               [DataMember]
        public string cust_Cap { get; set; }
               [DataMember]
        public string cust_Description { get; set; }
               [DataMember]
        public string cust_Prov { get; set; }
               [DataMember]
        public string cust_Code { get; set; }
               [DataMember]
        public string cust_Locality { get; set; }
        /// <summary>
        /// Like every other member, this flag stays at its default (false) until it is set.
        /// </summary>
        [DataMember]
        public bool PresenzaDisabile { get; set; }
    }
}
