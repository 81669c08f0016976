/*
 * Flat list row for a mounting order: order and elevator codes, the site address, and
 * administrator and customer data held in amm_ and cust_ prefixed strings instead of nested
 * objects. It also carries an Open value as a string and a start date with its display string.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract()]
    public class MountingOrder_ListItem
    {
        #region PROPERTIES

        [DataMember()]
        public string Code { get; set; }
        [DataMember()]
        public string Description { get; set; }
        [DataMember()]
        public string Address { get; set; }
        [DataMember()]
        public string Cap { get; set; }
        [DataMember()]
        public string Locality { get; set; }
        [DataMember()]
        public string Prov { get; set; }
        [DataMember()]
        public string Matr { get; set; }
        [DataMember()]
        public string OrderCode { get; set; }

        /// <summary>
        /// Administrator data as plain strings, where MountingOrder_Details nests an
        /// Amministrator_Details object instead.
        /// </summary>
        [DataMember()]
        public string amm_Address { get; set; }
        [DataMember()]
        public string amm_Cap { get; set; }
        [DataMember()]
        public string amm_Description { get; set; }
        [DataMember()]
        public string amm_Prov { get; set; }
        [DataMember()]
        public string amm_Code { get; set; }
        [DataMember()]
        public string amm_Locality { get; set; }

        /// <summary>
        /// Customer data flattened the same way, in place of a nested Customer_Details.
        /// </summary>
        [DataMember()]
        public string cust_Address { get; set; }
        [DataMember()]
        public string cust_Cap { get; set; }
        [DataMember()]
        public string cust_Description { get; set; }
        [DataMember()]
        public string cust_Prov { get; set; }
        [DataMember()]
        public string cust_Code { get; set; }
        [DataMember()]
        public string cust_Locality { get; set; }

        [DataMember()]
        public string ElevatorCode { get; set; }
        /// <summary>
        /// A string rather than a bool; its values are not constrained here.
        /// </summary>
        [DataMember()]
        public string Open { get; set; }

        [DataMember()]
        public string DateStart_ToString { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        [DataMember()]
        public DateTime DateStart { get; set; }

        #endregion
    }
}
