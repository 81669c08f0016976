/*
 * Bundles an administrator, a customer, their accounting entries and expiration entries with an
 * overall balance for data-contract serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;




namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public class Accounting_Statement_Details : ModelBase
    {
        [DataMember]
        public Amministrator_Details Administrator { get; set; }
        [DataMember]
        public Customer_Details Customer { get; set; }        
        [DataMember]
        public List<Accounting_AccountingEntry> AccountingEntries { get; set; }
        [DataMember]
        public List<Accounting_AccountingEntryExpiration> AccountingEntryExpiration { get; set; }  
        /// <summary>
        /// SALDO TOTALE DELL'AMMINISTRATORE
        /// </summary>
        [DataMember]
        public double TotalBalance { get; set; }       
        /// <summary>
        /// Set independently of TotalBalance. The class derives neither value from the other, so
        /// callers must fill both.
        /// </summary>
        [DataMember]
        public string TotalBalanceString { get; set; }
    }
}
