/*
 * Logs in as a technician, opens the periodic inspection list, and drives its pages through taps,
 * typing and pickers. After each step the test checks the screen text and the objects the server
 * holds in store. The screen shows list rows as "row: ..." and numbers tappable elements as "[n]";
 * NumberAfter reads those numbers so icons that share one image can be told apart by the label
 * above them. Because the store is also changed by the server while it handles the app's calls,
 * every read of it is made inside lock(store). Several tests depend on the seeded inspections, in
 * particular the one on IMP001 dated 12 May 2025 with type VP.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GaltaZa.Device;
using RenbeRex.ZenteniaMobile.Model;
using Xunit;

namespace GaltaZa.Tests
{
    /// <summary>The periodic inspection (J14): the list, creation, the detail's state changes and data, and the rules they rest on.</summary>
    public class InspectionJobsTests : JobTests
    {
        /// <summary>
        /// Waits for the seeded in-progress row, so the list has finished loading before any test
        /// taps in it.
        /// </summary>
        Handset List()
        {
            var phone = LoggedIn("tecnico", "tec123");
            phone.Menu();
            phone.Tap("Visite Ispettive");
            Assert.True(phone.WaitFor("row: In esecuzione | MI-ROMA-1", Long), phone.Screen());
            return phone;
        }

        // The number of the first element shown so after the line "after".
        static string NumberAfter(Handset phone, string shown, string after)
        {
            // Removing \r lets the whole-line search below work whatever line endings the screen
            // uses.
            var screen = phone.Screen().Replace("\r", "");
            // The label is matched as a whole line between two newlines, so text that only
            // contains it, such as a longer label, is not taken.
            int line = screen.IndexOf("\n" + after + "\n", StringComparison.Ordinal);
            Assert.True(line >= 0, screen);
            // Only the screen from the label onward is searched, so the first match is the nearest
            // element after it. Example: "\nImpianto:\n[7] [image ico_search.png]" gives "7".
            // Regex.Escape is needed because the shown text holds brackets and dots.
            var m = Regex.Match(screen.Substring(line), @"\[(\d+)\] " + Regex.Escape(shown));
            Assert.True(m.Success, screen);
            return m.Groups[1].Value;
        }

        static void Pick(Handset phone, string after, string row)
        {
            // Taps the search icon under the label, waits for the picker to list the wanted row,
            // then taps that row.
            phone.Tap(NumberAfter(phone, "[image ico_search.png]", after));
            Assert.True(phone.WaitFor("row: " + row, Long), phone.Screen());
            phone.Tap(row);
        }

        /// <summary>
        /// Finds the inspection that T01 created today on the given elevator. Single fails the test
        /// if there is none or more than one.
        /// </summary>
        ElevAppServer.Inspection InspectionOf(string elevator) { lock (store) return store.Inspections.Single(i => i.ElevatorCode == elevator && i.Technician == "T01" && i.Date == DateTime.Today); }

        [Fact]
        public void J14_Inspection_CreatedWithElevatorAndType_ThenStartedSuspendedResumedAndEnded()
        {
            var phone = List();
            var screen = phone.Screen();
            // Seeded states as the list shows them; MI-GARIBALDI-7 must not be listed for this
            // user.
            Assert.Contains("row: Sospesa | MI-VERDI-12", screen);
            Assert.Contains("Note sospensione: Manca la chiave del locale macchina", screen);
            Assert.Contains("row: Chiusa | MB-DANTE-3", screen);
            Assert.Contains("row: Da iniziare | MI-MANZONI-20", screen);
            Assert.DoesNotContain("MI-GARIBALDI-7", screen);

            Open(phone, "Nuova Visita", "Tipo visita:");
            phone.Tap("Salva");
            // Saving is refused while no elevator is chosen, and the app names the missing field.
            Assert.True(phone.WaitFor("alert: Immessi dati non validi | Specificare il codice impianto", Long), phone.Screen());
            phone.Answer("Canel");
            // The picker row ends with the elevator's code (IMP004), while the list and the alert
            // show its external code (MB-DANTE-3).
            Pick(phone, "Impianto:", "Via Dante 3 - 20900 Monza (MB) (IMP004)");
            Pick(phone, "Tipo visita:", "Visita semestrale");
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("alert: Creazione visita | Creata visita ispettiva Semestrale", Long), phone.Screen());
            Assert.Contains("impianto:MB-DANTE-3 di Via Dante 3 - 20900 Monza (MB)", phone.Screen());
            phone.Answer("Chiudi");
            var today = "Data visita: " + DateTime.Today.ToString("dd/MM/yyyy");
            // The new row waits in "Da iniziare" with today's date in dd/MM/yyyy format.
            Assert.True(phone.WaitFor("row: Da iniziare | MB-DANTE-3 - Via Dante 3 - 20900 Monza (MB) | Visita semestrale | " + today, Long), phone.Screen());
            var made = InspectionOf("IMP004");
            // The server stores the type as code SEM. It also stores state NonDefinito, which is
            // the value the list shows as "Da iniziare", and the logged-in company.
            lock (store) Assert.Equal(("SEM", EnStatoVisitaIspettiva.NonDefinito, "DEMO"), (made.TypeCode, made.State, made.CompanyCode));

            // The detail is opened by tapping the row's date line; a new inspection offers only
            // the start action at first.
            Open(phone, today, "[Inizia]");
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("[Termina]", Long), phone.Screen());
            lock (store) Assert.Equal(EnStatoVisitaIspettiva.InEsecuzione, made.State);
            phone.Tap("Sospendi");
            Assert.True(phone.WaitFor("Note sospensione", Long), phone.Screen());
            // Field "2" is the suspension notes entry on that page.
            phone.Type("2", "Attesa dell'ingegnere");
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("[Riprendi]", Long), phone.Screen());
            // The suspension carries its notes to the server together with the state.
            lock (store) Assert.Equal((EnStatoVisitaIspettiva.Sospesa, "Attesa dell'ingegnere"), (made.State, made.SuspensionNotes));
            phone.Tap("Riprendi");
            Assert.True(phone.WaitFor("[Termina]", Long), phone.Screen());
            phone.Tap("Termina");
            // Once ended, the detail offers signing, no longer offers suspend, and the server
            // records the end time.
            Assert.True(phone.WaitFor("[Firma]", Long) && !phone.Screen().Contains("[Sospendi]"), phone.Screen());
            lock (store) Assert.True(made.State == EnStatoVisitaIspettiva.Chiusa && made.Ended != null);

            phone.Tap("image ico_chiudi.png");
            Assert.True(phone.WaitFor("row: Chiusa | MB-DANTE-3 - Via Dante 3 - 20900 Monza (MB) | Visita semestrale | " + today, Long), phone.Screen());
        }

        [Fact]
        public void J14_Inspection_OutcomeBodyEngineerAndPrescriptions_ShowWhenTheDetailOpensAgain_ElevatorOpensItsChange()
        {
            var phone = List();
            Open(phone, "MI-ROMA-1", "ING01 Giulia Ferri");
            Assert.Contains("E01 Ente Verifiche Lombardia", phone.Screen());

            // The edit icon under the "Esito" line is chosen by number, because every edit icon on
            // the detail shows the same image.
            phone.Tap(NumberAfter(phone, "[image ico_edit.png]", "Esito"));
            Assert.True(phone.WaitFor("Cambio esito", Long), phone.Screen());
            Pick(phone, "Esito:", "Positivo con riserva");
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("alert: Conferma | Sei sicuro di voler cambiare l'esito?", Long), phone.Screen());
            phone.Answer("SI");
            // The trailing newline makes this match only the whole value line, not a longer line
            // that starts with the same words.
            Assert.True(phone.WaitFor("Positivo con riserva\n", Long), phone.Screen());

            phone.Tap(NumberAfter(phone, "[image ico_edit.png]", "Ente"));
            // The body and engineer page opens with the current engineer already selected.
            Assert.True(phone.WaitFor("[Giulia Ferri]", Long), phone.Screen());
            Pick(phone, "Ente:", "Organismo Notificato Brianza");
            // The engineer is picked after the body, within the same edit page.
            Pick(phone, "Ingegnere:", "Marco Conti");
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("ING02 Marco Conti", Long), phone.Screen());

            phone.Tap("Prescrizioni");
            Assert.True(phone.WaitFor("Testo visita ispettiva", Long), phone.Screen());
            phone.Type("2", "Adeguare l'illuminazione del vano corsa");
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("[OK | Prescrizioni]", Long), phone.Screen());

            // The seeded inspection is looked up by company, elevator code, date and type code.
            var i = store.InspectionOf("DEMO", "IMP001", new DateTime(2025, 5, 12), "VP");
            // Outcome, body, engineer and prescriptions are all checked in one tuple, so a partial
            // save fails the test.
            lock (store) Assert.Equal((EnEsitoVisitaIspettiva.PositivoConRiserva, "E02", "ING02", "Adeguare l'illuminazione del vano corsa"), (i.Outcome, i.BodyCode, i.EngineerCode, i.Prescriptions));

            phone.Tap("image ico_chiudi.png");
            // Reopening the detail must show the changed values.
            Open(phone, "MI-ROMA-1", "ING02 Marco Conti");
            var screen = phone.Screen();
            Assert.Contains("Positivo con riserva", screen);
            Assert.Contains("E02 Organismo Notificato Brianza", screen);
            phone.Tap("Prescrizioni");
            // Reopened, the prescriptions page shows the saved text in quotes.
            Assert.True(phone.WaitFor("\"Adeguare l'illuminazione del vano corsa\"", Long), phone.Screen());
            phone.Tap("image ico_chiudi.png");

            // The elevator change has its own edit icon under the "Impianto" line; it opens a
            // search page titled for the change.
            phone.Tap(NumberAfter(phone, "[image ico_edit.png]", "Impianto"));
            Assert.True(phone.WaitFor("Impianto:", Long), phone.Screen());
            Assert.Contains("Visita ispettiva: Cambio impianto", phone.Screen());
            Open(phone, "Impianto", "row: Via Dante 3");
            Open(phone, "Via Dante 3", "[Via Dante 3 - 20900 Monza (MB) (MB-DANTE-3)]");
            phone.Tap("Salva");
            phone.Answer("SI");
            lock (store) Assert.Equal("IMP004", i.ElevatorCode);
        }

        [Fact]
        public void J14_PrescribedWorks_AddedChangedAndDeletedThroughTheWorkPages()
        {
            var phone = List();
            // The works button shows the count of prescribed works, 0 for the seeded inspection.
            Open(phone, "MI-ROMA-1", "[0 | Lavori prescritti]");
            Open(phone, "Lavori prescritti", "[Aggiungi]");
            Open(phone, "Aggiungi", "Note:");
            // The picker row shows the description with family and code. The server stores them
            // apart: family POR, code 01.
            Pick(phone, "Lavoro:", "Registrazione porte di piano (POR-01)");
            phone.Type("Note", "Entro 60 giorni");
            phone.Tap("Aggiungi");
            Assert.True(phone.WaitFor("[Registrazione porte di piano (POR-01) | Entro 60 giorni]", Long), phone.Screen());
            var i = store.InspectionOf("DEMO", "IMP001", new DateTime(2025, 5, 12), "VP");
            lock (store) Assert.Equal(("POR", "01", "Entro 60 giorni"), (i.Works.Single().Family, i.Works.Single().Code, i.Works.Single().Note));

            // Opening an existing work gives the same page as adding one, plus a delete action;
            // saving it edits that work in place.
            Open(phone, "Registrazione porte di piano", "[Elimina]");
            Pick(phone, "Lavoro:", "Ripristino quadro di manovra (ELE-01)");
            phone.Type("Note", "Entro 30 giorni");
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("[Ripristino quadro di manovra (ELE-01) | Entro 30 giorni]", Long), phone.Screen());
            // Single checks that the edit replaced the work rather than adding a second one.
            lock (store) Assert.Equal(("ELE", "Entro 30 giorni"), (i.Works.Single().Family, i.Works.Single().Note));
            phone.Back();
            // Going back, the detail's count has become 1.
            Assert.True(phone.WaitFor("[1 | Lavori prescritti]", Long), phone.Screen());

            Open(phone, "Lavori prescritti", "Ripristino quadro di manovra");
            Open(phone, "Ripristino quadro di manovra", "[Elimina]");
            phone.Tap("Elimina");
            // Gone waits for the row to disappear from the list, which may happen after the delete
            // action returns.
            Assert.True(phone.WaitFor("[Aggiungi]", Long) && Gone(phone, "Ripristino quadro"), phone.Screen());
            phone.Back();
            Assert.True(phone.WaitFor("[0 | Lavori prescritti]", Long), phone.Screen());
            lock (store) Assert.Empty(i.Works);
        }

        [Fact]
        public void J14_Reports_APhotoIsAttachedRenotedAndDeleted_TheSignaturePadDrawsAndAsksTheSigner()
        {
            var image = Image();
            var phone = List();
            Open(phone, "MI-ROMA-1", "[0 | Verbali]");
            Open(phone, "Verbali", "[Galleria]");
            Open(phone, "Galleria", "Pick Photo");
            phone.Tap("Pick Photo");
            // The image file is handed to the picker that the gallery opened, as the phone's
            // chosen photo.
            phone.Photo(image);
            Assert.True(phone.WaitFor("[Aggiungi]", Long), phone.Screen());
            phone.Type("Note", "Verbale di verifica");
            phone.Tap("Aggiungi");
            Assert.True(phone.WaitFor("row: Verbale di verifica", Long), phone.Screen());
            var i = store.InspectionOf("DEMO", "IMP001", new DateTime(2025, 5, 12), "VP");
            // The stored document must equal the file byte for byte, so the upload has to arrive
            // whole and in order.
            lock (store) Assert.Equal(File.ReadAllBytes(image), store.DocumentOf(i.Attachments.Single().DocumentId).Data);

            // The attachment's edit icon opens a page where its note can be changed or the
            // attachment deleted.
            Open(phone, "ico_edit", "[Elimina]");
            phone.Type("Note", "Verbale firmato");
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("row: Verbale firmato", Long), phone.Screen());
            lock (store) Assert.Equal("Verbale firmato", i.Attachments.Single().Note);
            phone.Back();
            Assert.True(phone.WaitFor("[1 | Verbali]", Long), phone.Screen());
            // The list is reopened before deleting, so the delete runs from a fresh load of the
            // attachments.
            Open(phone, "Verbali", "ico_edit");
            Open(phone, "ico_edit", "[Elimina]");
            phone.Tap("Elimina");
            Assert.True(phone.WaitFor("[Galleria]", Long) && Gone(phone, "row: Verbale"), phone.Screen());
            phone.Back();
            Assert.True(phone.WaitFor("[0 | Verbali]", Long), phone.Screen());
            lock (store) Assert.Empty(i.Attachments);

            phone.Tap("Firma");
            Assert.True(phone.WaitFor("signature: Firma | image file of the signature drawn", Long), phone.Screen());
            // The drawn signature is given as an image file; the app then asks for the signer's
            // name.
            phone.Signature(image);
            Assert.True(phone.WaitFor("signer: Firmatario", Long), phone.Screen());
            phone.Answer("Giulia Ferri");
            Assert.True(phone.WaitFor("[OK | Firma]", Long) && !phone.Screen().Contains("LoadingPage"), phone.Screen());
            // The signer's name is saved on the inspection, and the signature document is marked
            // complete on the server.
            lock (store) Assert.Equal(("Giulia Ferri", true), (i.Signer, store.DocumentOf(i.SignatureDocumentId)?.Complete == true));
        }

        [Fact]
        public void Creation_WithNoType_OrOneAlreadyThereToday_IsRefused_ClosedHasNoActions_BlankEngineerClearsIt()
        {
            var phone = List();
            Open(phone, "Nuova Visita", "Tipo visita:");
            Pick(phone, "Impianto:", "Via Roma 1 - 20121 Milano (MI) (IMP001)");
            phone.Tap("Salva");
            // With the elevator chosen but no type, saving is refused and the app names the
            // missing type.
            Assert.True(phone.WaitFor("alert: Immessi dati non validi | Specificare il tipo visita", Long), phone.Screen());
            phone.Answer("Canel");
            Pick(phone, "Tipo visita:", "Verifica straordinaria");
            phone.Tap("Salva");
            // This save succeeds; Chiudi dismisses the creation alert before the second attempt.
            phone.Answer("Chiudi");
            Open(phone, "Nuova Visita", "Tipo visita:");
            Pick(phone, "Impianto:", "Via Roma 1 - 20121 Milano (MI) (IMP001)");
            Pick(phone, "Tipo visita:", "Verifica straordinaria");
            phone.Tap("Salva");
            // A second inspection with the same elevator, type and day is refused with a warning.
            Assert.True(phone.WaitFor("alert: Attenzione. | Esiste già una visita ispettiva Verifica straordinaria di oggi per l'impianto IMP001", Long), phone.Screen());
            phone.Answer("Cancel");
            // Only the first creation reached the server.
            lock (store) Assert.Single(store.Inspections, x => x.ElevatorCode == "IMP001" && x.Date == DateTime.Today);

            phone.Tap("image ico_chiudi.png");
            Open(phone, "MB-DANTE-3", "ING02 Marco Conti");
            // The seeded closed inspection on MB-DANTE-3 offers none of the state actions.
            foreach (var action in new[] { "[Inizia]", "[Sospendi]", "[Riprendi]", "[Termina]" }) Assert.DoesNotContain(action, phone.Screen());
            phone.Tap(NumberAfter(phone, "[image ico_edit.png]", "Ente"));
            Assert.True(phone.WaitFor("[Marco Conti]", Long), phone.Screen());
            phone.Tap(NumberAfter(phone, "[image ico_search.png]", "Ingegnere:"));
            Assert.True(phone.WaitFor("row: Elena Sala", Long), phone.Screen());
            // Picks the first element whose row text is blank, which is the engineer picker's
            // empty row; choosing it clears the engineer.
            phone.Tap(Regex.Match(phone.Screen(), @"\[(\d+)\] row: *\r?\n").Groups[1].Value);
            Assert.True(phone.WaitFor("Nome ingegnere", Long), phone.Screen());
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("E02 Organismo Notificato Brianza", Long) && !phone.Screen().Contains("Marco Conti"), phone.Screen());
            var i = store.InspectionOf("DEMO", "IMP004", new DateTime(2025, 3, 20), "VP");
            // Saving with the blank choice leaves no engineer code and an empty name on the
            // server.
            lock (store) Assert.True(i.EngineerCode == null && string.IsNullOrEmpty(i.EngineerName), i.EngineerCode + i.EngineerName);
        }
    }
}
