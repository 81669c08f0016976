/*
 * Gathers what is needed to record a payment: the administrator and customer, the list of
 * individual payments, a summary, and decimal figures for expected total, part and balance,
 * taxable amount, total paid, administrator discount and withholding tax. Each decimal has a
 * string companion assigned independently, so the two can differ if only one is updated. It
 * derives from ModelBase.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using RenbeRex.Global.Model;

    [Serializable]
    [DataContract()]
    public class Accounting_Payments_Temp_Details : ModelBase
    {
        #region PROPERTIES
                
        [DataMember()]
        public string TotalPaymentExpected_ToString { get; set; }
        [DataMember()]
        public string PaymentPartExpected_ToString { get; set; }
        [DataMember()]
        public string PaymentBalanceExpected_ToString { get; set; }
        [DataMember()]
        public string TotalAssessable_ToString { get; set; }
        [DataMember()]
        public decimal TotalAssessable { get; set; }
        [DataMember()]
        public string TotalPayment_ToString { get; set; }
        [DataMember()]
        public string AdministratorDiscount_ToString { get; set; }
        [DataMember()]
        public string WithholdingTax_ToString { get; set; }
        [DataMember()]
        public decimal TotalPaymentExpected { get; set; }
        [DataMember()]
        public decimal PaymentPartExpected { get; set; }
        [DataMember()]
        public decimal PaymentBalanceExpected { get; set; }
        [DataMember()]
        public decimal TotalPayment { get; set; }
        [DataMember()]
        public decimal AdministratorDiscount { get; set; }
        [DataMember()]
        public decimal WithholdingTax { get; set; }
        [DataMember()]
        public Amministrator_Details Administrator { get; set; }
        [DataMember()]
        public Customer_Details Customer { get; set; }
        /// <summary>
        /// Individual payments, each with its own type and amount; nothing here sums them into
        /// TotalPayment.
        /// </summary>
        [DataMember()]
        public List<Accounting_Payment_Temp> Payments { get; set; }
        [DataMember()]
        public Accounting_Payment_Summary Summary { get; set; }

        #endregion
    }
}
