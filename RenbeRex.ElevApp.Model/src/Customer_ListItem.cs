/*
 * A customer list row whose code, description and address parts are all strings. Unlike the
 * detailed customer type, Code here is a string, not an int.
 */
using System;

using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public class Customer_ListItem : ModelBase
    {
        [DataMember]
        public string Code { get; set; }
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
    }
}
