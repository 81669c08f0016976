/*
 * Groups one customer's encashment data for transfer: the customer, lists of statement details and
 * summaries, two totals with their display strings, and a collapsed flag; it derives from
 * ModelBase.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using RenbeRex.Global.Model;

    [Serializable]
    [DataContract()]
    public class Accounting_Encashment_Customer : ModelBase
    {
        /// <summary>
        /// A new instance reports Collapsed as true, but DataContractSerializer skips constructors
        /// and field initialisers, so a payload without Collapsed yields false.
        /// </summary>
        private bool _collapsed = true;

        #region PROPERTIES

        [DataMember()]
        public Customer_Details Customer { get; set; }
        [DataMember()]
        public List<Accounting_Encashment_Customer_Statement_Details> StatementList { get; set; }
        [DataMember()]
        public List<Accounting_Encashment_Customer_Summary> SummaryList { get; set; }
        [DataMember()]
        public bool Collapsed
        {
            get { return _collapsed; }
            set { _collapsed = value; }
        }
        /// <summary>
        /// The totals and their _toString companions are assigned separately; nothing here computes
        /// one from the other or from the lists.
        /// </summary>
        [DataMember()]
        public double Total_Amount { get; set; }
        [DataMember()]
        public string Total_Amount_toString { get; set; }
        [DataMember()]
        public double Total_Pay { get; set; }
        [DataMember()]
        public string Total_Pay_toString { get; set; }

        #endregion
    }
}
