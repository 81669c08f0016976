/*
 * Defines one accounting entry and a separate account class. The entry holds its amounts as
 * doubles, each with a preformatted string copy, the entry date as a DateTime and as a string, and
 * reference, causal, document and payment-type text. The account class holds four integer members
 * and a description.
 */
using System;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;




namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public class Accounting_AccountingEntry
    {
        /// <summary>
        /// Imponibile
        /// </summary>
        [DataMember]
        public double Assessable { get; set; }        
        /// <summary>
        /// SALDO NETTO
        /// </summary>
        [DataMember]
        public double Balance_Net { get; set; }                
        /// <summary>
        /// Set separately from Balance_Net with no link between them, so a caller that changes the
        /// double must also refresh this string.
        /// </summary>
        [DataMember]
        public string Balance_Net_toString { get; set; }
        /// <summary>
        /// LORDO
        /// </summary>
        [DataMember]
        public double Balance_Total { get; set; }               
        /// <summary>
        /// Likewise independent of Balance_Total and must be kept in step by whoever sets the
        /// amount.
        /// </summary>
        [DataMember]
        public string Balance_Total_toString { get; set; }
        /// <summary>
        /// RITENUTA
        /// </summary>
        [DataMember]
        public double WithholdingTax { get; set; }      
        [DataMember]
        public string WithholdingTax_ToString { get; set; }  
           
        [DataMember]
        public string DocumentID { get; set; }
               
         
        [DataMember]
        public string Date_toString { get; set; }
               
         
        /// <summary>
        /// A non-nullable DateTime that defaults to DateTime.MinValue when not set, while the
        /// string date beside it defaults to null.
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }
               
         
        [DataMember]
        public string DateRif { get; set; }
               
         
        [DataMember]
        public string NRif { get; set; }
               
         
        [DataMember]
        public string Causal { get; set; }
               
         
        [DataMember]
        public string Document { get; set; }
                           
         
        [DataMember]
        public string PaymentType { get; set; }  
    }

    /// <summary>
    /// Serializable account record whose members are plain ints and default to 0 until set.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Accounting_Account
    {
        [DataMember]
        public int Gr { get; set; }
        [DataMember]
        public int Co { get; set; }
        [DataMember]
        public int So { get; set; }
        [DataMember]
        public int Tp { get; set; }
               
        [DataMember]
        public string Description { get; set; }            
    }
}
