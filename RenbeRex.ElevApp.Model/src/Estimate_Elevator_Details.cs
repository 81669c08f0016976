/*
 * Per-elevator view holding the elevator, its estimates and orders as two lists of
 * Estimate_Details, and an amount total for each with a display string.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    [Serializable]
    [DataContract()]
    public class Estimate_Elevator_Details
    {
        #region PROPERTIES

        [DataMember()]
        public List<Estimate_Details> Estimates { get; set; }
        [DataMember()]
        public List<Estimate_Details> Orders { get; set; }
        [DataMember()]
        public Elevator_Details Elevator { get; set; }
        [DataMember()]
        public string OrdersAmountToString { get; set; }
        [DataMember()]
        public string EstimatesAmountToString { get; set; }
        /// <summary>
        /// Totals are stored values, not summed here from the Amount of each list item.
        /// </summary>
        [DataMember()]
        public double OrdersAmount { get; set; }
        [DataMember()]
        public double EstimatesAmount { get; set; }

        #endregion
    }
}
