/*
 * Holds one instalment of an accounting entry as a data contract: its description, index, amount
 * and due date, with separate string forms for the amount and the date that nothing here keeps in
 * step.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;
    using RenbeRex.Global.Model;

    [Serializable]
    [DataContract()]
    public class Accounting_AccountingEntryExpiration
    {
        #region PROPERTIES

        [DataMember()]
        public string instalment_description { get; set; }

        [DataMember()]
        public int instalment_index { get; set; }

        [DataMember()]
        public double installment_amount { get; set; }

        [DataMember()]
        public string installment_amount_Tostring { get; set; }

        [DataMember()]
        public string expiration_date_Tostring { get; set; }

        /// <summary>
        /// Nullable, so an instalment may carry no due date while its string form still holds a
        /// value.
        /// </summary>
        [DataMember()]
        public Nullable<DateTime> expiration_date { get; set; }

        #endregion
    }
}
