/*
 * Bundles an administrator, one customer and their accounting entries with a total balance. The
 * balance is kept both as a double and as a separately set string, and all members use
 * data-contract serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public class Customer_Statement_Details : ModelBase
    {
        [DataMember]
        public Amministrator_Details Administrator { get; set; }
        [DataMember]
        public Customer_Details Customer { get; set; }
        [DataMember]
        public List<Accounting_AccountingEntry> AccountingEntries { get; set; }
        [DataMember]
        public double TotalBalance { get; set; }
        [DataMember]
        public string TotalBalanceString { get; set; }
    }
}
