/*
 * One customer within an administrator's estimate view: the customer, its elevators with their
 * estimates and orders, and integer counts of estimates and orders assigned independently of the
 * lists.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    [Serializable]
    [DataContract()]
    public class Estimate_Customers_Details
    {
        #region PROPERTIES

        [DataMember()]
        public int EstimateNumber { get; set; }
        [DataMember()]
        public int OrdersNumber { get; set; }
        [DataMember()]
        public Customer_Details Customer { get; set; }
        [DataMember()]
        public List<Estimate_Elevator_Details> Elevators { get; set; }

        #endregion
    }
}
