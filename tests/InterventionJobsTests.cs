/*
 * Exercises the tools that every intervention page offers, reached from a call's detail and from
 * the elevator's card: materials, participants and assignment, post-its, stopping the elevator,
 * nearby elevators, time entries and history. Call opens the call's detail, and CallOf reads a
 * call from the server store. Each test taps through the pages, checks the screen text, and then
 * checks under lock(store) what the app saved or removed. The technician's actions are recorded
 * under user T01.
 */
using System;
using System.Linq;
using ElevAppServer;
using GaltaZa.Device;
using RenbeRex.ZenteniaMobile.Model;
using Xunit;

namespace GaltaZa.Tests
{
    /// <summary>
    /// What every intervention shares (J8, J15-J19, J39), from the icon menu of a call's detail (2024/14,
    /// under way on IMP002) and of the elevator's card, as tecnico, or supervisore where the job is theirs.
    /// </summary>
    public class InterventionJobsTests : JobTests
    {
        // The detail of call 2024/14, opened from the user's list of calls.
        Handset Call(Handset phone)
        {
            Tap(phone, "Chiamate");
            Tap(phone, "Si ferma tra i piani");
            See(phone, "Stato generale chiamata");
            return phone;
        }

        /// <summary>
        /// lock is reentrant for the same thread, so CallOf can also be called inside an outer
        /// lock(store), as J15 does.
        /// </summary>
        Call CallOf(int number) { lock (store) return store.CallOf("DEMO", 2024, number); }

        [Fact]
        public void J8_MaterialsUsed_ByBarcodeAndBySearch_EditedAndDeleted_AnUnknownCodeIsAFailedRead()
        {
            var phone = Call(LoggedIn("tecnico", "tec123"));
            // The number in front of the label counts the call's materials; it starts at 0.
            See(phone, "[0 | Materiali Utilizzati]");
            phone.Tap("Materiali Utilizzati");
            Tap(phone, "Aggiungi");
            Tap(phone, "Lettura Barcode");
            // The barcode finds the article, and the stepper is set to 2 before adding, so the row
            // shows quantity 2.
            phone.Barcode("8001234000011");
            See(phone, "[Pulsante di piano inox]");
            phone.Type("stepper", "2");
            phone.Tap("Aggiungi");
            See(phone, "Articolo aggiunto");
            phone.Answer("ok");
            See(phone, "[Pulsante di piano inox | Quantità: 2]");
            InterventionArticle line;
            lock (store) line = store.InterventionArticles.Single();
            // The stored line ties the article to the call by year and number, with family, code,
            // quantity and technician T01.
            Assert.Equal((2024, 14, "PUL", "1001", 2.0, "T01"), (line.Intervention.CallYear, line.Intervention.CallNumber, line.Family, line.Code, line.Quantity, line.User));

            // Tapping the row opens it for editing; saving 5 changes the quantity of the same line
            // instead of adding a second one.
            Tap(phone, "Pulsante di piano inox");
            See(phone, "[Elimina]");
            phone.Type("stepper", "5");
            phone.Tap("Salva");
            See(phone, "Articolo modificato");
            phone.Answer("Ok");
            lock (store) Assert.Equal(5.0, store.InterventionArticles.Single().Quantity);

            // An article found by search is added and then deleted, which leaves only code 1001.
            Tap(phone, "Aggiungi");
            Tap(phone, "ico_search.png");
            Tap(phone, "Olio idraulico ISO 46");
            phone.Type("stepper", "3");
            phone.Tap("Aggiungi");
            phone.Answer("ok");
            See(phone, "[Olio idraulico ISO 46 | Quantità: 3]");
            Tap(phone, "Olio idraulico ISO 46");
            Tap(phone, "Elimina");
            See(phone, "Articolo eliminato");
            phone.Answer("ok");
            lock (store) Assert.Equal("1001", store.InterventionArticles.Single().Code);

            Tap(phone, "Aggiungi");
            Tap(phone, "Lettura Barcode");
            // An unknown barcode shows a read failure message, and the phone records no error.
            phone.Barcode("999");
            See(phone, "Impossibile leggere il barcode");
            Assert.Empty(phone.Errors);
            phone.Answer("OK");
            // Closing the page brings back the call, with the materials counter now at 1.
            phone.Tap("ico_chiudi.png");
            Tap(phone, "Leggenda");
            See(phone, "Articoli da confermare");
            phone.Tap("Chiudi");
            Tap(phone, "ico_chiudi.png");
            See(phone, "[1 | Materiali Utilizzati]");
            lock (store) Assert.Single(store.InterventionArticles);
        }

        [Fact]
        public void J8_Materials_NoQuantityAndAnUnusableArticle_AreRefusedByThePage()
        {
            var phone = Call(LoggedIn("tecnico", "tec123"));
            See(phone, "[0 | Materiali Utilizzati]");
            phone.Tap("Materiali Utilizzati");
            Tap(phone, "Aggiungi");
            Tap(phone, "Lettura Barcode");
            phone.Barcode("8001234000097");
            See(phone, "[Scheda di manovra fuori produzione]");
            // With the stepper at 0 the article is refused; Cancel keeps the page open.
            phone.Tap("Aggiungi");
            See(phone, "La quantità dell'articolo è pari a 0");
            phone.Answer("Cancel");
            phone.Type("stepper", "1");
            // With a quantity set, the article is still refused as not usable, so nothing reaches
            // the store.
            phone.Tap("Aggiungi");
            See(phone, "Articolo definito non utilizzabile");
            lock (store) Assert.Empty(store.InterventionArticles);
        }

        [Fact]
        public void J15_Participants_OneAddedThenRemoved_TheAssignedTechnicianStays()
        {
            var phone = Call(LoggedIn("tecnico", "tec123"));
            See(phone, "[1 | Partecipanti]");
            phone.Tap("Partecipanti");
            See(phone, "row: Mario Rossi");
            // The list of technicians that can be added leaves out the ones already taking part.
            Tap(phone, "Aggiungi");
            See(phone, "row: Paolo Verdi | T02");
            Assert.DoesNotContain("Mario Rossi", phone.Screen());
            phone.Tap("Luca Galli");
            See(phone, "row: Luca Galli");
            // Adding puts T04 after the assigned T01 in the call's resources.
            lock (store) Assert.Equal(new[] { "T01", "T04" }, CallOf(14).Resources.Select(r => r.User));

            phone.Tap("Luca Galli");
            phone.Tap("Rimuovi");
            phone.Answer("SI");
            // The check waits until the list is back without the removed participant.
            Assert.True(phone.WaitFor("[Aggiungi]", Long) && !phone.Screen().Contains("Luca Galli"), phone.Screen());
            // Removing the assigned technician is refused, and the resources stay T01 alone.
            phone.Tap("Mario Rossi");
            phone.Tap("Rimuovi");
            phone.Answer("SI");
            See(phone, "Il tecnico assegnato non può essere rimosso");
            lock (store) Assert.Equal(new[] { "T01" }, CallOf(14).Resources.Select(r => r.User));
        }

        [Fact]
        public void J15_Assignment_TheSupervisorGivesACallToAnotherTechnician_NotOneAlreadyStarted()
        {
            var phone = Call(Supervisor());
            // Call 14 is already under way, so assigning it is refused.
            Tap(phone, "Assegna a tecnico");
            See(phone, "Non è possibile assegnare la chiamata già iniziata");
            phone.Answer("Chiudi");
            phone.Back();

            // Call 15 has not started and can be given to T04, and the server marks it assigned to
            // T04. CallOf takes the lock itself, so these reads need no outer lock.
            Tap(phone, "Cabina ferma al terzo piano");
            Tap(phone, "Assegna a tecnico");
            See(phone, "row: Luca Galli | T04");
            Assert.DoesNotContain("Laura Bianchi", phone.Screen());
            phone.Tap("Luca Galli");
            See(phone, "Risorsa assegnata:\nLuca Galli");
            Assert.Equal(("T04", EnStatoChiamata.Assegnata), (CallOf(15).Assigned, CallOf(15).State));
        }

        [Fact]
        public void J16_PostIts_AddedEditedDoneAndDeleted_CountedOnTheCallAndOnTheElevatorCard()
        {
            var phone = Call(LoggedIn("tecnico", "tec123"));
            // The call has two post-its, and the administrator's post-it cannot be edited from
            // here.
            See(phone, "[2 | Post-IT]");
            phone.Tap("Post-IT");
            See(phone, "Chiavi del locale macchine in portineria | Laura Bianchi");
            Tap(phone, "Avvisare l'amministratore");
            See(phone, "Non è possibile modificare il post-it amministratore");
            phone.Answer("Canel");

            // A new post-it shows its author. Opening it allows editing, Evadi and deletion, and
            // saving replaces its text.
            phone.Tap("Aggiungi");
            See(phone, "Testo Post-it impianto");
            phone.Type("Testo Post-it impianto", "Freno da ricontrollare");
            phone.Tap("Aggiungi");
            See(phone, "[Freno da ricontrollare | Mario Rossi");
            phone.Tap("Freno da ricontrollare");
            See(phone, "[Evadi]");
            phone.Type("Testo Post-it impianto", "Freno da ricontrollare a giugno");
            phone.Tap("Salva");
            See(phone, "[Freno da ricontrollare a giugno |");
            phone.Tap("Chiavi del locale");
            // Evadi marks the post-it as done and drops it from the list; the store keeps P01 with
            // DoneBy T01.
            Tap(phone, "Evadi");
            Assert.True(phone.WaitFor("[Aggiungi]", Long) && !phone.Screen().Contains("Chiavi del locale"), phone.Screen());
            phone.Tap("Freno da ricontrollare a giugno");
            // Deleting removes the new post-it from the store, unlike Evadi.
            Tap(phone, "Elimina");
            Assert.True(phone.WaitFor("[Aggiungi]", Long) && !phone.Screen().Contains("Freno"), phone.Screen());
            lock (store)
            {
                Assert.DoesNotContain(store.PostIts, p => p.Text.StartsWith("Freno"));
                var done = store.PostIts.Single(p => p.Id == "P01");
                Assert.Equal("T01", done.DoneBy);
            }

            // After this, the call's counter shows 1, while the elevator card shows 0.
            phone.Tap("ico_chiudi.png");
            See(phone, "[1 | Post-IT]");
            Tap(phone, "Dettagli impianto");
            See(phone, "[0 | Post-It]");
        }

        [Fact]
        public void J17_StopTheElevator_WithCauseNoteAndStart_ThenStartItAgain()
        {
            var phone = Call(LoggedIn("tecnico", "tec123"));
            // The button shows the elevator's current state next to its label.
            Assert.Contains("[Attivo | Fermo Impianto]", phone.Screen());
            phone.Tap("Fermo Impianto");
            // The cause is picked from a search list and is stored as code GUA.
            Tap(phone, "ico_search.png");
            Tap(phone, "Guasto (1)");
            phone.Type("Note impianto", "Cabina bloccata al piano terra");
            // The edit icon asks for the start date and then the time; today at 08:15 becomes
            // DateTime.Today.AddHours(8.25).
            phone.Tap("ico_edit.png");
            phone.Answer(DateTime.Today.ToString("yyyy-MM-dd"));
            phone.Answer("08:15");
            phone.Tap("Ferma impianto");
            See(phone, "[Fermo | Fermo Impianto]");
            Assert.Contains("Stato impianto:\nFermo", phone.Screen());
            ElevatorStop stop;
            // One open stop (End null) is stored for IMP002, with cause, note, start, T01 and call
            // 14.
            lock (store) stop = store.ElevatorStops.Single(s => s.ElevatorCode == "IMP002" && s.End == null);
            Assert.Equal(("GUA", "Cabina bloccata al piano terra", DateTime.Today.AddHours(8.25), "T01", 14), (stop.Cause, stop.Note, stop.Start, stop.SetBy, stop.Intervention.CallNumber));

            phone.Tap("Fermo Impianto");
            // Starting the elevator again closes the same stop: the instance read earlier now has
            // End set, so the store updates it in place.
            Tap(phone, "Attiva impianto");
            See(phone, "[Attivo | Fermo Impianto]");
            lock (store) Assert.NotNull(stop.End);
        }

        [Fact]
        public void J18_NearbyElevators_FromTheElevatorAndFromThePhone_NearestFirst_ATapOpensTheVisit()
        {
            var phone = Started();
            // The phone's position is set before logging in.
            phone.Location(45.5840, 9.2740);
            LogIn(phone, "tecnico", "tec123");
            See(phone, "[Chiamate]");
            Call(phone);
            phone.Tap("Impianti più vicini");
            // Measured from the call's elevator, MI-VERDI-12 comes first at 0,00 km, followed by
            // two others in order of distance, three rows in all.
            See(phone, "row: 0,00km | MI-VERDI-12");
            var rows = phone.Screen().Split('\n').Where(l => l.Contains("row: ")).ToList();
            Assert.Equal(3, rows.Count);
            Assert.Contains("MI-MANZONI-20", rows[1]);
            Assert.Contains("MB-DANTE-3", rows[2]);
            // The server keeps the technician's position as it was set on the phone.
            lock (store) Assert.Equal((45.5840, 9.2740), (store.PositionOf("T01").Latitude, store.PositionOf("T01").Longitude));

            // Measured from the technician's position, MB-DANTE-3 comes first at 0,06 km; tapping
            // it opens the visit page for IMP004.
            phone.Tap("Da Posizione Tecnico");
            See(phone, "row: 0,06km | MB-DANTE-3");
            phone.Tap("MB-DANTE-3");
            See(phone, "Tipo visita previsto");
            Assert.Contains("IMP004", phone.Screen());
        }

        [Fact]
        public void J19_TimesOnTheCall_TheTravelEdited_AnOverlapRefused_ThenDeleted_TheCallsOwnTimeNotEditable()
        {
            var phone = Call(Supervisor());
            Tap(phone, "Tempi");
            See(phone, "row: Viaggio | Ora inizio dalle 08:00 alle 08:30");
            // Only the travel entry can be edited; the call's own entry opens no edit page.
            phone.Tap("Intervento su chiamata");
            Assert.DoesNotContain("Modifica attività", phone.Screen());

            phone.Tap("Viaggio");
            See(phone, "Modifica attività del");
            // The control labelled 3 sets the end time; 09:00 overlaps the call's own entry and is
            // refused.
            phone.Tap("3");
            phone.Answer("09:00");
            phone.Tap("SALVA");
            See(phone, "Si sovrappone a Intervento su chiamata");
            phone.Answer("Cancel");
            // The end goes back to 08:30 and the start, control 2, moves to 07:40.
            phone.Tap("3");
            phone.Answer("08:30");
            phone.Tap("2");
            phone.Answer("07:40");
            phone.Type("Note", "Traffico in tangenziale");
            phone.Tap("SALVA");
            See(phone, "row: Viaggio | Ora inizio dalle 07:40 alle 08:30");
            TimeEntry travel;
            lock (store) travel = store.TimeEntries.Single(t => t.Id == "TE12");
            // 07:40 is 460 minutes after midnight and 08:30 is 510, so the start and end land
            // today at those times.
            Assert.Equal((DateTime.Today.AddMinutes(460), DateTime.Today.AddMinutes(510), "Traffico in tangenziale"), (travel.Start, travel.End.Value, travel.Note));

            phone.Tap("Viaggio");
            // Deleting is awaited until the list shows no travel row, and TE12 is gone from the
            // store.
            Tap(phone, "ELIMINA");
            phone.Answer("SI");
            Assert.True(phone.WaitFor("row: Intervento su chiamata", Long) && !phone.Screen().Contains("Viaggio"), phone.Screen());
            lock (store) Assert.DoesNotContain(store.TimeEntries, t => t.Id == "TE12");
        }

        [Fact]
        public void J39_History_TheElevatorsPastInterventions_AndOnlyItsCalls()
        {
            var phone = Call(LoggedIn("tecnico", "tec123"));
            Tap(phone, "Dettagli impianto");
            Tap(phone, "Storico Interventi");
            See(phone, "row: Visita di manutenzione ordinaria");
            var screen = phone.Screen();
            // Each call row carries the call number, the fault, the opening and closing times and
            // the work done.
            Assert.Contains("row: Chiamata 2024/4 - Impianto guasto - Cabina ferma | Aperto il 12/03/2024 07:40 | Chiuso il 12/03/2024 12:00 | Sostituito il contattore di linea", screen);
            Assert.Contains("Verifica periodica biennale", screen);
            // Visits are listed before the call.
            Assert.True(screen.IndexOf("Visita di manutenzione") < screen.IndexOf("Chiamata 2024/4"), screen);
            // Solo chiamate keeps the call rows and drops the visit rows.
            Tap(phone, "Solo chiamate");
            Assert.True(phone.WaitFor("row: Chiamata 2024/4", Long) && !phone.Screen().Contains("row: Visita"), phone.Screen());
        }
    }
}
