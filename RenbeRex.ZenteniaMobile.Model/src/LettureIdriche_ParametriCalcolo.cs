/*
 * Groups the inputs for a water charge calculation: five numbered pairs of FinoAMetriCubi and
 * CostoMetriCubi values, the Merli settings and two fixed quotas. The class stores the values and
 * does no calculation itself.
 */
using RenbeRex.Global.Model;
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class LettureIdriche_ParametriCalcolo : ModelBase
    {
        /// <summary>
        /// Each FinoAMetriCubiFascia pairs with the CostoMetriCubiFascia of the same number, 1 to
        /// 5; no setter checks that the limits rise from 1 to 5 or that any value is non-negative.
        /// </summary>
        [DataMember]
        public double FinoAMetriCubiFascia1 { get; set; }
        [DataMember]
        public double FinoAMetriCubiFascia2 { get; set; }
        [DataMember]
        public double FinoAMetriCubiFascia3 { get; set; }
        [DataMember]
        public double FinoAMetriCubiFascia4 { get; set; }
        [DataMember]
        public double FinoAMetriCubiFascia5 { get; set; }
        [DataMember]
        public double CostoMetriCubiFascia1 { get; set; }
        [DataMember]
        public double CostoMetriCubiFascia2 { get; set; }
        [DataMember]
        public double CostoMetriCubiFascia3 { get; set; }
        [DataMember]
        public double CostoMetriCubiFascia4 { get; set; }
        [DataMember]
        public double CostoMetriCubiFascia5 { get; set; }
        [DataMember]
        public double PercentualeMerli { get; set; }
        [DataMember]
        public double CostoMetroCuboMerli { get; set; }
        [DataMember]
        public double QuotaFissaAcqua { get; set; }
        [DataMember]
        public double QuotaFissaFogna { get; set; }
        /// <summary>
        /// These two dates lack [DataMember] and stay out of the data contract.
        /// </summary>
        public DateTime? DateModified { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
