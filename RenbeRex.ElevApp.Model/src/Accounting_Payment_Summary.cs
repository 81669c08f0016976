/*
 * Pairs a list of payment summary rows with a list of withholding-tax summary rows; both lists
 * stay null until assigned.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    [Serializable]
    [DataContract()]
    public class Accounting_Payment_Summary
    {
        #region PROPERTIES

        [DataMember()]
        public List<Accounting_Payment_Summary_Temp> Payments { get; set; }
        [DataMember()]
        public List<Accounting_WithholdingTax_Summary_Temp> WithholdingTaxs { get; set; }

        #endregion 
    }
}
