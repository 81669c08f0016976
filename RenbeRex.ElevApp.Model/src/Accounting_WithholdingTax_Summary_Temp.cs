/*
 * One withholding-tax row of a payment summary: calculated, residual, deleted and forced amounts
 * as decimals, with an id and a type label.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;
    using RenbeRex.Global.Model;

    [Serializable]
    [DataContract()]
    public class Accounting_WithholdingTax_Summary_Temp
    {
        #region PROPERTIES

        [DataMember()]
        public int Id { get; set; }

        /// <summary>
        /// String counterparts kept as separate members, not computed from the decimals below, so
        /// each pair must be set together.
        /// </summary>
        [DataMember()]
        public string Amount_Calculated { get; set; }
        [DataMember()]
        public string Amount_Residual { get; set; }
        [DataMember()]
        public string Amount_Deleted { get; set; }
        [DataMember()]
        public string Amount_Forced { get; set; }

        [DataMember()]
        public decimal Calculated { get; set; }
        [DataMember()]
        public decimal Residual { get; set; }
        [DataMember()]
        public decimal Deleted { get; set; }
        [DataMember()]
        public decimal Forced { get; set; }

        [DataMember()]
        public string Type { get; set; }

        #endregion
    }
}
