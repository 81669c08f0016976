// The water-meter readings (J30): the zones, buildings and meters the app downloads for the periods
// the device reads, the calculation parameters, and the readings it sends back (SalvaLetture). All
// answer OK, which Client_LettureIdriche checks; SalvaLetture's DataResult lists the readings it
// refused (the app counts an empty list as delivered).
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class LettureIdricheService
    {
        static IEnumerable<T> Page<T>(IEnumerable<T> rows, int index, int top)
        {
            rows = rows.Skip(Math.Max(index, 0));
            return top > 0 ? rows.Take(top) : rows;
        }

        /// <summary>The company's zones whose code or description holds the search text, changed after lastDate.</summary>
        public Results List_Zone(string deviceId, string typeSearch, string search, int index, int top, DateTime? lastDate)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var rows = S.WaterZones.Where(z => Store.Same(z.CompanyCode, S.Company.Codice) && (lastDate == null || z.DataLastUpdate > lastDate)
                    && Store.Matches(search, z.Codice, z.Descrizione)).OrderBy(z => z.Codice);
                return R(EnResultsType.OK, Page(rows, index, top).ToList());
            }
        }

        /// <summary>The zone's buildings that hold a meter of a cadence the device reads in periodiElaborazione, changed after lastDate.</summary>
        public Results List_Condomini(string deviceId, string typeSearch, string codiceZona, List<LettureIdriche_PeriodoElaborazione> periodiElaborazione, string search, int index, int top, DateTime? lastDate)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                S.WaterPeriods[deviceId] = periodiElaborazione ?? new List<LettureIdriche_PeriodoElaborazione>();
                var rows = S.WaterBuildings.Where(b => Store.Same(b.CompanyCode, S.Company.Codice) && Store.Same(b.Zona, codiceZona)
                        && (lastDate == null || b.DataLastUpdate > lastDate) && Store.Matches(search, b.RagioneSociale, b.Indirizzo, b.Localita)
                        && S.WaterMeters.Any(m => m.CodiceCondominio == b.Codice && Store.PeriodOf(m, periodiElaborazione) != null))
                    .OrderBy(b => b.Codice);
                return R(EnResultsType.OK, Page(rows, index, top).ToList());
            }
        }

        /// <summary>
        /// The building's meters of a cadence the device reads, changed after lastDate, each with the reading
        /// of the period asked (current) and the last one before it (previous).
        /// </summary>
        public Results List_Contatori(string deviceId, string typeSearch, int codiceCondominio, List<LettureIdriche_PeriodoElaborazione> periodiElaborazione, string search, int index, int top, DateTime? lastDate)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                S.WaterPeriods[deviceId] = periodiElaborazione ?? new List<LettureIdriche_PeriodoElaborazione>();
                var rows = S.WaterMeters.Where(m => m.CodiceCondominio == codiceCondominio && Store.PeriodOf(m, periodiElaborazione) != null
                    && (lastDate == null || m.DataLastUpdate > lastDate) && Store.Matches(search, m.Codice, m.RagioneSociale)).OrderBy(m => m.Codice);
                return R(EnResultsType.OK, Page(rows, index, top).Select(m =>
                {
                    var p = Store.PeriodOf(m, periodiElaborazione);
                    var current = m.ReadingOf(p.Anno, p.Periodo);
                    var previous = m.ReadingBefore(p.Anno, p.Periodo);
                    return new LettureIdriche_Contatore
                    {
                        Codice = m.Codice, CodiceCondominio = m.CodiceCondominio, RagioneSociale = m.RagioneSociale, Indirizzo = m.Indirizzo,
                        TipoContatore = m.TipoContatore, TipoElaborazione = m.TipoElaborazione, CodeInquilino = m.CodeInquilino, CodeGruppo = m.CodeGruppo,
                        PeriodoRiferimento = p.Periodo, CompanyCode = S.Company.Codice, DataLastUpdate = m.DataLastUpdate,
                        LetturaAttuale = current?.Lettura, ConsumoAttuale = current?.Consumo, DataLetturaAttuale = current?.Data, CausaleNonLettura = current?.CausaleNonLettura,
                        LetturaPrecedente = previous?.Lettura, ConsumoPrecedente = previous?.Consumo, DataLetturaPrecedente = previous?.Data, NoteLetturaPrecedente = previous?.CausaleNonLettura
                    };
                }).ToList());
            }
        }

        /// <summary>
        /// Records each reading in the period the device downloaded for its meter (replacing one sent before);
        /// a reading of an unknown meter, or of a period the device did not download, is refused and listed.
        /// </summary>
        public Results SalvaLetture(string deviceId, List<LettureIdriche_Contatore> letture)
        {
            lock (S)
            {
                var u = S.UserOfDevice(deviceId);
                if (u == null) return NotLoggedIn();
                S.WaterPeriods.TryGetValue(deviceId, out var periods);
                var refused = new List<LettureIdriche_Contatore>();
                foreach (var l in letture ?? new List<LettureIdriche_Contatore>())
                {
                    var m = S.WaterMeters.FirstOrDefault(x => x.CodiceCondominio == l.CodiceCondominio && Store.Same(x.Codice, l.Codice));
                    var p = m == null ? null : Store.PeriodOf(m, periods);
                    if (p == null || p.Periodo != l.PeriodoRiferimento)
                    {
                        refused.Add(l);
                        continue;
                    }
                    m.Readings.Remove(m.ReadingOf(p.Anno, p.Periodo));
                    m.Readings.Add(new WaterReading
                    {
                        Anno = p.Anno, Periodo = p.Periodo, Lettura = l.LetturaAttuale, Consumo = l.ConsumoAttuale, Data = l.DataLetturaAttuale,
                        CausaleNonLettura = l.CausaleNonLettura, User = u.Code
                    });
                    m.DataLastUpdate = DateTime.Now;
                }
                return R(EnResultsType.OK, refused);
            }
        }

        /// <summary>The company's calculation parameters; NoData when they have not changed since dateLastUpdate.</summary>
        public Results Get_ParametriCalcolo(string deviceId, DateTime? dateLastUpdate)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                if (S.WaterCalculation == null || dateLastUpdate != null && !(S.WaterCalculation.DataLastUpdate > dateLastUpdate))
                    return R(EnResultsType.NoData, null, "Parametri di calcolo non modificati");
                return R(EnResultsType.OK, S.WaterCalculation);
            }
        }
    }
}
