/*
 * Carries the figures for a temporary accounting entry across a data contract: taxable and actual
 * amounts, expected gross and net amounts, the customer id and two integer reference fields.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;
    using RenbeRex.Global.Model;

    [Serializable]
    [DataContract()]
    public class Accounting_AccountingEntry_Temp
    {
        #region PROPERTIES

        [DataMember()]
        public double Assessable { get; set; }
        
        [DataMember()]
        public double Amount { get; set; }
        
        [DataMember()]
        public double AmountGross_expected { get; set; }

        [DataMember()]
        public double AmountNet_expected { get; set; }

        [DataMember()]
        public int CustomerId { get; set; }

        [DataMember()]
        public int DateRif { get; set; }

        [DataMember()]
        public int NRif { get; set; }
        
        /// <summary>
        /// Nullable flags, so each payment type can be left unset as well as true or false.
        /// </summary>
        [DataMember()]
        public bool? Pay_Type_Net { get; set; }

        [DataMember()]
        public bool? Pay_Type_Down { get; set; }

        #endregion
    }
}
