using System;

namespace RenbeRex.GaltaZa.BL.DataModel
{
    /// <summary>
    /// Tariff parameters: five consumption bands, each with a cubic-metre limit and a cost, plus
    /// the Merli rates and fixed water and sewer charges.
    /// </summary>
    public class LettureIdriche_ParametriCalcolo : DataEntityBase
    {
        /// <summary>
        /// Band limits pair with the Costo fields by number. Their order and use are set by the
        /// calling code.
        /// </summary>
        public double FinoAMetriCubiFascia1 { get; set; }
        public double FinoAMetriCubiFascia2 { get; set; }
        public double FinoAMetriCubiFascia3 { get; set; }
        public double FinoAMetriCubiFascia4 { get; set; }
        public double FinoAMetriCubiFascia5 { get; set; }
        public double CostoMetriCubiFascia1 { get; set; }
        public double CostoMetriCubiFascia2 { get; set; }
        public double CostoMetriCubiFascia3 { get; set; }
        public double CostoMetriCubiFascia4 { get; set; }
        public double CostoMetriCubiFascia5 { get; set; }
        /// <summary>
        /// Percentage and rate applied where a condominium has Merli set.
        /// </summary>
        public double PercentualeMerli { get; set; }
        public double CostoMetroCuboMerli { get; set; }
        public double QuotaFissaAcqua { get; set; }
        public double QuotaFissaFogna { get; set; }

        public DateTime? DateModified { get; set; }
        public DateTime? DateCreated { get; set; }

        public bool IsLocal { get; set; } //serve per capire se è stato popolato da sql (quindi no da azienda web semplificato) o è stato creato localmnete mediante inserimento
    }
}
