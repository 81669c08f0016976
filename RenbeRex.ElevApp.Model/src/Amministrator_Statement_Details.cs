/*
 * Pairs an administrator with a list of per-customer statements and a total balance held only as a
 * string, whereas the per-customer type also keeps a double.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public class Amministrator_Statement_Details : ModelBase
    {
        [DataMember]
        public Amministrator_Details Administrator { get; set; }
        [DataMember]
        public List<Customer_Statement_Details> AccountingEntries { get; set; } 
        [DataMember]
        public string TotalBalance { get; set; }         
    }
}
