/*
 * One row of a payment summary: an id, a type label, and total, balance, partial and document
 * amounts held as decimals, each mirrored by a preformatted string that is stored separately
 * rather than derived.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;
    using RenbeRex.Global.Model;

    [Serializable]
    [DataContract()]
    public class Accounting_Payment_Summary_Temp
    {
        #region PROPERTIES

        [DataMember()]
        public int Id { get; set; }

        [DataMember()]
        public decimal Amount_Total { get; set; }
        [DataMember()]
        public decimal Amount_Balance { get; set; }
        [DataMember()]
        public decimal Amount_Part { get; set; }
        /// <summary>
        /// NDocument is a decimal, not an integer, and has its own string form.
        /// </summary>
        [DataMember()]
        public decimal NDocument { get; set; }

        [DataMember()]
        public string Amount_Total_ToString { get; set; }
        [DataMember()]
        public string Amount_Balance_ToString { get; set; }
        [DataMember()]
        public string Amount_Part_ToString { get; set; }
        [DataMember()]
        public string NDocument_ToString { get; set; }

        [DataMember()]
        public string Type { get; set; }       

        #endregion
    }
}
