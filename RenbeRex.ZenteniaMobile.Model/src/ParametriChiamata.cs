/*
 * Holds call-handling settings as a plain class with auto-properties and no serialization
 * attributes or logic. Nothing validates the values. Each property keeps the default of its type
 * until it is set: false, 0, null for strings and null for the two nullable dates.
 */
using System;

namespace RenbeRex.ZenteniaMobile.Model
{
    public class ParametriChiamata
    {
        /// <summary>
        /// The Byte properties accept only 0 to 255, so a source value outside that range must be
        /// cast or checked before it is assigned.
        /// </summary>
        public Byte PcK { get; set; }
        public Boolean PcStampaRapporto { get; set; }
        public Boolean PcPropChiamatista { get; set; }
        public Boolean PcPropScaricoArticoli { get; set; }
        public Byte PcCodMagScarico { get; set; }
        public Byte PcCausMagScarico { get; set; }
        public Boolean PcPropDettIntervInFatt { get; set; }
        public Boolean PcContrChRipetute { get; set; }
        public Int32 PcGgContrChRipetute { get; set; }
        public Byte PcAzDIntPredef { get; set; }
        public Boolean PcCodChiusChiamObbl { get; set; }
        public Int32 PcGgVisualizzazioneChRipetute { get; set; }
        public Boolean PcAperturaAutomaticaRicercaImpianti { get; set; }
        public Byte PcConsChDaFatt { get; set; }
        public Boolean PcProponiSegnEMail { get; set; }
        public Boolean PcPropAutDataOraApertura { get; set; }
        public Boolean PcVisDataProssVisGiroDin { get; set; }
        public Int32 PcGgSegnalaProssVisGirDin { get; set; }
        public Boolean PcNonComunMobileStoLav { get; set; }
        public String PcTestoComunicazioneLavoro { get; set; }
        public Boolean PcNonComunMobileDatiTecPrinc { get; set; }
        public String PcTestoComunicazioneDatiTecPrinc { get; set; }
        /// <summary>
        /// Int16 limits run from -32768 to 32767. The Mesi and Num limit pairs for the mobile and
        /// e-mail channels are independent values.
        /// </summary>
        public Int16 PcMesiLimStoLavMobile { get; set; }
        public String PcTestoComunicazioneLavoroEMail { get; set; }
        public Int16 PcMesiLimStoLavEMail { get; set; }
        public String PcSchemaCostruzioneNBollaLavServ { get; set; }
        public Byte PcInserimentoNumeroBollaCarico { get; set; }
        public String PcCodChiusuraChiamDaMobile_Key { get; set; }
        public Boolean PcPropAutBloccato { get; set; }
        public Int16 PcNumLimStoLavMobile { get; set; }
        public Int16 PcNumLimStoLavEMail { get; set; }
        public Boolean PcVoceAperturaChiamObbl { get; set; }
        public Boolean PcSegnPresOrariAZero { get; set; }
        /// <summary>
        /// The start and end of the lunch pause are two separate Int16 values, and nothing here
        /// checks that the start is before the end.
        /// </summary>
        public Int16 PcOraInizioPausaPranzo { get; set; }
        public Int16 PcOraFinePausaPranzo { get; set; }
        public Boolean PcNonVisSegnSolvib { get; set; }
        public Boolean PcNonVisValoriSolvib { get; set; }
        /// <summary>
        /// The Minimo/Massimo day and amount pairs are not cross-checked. A minimum of 30 with a
        /// maximum of 10 is stored exactly as given.
        /// </summary>
        public Int16 PcMinimoGiorniScadutoPerGiallo { get; set; }
        public Int16 PcMassimoGiorniScadutoPerGiallo { get; set; }
        public Double PcImportoMinimoScadutoPerGiallo { get; set; }
        public Double PcImportoMassimoScadutoPerGiallo { get; set; }
        /// <summary>
        /// The audit fields come in two kinds. CreatedBy and ModifiedBy are strings, while
        /// DateCreated and DateModified are nullable, so unset means null rather than
        /// DateTime.MinValue.
        /// </summary>
        public String CreatedBy { get; set; }
        public DateTime? DateCreated { get; set; }
        public String ModifiedBy { get; set; }
        public DateTime? DateModified { get; set; }
        public Boolean PcProponiAllegaAFattura { get; set; }
        public Boolean PcNonSelAutInvioAdGaltaZa { get; set; }
        public Int32 PcLimiteCaratteriStoricoLavori { get; set; }
        public Byte PcStatoFatturazionePredefinito { get; set; }
        public Byte PcForzaStatoAssegnazioneChiamata { get; set; }
        public Boolean PcDataOraAccettazioneChiamataDaDataOraApertura { get; set; }
        public String PrcCreated { get; set; }
        public String PrcModified { get; set; }
        public Boolean PcIsZonaReperibilitaObbligatoria { get; set; }  
        public Boolean PcContrChMultiple { get; set; }            
        /// <summary>
        /// The count and the day window for the multiple-call check are both Int16 and independent
        /// of the PcContrChMultiple flag, which nothing here consults.
        /// </summary>
        public Int16 PcNumContrChMultiple { get; set; }
        public Int16 PcGGContrChMultiple { get; set; }
    }    
}
