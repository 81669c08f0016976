/*
 * Summarises one document in a customer's encashment: its date and number as strings, payment,
 * total and down-payment amounts, a document count, and preformatted strings for three of the
 * amounts.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract()]
    public class Accounting_Encashment_Customer_Summary
    {
        #region PROPERTIES

        [DataMember()]
        public string DateDoc { get; set; }
        [DataMember()]
        public string NumDoc { get; set; }
        [DataMember()]
        public double AmountPayment { get; set; }
        [DataMember()]
        public double TotalAmount { get; set; }
        [DataMember()]
        public double DownPayment { get; set; }
        /// <summary>
        /// DownBalance has no string companion, unlike the other amounts here.
        /// </summary>
        [DataMember()]
        public double DownBalance { get; set; }

        [DataMember()]
        public string AmountPayment_string { get; set; }
        [DataMember()]
        public string TotalAmount_string { get; set; }
        [DataMember()]
        public string DownPayment_string { get; set; }
        [DataMember()]
        public int DocCount { get; set; }

        #endregion
    }
}
