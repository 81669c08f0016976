using System;
using System.Linq;
using System.Text.RegularExpressions;
using GaltaZa.Device;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace GaltaZa.Tests
{
    /// <summary>Installation orders, the weekly time sheet, clocking in and out, supervising a technician (J27, J31-J33).</summary>
    public class TimesJobsTests : JobTests
    {
        [Fact]
        public void J27_InstallationOrder_WorkStartsAndEndsOnAnActivity_PlusOpensCallCreation()
        {
            // Installation orders open straight from the home page's Montaggi item.
            var phone = LoggedIn("tecnico", "tec123");
            phone.Tap("Montaggi");
            Assert.True(phone.WaitFor("row: Commessa: COM-2024-044", Long), phone.Screen());
            phone.Tap("COM-2024-044");
            Assert.True(phone.WaitFor("[Inizia]", Long), phone.Screen());
            Assert.Contains("Condominio Garibaldi", phone.Screen());

            // Starting with no activity chosen is refused with a prompt, and no work is recorded
            // for the order.
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("Selezionare l'attività su cui iniziare il lavoro", Long), phone.Screen());
            phone.Answer("Chiudi");
            ElevAppServer.MountingOrder order;
            lock (store) Assert.Empty((order = store.MountingOrders.Single(m => m.Code == "M002")).Works);

            phone.Tap("image ico_search.png");
            Assert.True(phone.WaitFor("row: Smontaggio vecchio impianto", Long), phone.Screen());
            phone.Tap("Smontaggio vecchio impianto");
            // Starting opens a work for this technician on the chosen activity, with no end, and
            // the page then names the technician.
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("[Termina attività]", Long), phone.Screen());
            Assert.Contains("Mario Rossi", phone.Screen());
            lock (store) Assert.Equal("SMONT", order.Works.Single(w => w.End == null && w.User == "T01").Activity);

            // Ending the work closes that work but leaves its activity open.
            phone.Tap("Termina");
            Assert.True(phone.WaitFor("[Inizia]", Long), phone.Screen());
            lock (store) Assert.True(order.Works.Single().End != null && !order.ActivityOf("SMONT").End);

            // A second work is started, then the activity itself is ended after the SI
            // confirmation: both works then have an end, the second carries the end-activity mark,
            // and the activity is closed.
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("[Termina attività]", Long), phone.Screen());
            phone.Tap("Termina attività");
            phone.Answer("SI");
            Assert.True(phone.WaitFor("Attività chiusa con successo", Long), phone.Screen());
            phone.Answer("Chiudi");
            Assert.True(phone.WaitFor("[Inizia]", Long), phone.Screen());
            lock (store) Assert.True(order.Works.Count == 2 && order.Works.All(w => w.End != null) && order.Works[1].EndActivity && order.ActivityOf("SMONT").End);

            // The close icon goes back to the order list, whose "+" opens call creation.
            phone.Tap("image ico_chiudi.png");
            Assert.True(phone.WaitFor("(+)", Long), phone.Screen());
            phone.Tap("+");
            Assert.True(phone.WaitFor("Creazione chiamata", Long), phone.Screen());
        }

        [Fact]
        public void J31_TimeSheet_StartAndEndAnActivity_CalendarMonthsAndDays_EntryOpensForEditing()
        {
            var phone = LoggedIn("tecnico", "tec123");
            phone.Menu();
            phone.Tap("Tempi");
            // The time sheet opens on today's entries, which include the seeded Magazzino one.
            Assert.True(phone.WaitFor("[Calendario]", Long), phone.Screen());
            Assert.Contains("Magazzino", phone.Screen());

            // As with orders, starting needs an activity first.
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("Selezionare un'attività dall'elenco", Long), phone.Screen());
            phone.Answer("Chiudi");
            phone.Tap("image ico_search.png");
            Assert.True(phone.WaitFor("row: Formazione", Long), phone.Screen());
            phone.Tap("Formazione");
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("[Termina]", Long), phone.Screen());
            Assert.Contains("in corso", phone.Screen());
            // Exactly one open entry exists for the technician, on the chosen activity.
            lock (store) Assert.Equal("FORMA", store.TimeEntries.Single(t => t.User == "T01" && t.End == null).Activity);
            phone.Tap("Termina");
            Assert.True(phone.WaitFor("[Inizia]", Long), phone.Screen());
            // After ending, no open entry is left in the store.
            lock (store) Assert.DoesNotContain(store.TimeEntries, t => t.End == null);

            phone.Tap("Calendario");
            Assert.True(phone.WaitFor("(ico_calendar_Precedente.png)", Long), phone.Screen());
            var today = DateTime.Today;
            // Today's calendar cell still shows the 00:45 of the seeded entries; the entry just
            // started and ended adds nothing to that total.
            Assert.Contains($"[{today.Day} | 00:45]", phone.Screen());
            phone.Tap("ico_calendar_Precedente.png");
            // AddMonths(-1) steps back across a year end, so the header's year is read from the
            // earlier month and not from today.
            var before = today.AddMonths(-1);
            Assert.True(phone.WaitFor(before.Month + "\n \\ \n" + before.Year, Long), phone.Screen());
            // Every day of the earlier month with an entry for this technician must have its own
            // cell.
            lock (store)
                foreach (var day in store.TimeEntries.Where(t => t.User == "T01" && t.Start.Month == before.Month && t.Start.Year == before.Year).Select(t => t.Start.Day))
                    Assert.Contains($"[{day} | ", phone.Screen());
            phone.Tap("ico_calendar_succ.png");
            Assert.True(phone.WaitFor($"[{today.Day} | 00:45]", Long), phone.Screen());

            // Today's cell is tapped by its element number.
            phone.Tap(Number(phone, $"[{today.Day} | 00:45]"));
            Assert.True(phone.WaitFor("row: Magazzino", Long), phone.Screen());
            // The previous and next buttons move between the day's entries; opening one shows its
            // edit page with its note.
            phone.Tap("PRECEDENTE");
            Assert.True(phone.WaitFor("row: Lavori in sede", Long), phone.Screen());
            phone.Tap("SUCCESSIVO");
            Assert.True(phone.WaitFor("row: Magazzino", Long), phone.Screen());
            phone.Tap("Magazzino");
            Assert.True(phone.WaitFor("Modifica attività del", Long), phone.Screen());
            Assert.Contains("Carico furgone", phone.Screen());
        }

        [Fact]
        public void J32_Clocking_ShiftLunchAndTrips_PageAndMenuFollowTheLast_SecondStartRefused()
        {
            var phone = LoggedIn("tecnico", "tec123");
            phone.Menu();
            // The seed leaves the shift open, so the menu carries the reminder and the clocking
            // page offers only ending the day.
            Assert.Contains("Ricordarsi di terminare il turno", phone.Screen());
            phone.Tap("Timbrature");
            Assert.True(phone.WaitFor("(Fine giornata)", Long), phone.Screen());
            Assert.DoesNotContain("(Inizia giornata)", phone.Screen());

            phone.Tap("Fine giornata");
            Assert.True(phone.WaitFor("(Inizia giornata)", Long), phone.Screen());
            // Ending the day adds a FINTUR clock-in marked as not in a shift, and the reminder
            // leaves the menu.
            lock (store) Assert.Equal(("FINTUR", false), Last());
            phone.Menu();
            phone.Tap("Timbrature");
            Assert.True(phone.WaitFor("(Inizia giornata)", Long), phone.Screen());
            phone.Menu();
            Assert.DoesNotContain("terminare il turno", phone.Screen());
            phone.Menu();

            phone.Tap("Inizia giornata");
            Assert.True(phone.WaitFor("(Fine giornata)", Long), phone.Screen());
            lock (store) Assert.Equal(("INTUR", true), Last());
            // Lunch toggles between INPAU and FINPAU while the shift stays started; during the
            // break the day buttons are hidden and the trip buttons are shown.
            phone.Tap("pausa");
            Assert.True(phone.WaitFor("[>60 km]", Long), phone.Screen());
            Assert.DoesNotContain("giornata)", phone.Screen());
            lock (store) Assert.Equal(("INPAU", true), Last());
            phone.Tap("pausa");
            Assert.True(phone.WaitFor("(Fine giornata)", Long), phone.Screen());
            lock (store) Assert.Equal(("FINPAU", true), Last());

            // Trips behave as a choice of one: another distance replaces the trip clock-in, and
            // tapping the same distance again removes it.
            phone.Tap("< 30 km");
            lock (store) Assert.Equal(new[] { "TRAS1" }, Trips());
            phone.Tap("30-60 km");
            lock (store) Assert.Equal(new[] { "TRAS2" }, Trips());
            phone.Tap("30-60 km");
            lock (store) Assert.Empty(Trips());

            // Another phone of the same technician starts the shift while this one shows it closed.
            phone.Tap("Fine giornata");
            Assert.True(phone.WaitFor("(Inizia giornata)", Long), phone.Screen());
            // Calling the server's service directly, as another phone with its own id, starts the
            // shift again while this phone still shows it closed.
            new ElevAppServer.TempiRisorseService(store).Timbratura_InizioTurno("other-phone", "T01", "tecnico");
            phone.Tap("Inizia giornata");
            // This phone's start is refused, and after Cancel the page shows the shift open.
            Assert.True(phone.WaitFor("Turno già iniziato", Long), phone.Screen());
            phone.Answer("Cancel");
            Assert.True(phone.WaitFor("(Fine giornata)", Long), phone.Screen());
            // The refused start adds nothing: the last two clock-ins are this phone's end and the
            // other phone's start.
            lock (store) Assert.Equal(new[] { "FINTUR", "INTUR" }, store.ClockIns.Skip(store.ClockIns.Count - 2).Select(t => t.ID_Attivita));
        }

        (string, bool) Last()
        {
            // TurnoIniziato is compared with true, so a missing value counts as not started;
            // callers hold the store lock.
            var t = store.ClockIns.Last();
            return (t.ID_Attivita, t.TurnoIniziato == true);
        }

        /// <summary>
        /// The null-conditional call skips clock-ins without an activity, and only this
        /// technician's trip codes are returned.
        /// </summary>
        string[] Trips() => store.ClockIns.Where(t => t.IDRisorsa == "T01" && t.ID_Attivita?.StartsWith("TRAS") == true).Select(t => t.ID_Attivita).ToArray();

        [Fact]
        public void J33_Supervision_YellowTheme_PagesReloadForTheTechnician_HeaderAndButtonEndIt()
        {
            var phone = Started();
            LogIn(phone, "supervisore", "sup123");
            // A supervisor must confirm the safety-equipment declaration before the home page
            // appears.
            Assert.True(phone.WaitFor("Dichiarazione DPI", Long), phone.Screen());
            phone.Tap("Cliccare qui per confermare");
            Assert.True(phone.WaitFor("[Amministratori]", Long), phone.Screen());
            phone.Menu();
            phone.Tap("Supervisione");
            Assert.True(phone.WaitFor("row: Paolo Verdi", Long), phone.Screen());
            // The supervision list shows each technician, with the shift start for those who have
            // one.
            Assert.Contains("row: Mario Rossi | Inizio turno 06/05/2024 07:58", phone.Screen());
            Assert.DoesNotContain("(Termina supervisione)", phone.Screen());

            phone.Tap("Mario Rossi");
            Assert.True(phone.WaitFor("(Termina supervisione)", Long), phone.Screen());
            // Picking a technician starts supervision and changes the bar color.
            Assert.Equal(Color.FromHex("#feb70e"), Bar());
            phone.Menu();
            Assert.Contains("Ricordarsi di terminare il turno", phone.Screen());
            phone.Tap("Tempi");
            // While supervising, pages load the technician's data: the time sheet title carries
            // their name and shows their entries.
            Assert.True(phone.WaitFor("(Mario Rossi) ==", Long), phone.Screen());
            Assert.True(phone.WaitFor("Magazzino", Long), phone.Screen());

            // The header's own photo pauses supervision, the technician's photo resumes it; each reloads the page.
            phone.Menu();
            // Number picks the first blank profile image, which is the header's own photo.
            phone.Tap(Number(phone, "[image user_profile_blank.png]"));
            Assert.True(phone.WaitFor("[Calendario]", Long), phone.Screen());
            Assert.DoesNotContain("Magazzino", phone.Screen());
            Assert.DoesNotContain("Mario Rossi)", phone.Screen());
            // With supervision paused, the bar is back to its normal color and the page shows the
            // supervisor's own empty day.
            Assert.Equal(Color.FromHex("#da4336"), Bar());
            phone.Menu();
            // The second blank profile image is the technician's, which resumes supervision.
            phone.Tap(Number(phone, "[image user_profile_blank.png]", 1));
            Assert.True(phone.WaitFor("Magazzino", Long), phone.Screen());

            phone.Menu();
            phone.Tap("Supervisione");
            Assert.True(phone.WaitFor("(Termina supervisione)", Long), phone.Screen());
            // Ending supervision restores the normal bar, and the menu no longer lists the
            // technician.
            phone.Tap("Termina supervisione");
            Assert.DoesNotContain("(Termina supervisione)", phone.Screen());
            Assert.Equal(Color.FromHex("#da4336"), Bar());
            phone.Menu();
            Assert.DoesNotContain("  Mario Rossi", phone.Screen());
        }

        /// <summary>
        /// Page properties are read on the main thread; the casts require a master-detail main page
        /// whose detail is a navigation page, and any other layout throws.
        /// </summary>
        static Color Bar() => MainThread.Run(() => ((NavigationPage)((MasterDetailPage)Application.Current.MainPage).Detail).BarBackgroundColor);

        [Fact]
        public void J31_AnActivityInProgress_OpensForEditing_AndSavesItsNote()
        {
            // Today's entries for this technician are removed first, so the only entry that day is
            // the one started below.
            lock (store) store.TimeEntries.RemoveAll(t => t.User == "T01" && t.Start.Date == DateTime.Today);
            var phone = LoggedIn("tecnico", "tec123");
            phone.Menu();
            phone.Tap("Tempi");
            Assert.True(phone.WaitFor("[Calendario]", Long), phone.Screen());
            phone.Tap("image ico_search.png");
            Assert.True(phone.WaitFor("row: Formazione", Long), phone.Screen());
            phone.Tap("Formazione");
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("[Termina]", Long), phone.Screen());

            phone.Tap("Calendario");
            Assert.True(phone.WaitFor("(ico_calendar_Precedente.png)", Long), phone.Screen());
            // Today's cell is tapped by its number; the trailing " | " matches whatever total the
            // cell shows.
            phone.Tap(Number(phone, $"[{DateTime.Today.Day} | "));
            Assert.True(phone.WaitFor("row: Formazione", Long), phone.Screen());
            phone.Tap("Formazione");
            Assert.True(phone.WaitFor("[SALVA]", Long), phone.Screen());
            phone.Type("Note:", "Corso sicurezza");
            phone.Tap("SALVA");
            // Gone waits for the edit page to close, so the store holds the save before it is
            // checked.
            Assert.True(Gone(phone, "[SALVA]"), phone.Screen());
            // The note is stored on the entry that is still open.
            lock (store) Assert.Equal("Corso sicurezza", store.TimeEntries.Single(t => t.User == "T01" && t.End == null).Note);
        }

        [Fact]
        public void J31_ADeletionTheServerRefuses_KeepsTheEntryOpen_AndSaysWhy()
        {
            var phone = LoggedIn("tecnico", "tec123");
            phone.Menu();
            phone.Tap("Tempi");
            Tap(phone, "Calendario");
            Assert.True(phone.WaitFor("(ico_calendar_Precedente.png)", Long), phone.Screen());
            phone.Tap(Number(phone, $"[{DateTime.Today.Day} | "));
            See(phone, "row: Magazzino");
            Open(phone, "Magazzino", "[ELIMINA]");
            // The server ends the phone's session, so the deletion comes back refused.
            EndSessions();
            phone.Tap("ELIMINA");
            phone.Answer("SI");
            See(phone, "Attività non eliminata");
            // The edit page stays open with the refusal, and the entry remains in the store.
            Assert.Contains("Modifica attività del", phone.Screen());
            lock (store) Assert.Contains(store.TimeEntries, t => t.User == "T01" && t.Activity == "MAGAZ" && t.Start.Date == DateTime.Today);
        }

        // The number the screen gives the nth element showing this text (a day's number would be taken for one).
        static string Number(Handset phone, string shown, int nth = 0) =>
            Regex.Matches(phone.Screen(), @"\[(\d+)\] " + Regex.Escape(shown))[nth].Groups[1].Value;

        [Fact]
        public void Refusals_ClosedActivityStaysOnThePage_ServerRefusedStartIsShown()
        {
            // This order's guide-mounting activity is already closed, so starting a work on it is
            // refused and the order keeps its single work.
            var phone = LoggedIn("tecnico", "tec123");
            phone.Tap("Montaggi");
            Assert.True(phone.WaitFor("row: Commessa: COM-2024-031", Long), phone.Screen());
            phone.Tap("COM-2024-031");
            Assert.True(phone.WaitFor("[Inizia]", Long), phone.Screen());
            phone.Tap("image ico_search.png");
            Assert.True(phone.WaitFor("row: Montaggio guide", Long), phone.Screen());
            phone.Tap("Montaggio guide");
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("Non è possibile iniziare un lavoro per una attività già chiusa", Long), phone.Screen());
            phone.Answer("Chiudi");
            lock (store) Assert.Single(store.MountingOrders.Single(m => m.Code == "M001").Works);
            phone.Tap("image ico_chiudi.png");

            // An activity started elsewhere after the time sheet loaded: the server refuses a second one.
            phone.Menu();
            phone.Tap("Tempi");
            Assert.True(phone.WaitFor("[Inizia]", Long), phone.Screen());
            // An open entry is added straight to the store after the time sheet has loaded, so the
            // phone still believes nothing is running.
            lock (store) store.TimeEntries.Add(new ElevAppServer.TimeEntry { Id = "ELSE", User = "T01", Activity = "MAGAZ", Start = DateTime.Now });
            phone.Tap("image ico_search.png");
            Assert.True(phone.WaitFor("row: Viaggio", Long), phone.Screen());
            phone.Tap("Viaggio");
            phone.Tap("Inizia");
            // The server refuses the second start; afterwards the page shows Termina, and no open
            // Viaggio entry exists.
            Assert.True(phone.WaitFor("è già in corso", Long), phone.Screen());
            phone.Answer("Chiudi");
            Assert.True(phone.WaitFor("[Termina]", Long), phone.Screen());
            lock (store) Assert.DoesNotContain(store.TimeEntries, t => t.Activity == "VIAGG" && t.End == null);
        }
    }
}
