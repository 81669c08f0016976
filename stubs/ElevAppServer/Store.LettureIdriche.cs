// The water-meter readings' rows (J30): the reading zones, their buildings, the meters with their
// readings by period, and the company's calculation parameters. Zones, buildings and parameters are
// the wire models themselves; a meter keeps its readings, from which List_Contatori gives the
// previous and the current one of the period the device reads, and SalvaLetture adds to them.
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class Store
    {
        public List<LettureIdriche_Zona> WaterZones { get; set; } = new List<LettureIdriche_Zona>();
        public List<LettureIdriche_Condominio> WaterBuildings { get; set; } = new List<LettureIdriche_Condominio>();
        public List<WaterMeter> WaterMeters { get; set; } = new List<WaterMeter>();
        public LettureIdriche_ParametriCalcolo WaterCalculation { get; set; }
        /// <summary>The periods each device last downloaded (deviceId → periods), to place the readings it sends.</summary>
        public Dictionary<string, List<LettureIdriche_PeriodoElaborazione>> WaterPeriods { get; set; } = new Dictionary<string, List<LettureIdriche_PeriodoElaborazione>>();

        /// <summary>The period of this cadence among those given, or null when the device does not read it.</summary>
        public static LettureIdriche_PeriodoElaborazione PeriodOf(WaterMeter m, List<LettureIdriche_PeriodoElaborazione> periods) =>
            periods?.FirstOrDefault(p => p.TipoElaborazione == m.TipoElaborazione);
    }

    public class WaterMeter
    {
        public string Codice { get; set; }
        public int CodiceCondominio { get; set; }
        /// <summary>The tenant whose meter it is.</summary>
        public string RagioneSociale { get; set; }
        public string Indirizzo { get; set; }
        public LettureIdriche_EnTipoContatore TipoContatore { get; set; }
        public LettureIdriche_EnTipoElaborazione TipoElaborazione { get; set; }
        public short CodeInquilino { get; set; }
        public short CodeGruppo { get; set; }
        public DateTime DataLastUpdate { get; set; }
        public List<WaterReading> Readings { get; set; } = new List<WaterReading>();

        public WaterReading ReadingOf(int anno, int periodo) => Readings.FirstOrDefault(r => r.Anno == anno && r.Periodo == periodo);

        /// <summary>The last reading with a value before that period.</summary>
        public WaterReading ReadingBefore(int anno, int periodo) =>
            Readings.Where(r => r.Lettura != null && (r.Anno < anno || r.Anno == anno && r.Periodo < periodo)).OrderBy(r => r.Anno).ThenBy(r => r.Periodo).LastOrDefault();
    }

    /// <summary>One reading of a meter in a period (Anno, Periodo of its cadence); a reading not taken has a CausaleNonLettura.</summary>
    public class WaterReading
    {
        public int Anno { get; set; }
        public int Periodo { get; set; }
        public int? Lettura { get; set; }
        public int? Consumo { get; set; }
        public DateTime? Data { get; set; }
        public string CausaleNonLettura { get; set; }
        /// <summary>The user code of who sent it (empty for the seed's history).</summary>
        public string User { get; set; }
    }
}
