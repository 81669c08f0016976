/*
 * Groups an administrator with a list of customer records and two totals. Each total is kept as a
 * double and as a separately set string, and nothing here keeps the totals in step with the list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public class Accounting_Encashment_List : ModelBase
    {
        [DataMember]
        public Amministrator_Details Administrator { get; set; }        
        [DataMember]
        public List<Accounting_Encashment_Customer> Customers { get; set; }   
        [DataMember]
        public double Total_Amount { get; set; }       
        [DataMember]
        public string Total_Amount_toString { get; set; }         
        [DataMember]
        public double Total_Pay { get; set; }      
        [DataMember]
        public string Total_Pay_toString { get; set; }
    }
}
