/*
 * Groups estimates by administrator: the administrator, its customers with their estimate details,
 * and counts of estimates and orders.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    [Serializable]
    [DataContract()]
    public class Estimate_Administrator_Details
    {
        #region PROPERTIES

        [DataMember()]
        public Amministrator_Details Administrator { get; set; }
        [DataMember()]
        public List<Estimate_Customers_Details> Customers { get; set; }
        /// <summary>
        /// These counts are doubles here, while Estimate_Customers_Details uses ints for the same
        /// names.
        /// </summary>
        [DataMember()]
        public double EstimateNumber { get; set; }
        [DataMember()]
        public double OrdersNumber { get; set; }

        #endregion
    }
}
