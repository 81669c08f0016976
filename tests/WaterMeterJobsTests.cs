/*
 * These tests drive the handset through the water-meter readings: choosing zones and a quarter to
 * download, moving from zone to building to meter, saving readings or reasons for not reading, and
 * sending them. Downloaded and QuarterRows bring a phone to a zone list holding first-quarter
 * data, Saved and Causale act on the meter page, and SentReadingsOf501 backs out, sends and reads
 * building 501's readings from the store under its lock. Besides the screens, tests check the
 * device-side tables in App.BL.DataContext and the readings the server stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElevAppServer;
using GaltaZa.Device;
using RenbeRex.GaltaZa.MasterDetail;
using Xunit;

namespace GaltaZa.Tests
{
    /// <summary>The water-meter readings (J30): zones, buildings, meters, the reading pages and the send.</summary>
    public class WaterMeterJobsTests : JobTests
    {
        // From the tile: the zone list, with every zone selected and the first quarter of this year chosen.
        Handset Downloaded()
        {
            var phone = LoggedIn("tecnico", "tec123");
            phone.Tap("Letture Idriche");
            Assert.True(phone.WaitFor("row: Zona Nord", Long), phone.Screen());
            // Downloading needs zones and a period chosen in this order, and the period list opens
            // only after the download is asked for.
            QuarterRows(phone);
            phone.Tap("Gen-Feb-Mar");
            phone.Tap("OK");
            // Waiting for the zone list again confirms the download finished and the dialog
            // closed.
            Assert.True(phone.WaitFor("row: Zona Nord", Long), phone.Screen());
            return phone;
        }

        // From the zone list: every zone selected, the download's period page, and the quarters to choose from.
        static void QuarterRows(Handset phone)
        {
            // Selecting zones first is required, since a download with none selected is refused.
            phone.Tap("Seleziona Tutti");
            phone.Tap("Scarica Dati");
            Assert.True(phone.WaitFor("Periodo da rilevare", Long), phone.Screen());
            phone.Tap("image ico_search.png");
            Assert.True(phone.WaitFor("row: Gen-Feb-Mar", Long), phone.Screen());
        }

        static void Saved(Handset phone, string button, string expected)
        {
            // Every successful save shows the same confirmation, which must be dismissed before
            // the next page appears.
            phone.Tap(button);
            Assert.True(phone.WaitFor("Salvataggio della lettura avvenuto con successo", Long), phone.Screen());
            phone.Answer("OK");
            Assert.True(phone.WaitFor(expected, Long), phone.Screen());
        }

        // Picks a reason for not reading from the meter page's list.
        static void Causale(Handset phone, string causale)
        {
            // Reasons are chosen from a list the search icon opens, and the test waits for the
            // wanted row before tapping it.
            phone.Tap("image ico_search.png");
            Assert.True(phone.WaitFor("row: " + causale, Long), phone.Screen());
            phone.Tap(causale);
        }

        // Closes building 501 and its zone, sends the readings, and gives 501's readings of this year's first period as the server keeps them.
        List<WaterReading> SentReadingsOf501(Handset phone)
        {
            // The first close returns to the zone page, which must report all three meters read,
            // and the second returns to the zone list with the send button.
            phone.Tap("image ico_chiudi.png");
            Assert.True(phone.WaitFor("Contatori totali (letti): 3 (3)", Long), phone.Screen());
            phone.Tap("image ico_chiudi.png");
            Assert.True(phone.WaitFor("[Invia Dati]", Long), phone.Screen());
            phone.Tap("Invia Dati");
            Assert.True(phone.WaitFor("Invio dei dati ad QuaneLix avvenuto con successo", Long), phone.Screen());
            // ReadingOf gives each meter's reading for period 1 of this year, which stays null for
            // a meter the send did not reach.
            lock (store) return store.WaterMeters.Where(m => m.CodiceCondominio == 501).Select(m => m.ReadingOf(DateTime.Now.Year, 1)).ToList();
        }

        [Fact]
        public void J30_WaterMeters_DownloadedForAPeriod_ReadOneAfterTheOther_AndSent()
        {
            var phone = Downloaded();
            // Sending before any reading is refused, yet the download already put five meters and
            // the calculation parameters on the device.
            phone.Tap("Invia Dati");
            Assert.True(phone.WaitFor("Non è stata trovata nessuna zona con dati da inviare", Long), phone.Screen());
            phone.Answer("OK");
            Assert.Equal(5, App.BL.DataContext.LettureIdriche_Contatori.Count());
            Assert.NotNull(App.BL.DataContext.LettureIdriche_ParametriCalcolo.GetParametri());

            Open(phone, "Zona Nord", "Contatori totali (letti): 3 (0)");
            Open(phone, "Condominio Aurora", "row: 103 - Ferrari Giulia | NON LETTO");
            Open(phone, "Bianchi Anna", "Dettaglio del contatore del condomino Bianchi Anna (101)");
            // A reading below the previous one is refused, so 1250 is typed next.
            phone.Type("Lettura", "1100");
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("Impossibile salvare una lettura minore della lettura precedente", Long), phone.Screen());
            phone.Answer("Chiudi");
            phone.Type("Lettura", "1250");
            Saved(phone, "Salva", "[Calcolo]");
            Open(phone, "Calcolo", "Importo consumo");
            // After saving, Calcolo shows the consumption amount, and the store later keeps a
            // consumption of 50 for this meter.
            Assert.Contains("50,00", phone.Screen());
            phone.Back();
            // Each save-and-next moves to the following tenant, and after the last meter the
            // building list shows every tenant as read.
            Saved(phone, "Salva e vai al contatore successivo", "Colombo Luca (102)");
            phone.Type("Lettura", "870");
            Saved(phone, "Salva e vai al contatore successivo", "Ferrari Giulia (103)");
            phone.Type("Lettura", "4980");
            Saved(phone, "Salva e vai al contatore successivo", "row: 103 - Ferrari Giulia | LETTO");

            var readings = SentReadingsOf501(phone);
            // The null-conditional keeps a missing reading as null in the compared sequence
            // instead of throwing.
            Assert.Equal(new int?[] { 1250, 870, 4980 }, readings.Select(r => r?.Lettura));
            Assert.Equal(50, readings[0].Consumo);
            Assert.All(readings, r => Assert.Equal("T01", r.User));
            // Meter 202 was not read, so no reading for this period reaches the store.
            lock (store) Assert.Null(store.WaterMeters.Single(m => m.Codice == "202").ReadingOf(DateTime.Now.Year, 1));
        }

        [Fact]
        public void BuildingList_WithCompletedBuildingsExcluded_ShowsOnlyThoseTheSearchFinds()
        {
            var phone = Downloaded();
            Open(phone, "Zona Nord", "row: 502 - Condominio Belvedere");
            // The filter page shows the exclusion switch off at first.
            Open(phone, "image ico_filter.png", "Escludi condomini completati <off>");
            phone.Tap("Escludi condomini completati");
            Open(phone, "Ricerca", "row: 502 - Condominio Belvedere");
            phone.Type("Selezionare il condominio", "Belvedere");
            // Typing in the search field hides buildings that do not match, and a new search keeps
            // Aurora out.
            Assert.True(Gone(phone, "Condominio Aurora"), phone.Screen());
            Open(phone, "image ico_search.png", "row: 502 - Condominio Belvedere");
            Assert.DoesNotContain("Condominio Aurora", phone.Screen());
        }

        [Fact]
        public void ZonePage_DownloadsOnlyWithAZoneAndAPeriod_AndOpensOnlyDownloadedZones()
        {
            var phone = LoggedIn("tecnico", "tec123");
            phone.Menu();
            // The side menu's row, not the home tile of the same name.
            var row = phone.Screen().Split('\n').Single(l => l.Contains("row: Letture idriche")).Trim();
            phone.Tap(row.Substring(1, row.IndexOf(']') - 1));
            Assert.True(phone.WaitFor("row: Zona Sud", Long), phone.Screen());
            phone.Tap("Scarica Dati");
            Assert.True(phone.WaitFor("Selezionare almeno una zona da scaricare", Long), phone.Screen());
            phone.Answer("OK");
            // Opening a zone whose data was never downloaded is refused.
            phone.Tap("Zona Nord");
            Assert.True(phone.WaitFor("è necessario scaricare i dati dalla zona", Long), phone.Screen());
            phone.Answer("OK");

            phone.Tap("Seleziona Tutti");
            phone.Tap("Scarica Dati");
            Assert.True(phone.WaitFor("Periodo da rilevare", Long), phone.Screen());
            // Confirming without a period is refused, and cancelling leaves no meters on the
            // device.
            phone.Tap("OK");
            Assert.True(phone.WaitFor("Selezionare almeno un periodo", Long), phone.Screen());
            phone.Answer("OK");
            phone.Tap("Annulla");
            Assert.True(phone.WaitFor("row: Zona Nord", Long), phone.Screen());
            Assert.Equal(0, App.BL.DataContext.LettureIdriche_Contatori.Count());
        }

        [Fact]
        public void MeterPage_RefusesCalculationBeforeSaving_AnEmptyReading_AndARisingReverseMeter_AndAFailedSendSaysSo()
        {
            var phone = Downloaded();
            Open(phone, "Zona Nord", "Condominio Aurora");
            Open(phone, "Condominio Aurora", "Ferrari Giulia");
            Open(phone, "Ferrari Giulia", "Dettaglio del contatore del condomino Ferrari Giulia (103)");
            // Calcolo needs a saved reading, and an empty reading cannot be saved.
            phone.Tap("Calcolo");
            Assert.True(phone.WaitFor("Non è possibile effettuare il calcolo se non si è ancora salvata la lettura", Long), phone.Screen());
            phone.Answer("OK");
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("Impossibile salvare una lettura vuota", Long), phone.Screen());
            phone.Answer("Chiudi");
            // On this 'Rovescio' meter a value above the previous one is refused, so the lower
            // 4980 is accepted.
            phone.Type("Lettura", "5010");
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("maggiore della lettura precedente se il tipo di contatore è 'Rovescio'", Long), phone.Screen());
            phone.Answer("Chiudi");
            phone.Type("Lettura", "4980");
            Saved(phone, "Salva", "[Calcolo]");
            // Each close climbs one level, from meter to building list to zone page to zone list,
            // where one of three meters now counts as read.
            phone.Tap("image ico_chiudi.png");
            Assert.True(phone.WaitFor("row: 103 - Ferrari Giulia | LETTO", Long), phone.Screen());
            phone.Tap("image ico_chiudi.png");
            Assert.True(phone.WaitFor("Contatori totali (letti): 3 (1)", Long), phone.Screen());
            phone.Tap("image ico_chiudi.png");
            Assert.True(phone.WaitFor("[Invia Dati]", Long), phone.Screen());

            // The server no longer knows the period the device downloaded, so it refuses the reading.
            lock (store) store.WaterPeriods.Clear();
            phone.Tap("Invia Dati");
            Assert.True(phone.WaitFor("Invio dei dati ad QuaneLix fallito", Long), phone.Screen());
            // The failed send leaves meter 103 without a stored reading.
            lock (store) Assert.Null(store.WaterMeters.Single(m => m.Codice == "103").ReadingOf(DateTime.Now.Year, 1));

            // Pulisci Dati empties the chosen periods, so the quarter can be chosen again.
            phone.Answer("OK");
            phone.Tap("Pulisci Dati");
            Assert.True(phone.WaitFor("Sei sicuro di voler eliminare i dati?", Long), phone.Screen());
            phone.Answer("SI");
            Assert.True(phone.WaitFor("Dati eliminati con successo", Long), phone.Screen());
            phone.Answer("Cancel");
            QuarterRows(phone);
        }

        [Fact]
        public void MeterPage_SavesAReadingWithoutAPreviousOne_AndACausaleWithoutAReading()
        {
            // With no previous reading on meter 101, the save must succeed without one to compare
            // against.
            lock (store) store.WaterMeters.Single(m => m.Codice == "101").Readings.Clear();
            var phone = Downloaded();
            Open(phone, "Zona Nord", "Condominio Aurora");
            Open(phone, "Condominio Aurora", "Bianchi Anna");
            Open(phone, "Bianchi Anna", "Dettaglio del contatore del condomino Bianchi Anna (101)");
            phone.Type("Lettura", "1250");
            // The page works the consumption out again every 5 seconds.
            phone.Wait(TimeSpan.FromSeconds(6));
            Saved(phone, "Salva e vai al contatore successivo", "Colombo Luca (102)");
            // Meters 102 and 103 are saved with a reason and no reading.
            Causale(phone, "Fermo");
            Saved(phone, "Salva e vai al contatore successivo", "Ferrari Giulia (103)");
            Causale(phone, "Chiuso");
            Saved(phone, "Salva e vai al contatore successivo", "row: 103 - Ferrari Giulia | LETTO");
            var readings = SentReadingsOf501(phone);
            // The phone must have logged no errors through the whole flow.
            Assert.Empty(phone.Errors);
            // Reason-only meters store neither reading nor consumption, and their reasons are kept
            // as the codes "F" and "C".
            Assert.Equal(new int?[] { 1250, null, null }, readings.Select(r => r.Lettura));
            Assert.All(readings, r => Assert.Null(r.Consumo));
            Assert.Equal(new[] { "F", "C" }, readings.Skip(1).Select(r => r.CausaleNonLettura));
        }
    }
}
