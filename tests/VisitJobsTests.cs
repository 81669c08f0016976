/*
 * These tests drive a simulated handset through the maintenance-visit screens, the maintenance
 * round and a visit push, and check both what the phone shows and what the shared server store
 * holds. Each test logs in, moves through the pages by tapping and typing, and then reads the
 * store under its lock to confirm the state each action left. Opened reaches a list from the side
 * menu, NewVisit fills the creation form, WithTag runs a visit action confirmed by an elevator
 * tag, and Visit looks one visit up by id.
 */
using System;
using System.Linq;
using GaltaZa.Device;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.ElevApp.Model;
using Xunit;

namespace GaltaZa.Tests
{
    /// <summary>The maintenance visits (J12), the maintenance round (J13) and the push that opens a visit.</summary>
    public class VisitJobsTests : JobTests
    {
        /// <summary>
        /// Path of the picture that the attachment and signature steps upload and then compare byte
        /// for byte with what the store keeps.
        /// </summary>
        readonly string image;

        public VisitJobsTests()
        {
            // A new process on a phone starts with no NFC confirmation; here one test's tag would last into the next.
            RenbeRex.GaltaZa.BL.Pages.Elevamobile.Page_NFC_Conferma.dataUltimaLettura = null;
            // The field is assigned in the constructor, so xUnit's new instance per test gives
            // each test its own image path.
            image = Image();
        }

        // Taps an action of the visit with the elevator's tag, and waits for what it gives.
        void WithTag(Handset phone, string action, string elevator, string expected)
        {
            // The three-argument overload performs the tap and the tag read, and See then fails
            // the test unless the expected text appears.
            WithTag(phone, action, elevator);
            See(phone, expected);
        }

        Handset Opened(string entry, string expected)
        {
            // Every caller works as the technician account, so the store rows it later checks
            // belong to technician T01.
            var phone = LoggedIn("tecnico", "tec123");
            phone.Menu();
            phone.Tap(entry);
            // A timeout puts the whole screen dump in the failure message, the same pattern the
            // other waits in this class follow.
            Assert.True(phone.WaitFor(expected, Long), phone.Screen());
            return phone;
        }

        ElevAppServer.MaintenanceVisit Visit(int id)
        {
            // The store is shared with the running server, hence the lock, and Single fails the
            // test if the id is missing or appears twice.
            lock (store) return store.MaintenanceVisits.Single(v => v.Id == id);
        }

        /// <summary>
        /// Only saves the form and does not wait for the outcome, so each caller checks whether the
        /// creation succeeded or was refused.
        /// </summary>
        static void NewVisit(Handset phone, string elevator)
        {
            Open(phone, "Nuova Visita", "Creazione visita");
            Open(phone, "Impianto", "Ricerca impianti per nuova visita manutenzione");
            phone.Type("Ricerca impianti per nuova visita manutenzione", elevator);
            // The expected text ends in "]", so it matches the filled form field showing the
            // chosen code and not the search row.
            Open(phone, "(" + elevator + ")", "(" + elevator + ")]");
            Open(phone, "Tipo visita", "row: Ordinaria");
            Open(phone, "Ordinaria", "[Ordinaria]");
            phone.Tap("Salva");
        }

        [Fact]
        public void J12_List_Detail_SuspendNeedsAReason_ThenResume_AndEndOfParticipation()
        {
            // The wait target proves the list loaded before its rows are counted.
            var phone = Opened("Manutenzioni", "row: In esecuzione | MI-ROMA-1");
            var screen = phone.Screen();
            Assert.Contains("row: Sospesa | MI-VERDI-12", screen);
            Assert.Contains("Note sospensione: Manca la chiave del locale macchina", screen);
            Assert.Contains("row: Programmata | MB-DANTE-3", screen);
            Assert.DoesNotContain("In esecuzione | MI-MANZONI-20", screen);
            // Exactly six rows are listed, and the earlier DoesNotContain shows the list does not
            // treat MI-MANZONI-20 as under way.
            Assert.Equal(6, screen.Split('\n').Count(l => l.Contains("row: ")));

            // Only the detail page has the end-of-participation button, so waiting for it confirms
            // the detail opened.
            Open(phone, "MI-ROMA-1", "[Termina partecipazione]");
            screen = phone.Screen();
            Assert.Contains("Data Ultima Visita Man:", screen);
            // The detail must show the last maintenance date 35 days before today, written as
            // day/month/year.
            Assert.Contains(DateTime.Today.AddDays(-35).ToString("dd/MM/yyyy"), screen);
            WithTag(phone, "Sospendi", "IMP001", "Descrizione sospensione");
            phone.Tap("Sospendi Visita");
            // A suspension with an empty reason is refused and the visit keeps its running state,
            // as the next assertion checks.
            Assert.True(phone.WaitFor("Inserire il motivo della sospensione", Long), phone.Screen());
            phone.Answer("Chiudi");
            Assert.Equal(EnStatoVisitaManutenzione.EsecuzioneSospesa, Visit(2).State);

            // The same path with a reason typed in succeeds, moving the visit to Sospesa, storing
            // the note and offering Riprendi.
            WithTag(phone, "Sospendi", "IMP001", "Descrizione sospensione");
            phone.Type("Descrizione sospensione", "Attesa ricambio porte");
            phone.Tap("Sospendi Visita");
            Assert.True(phone.WaitFor("Visita sospesa", Long), phone.Screen());
            phone.Answer("Chiudi");
            Assert.Contains("[Riprendi]", phone.Screen());
            Assert.Equal(EnStatoVisitaManutenzione.Sospesa, Visit(2).State);
            Assert.Equal("Attesa ricambio porte", Visit(2).SuspensionNote);

            // Resuming returns the visit to EsecuzioneSospesa, the same state a newly created
            // visit gets in the next test and that the list shows as "In esecuzione".
            WithTag(phone, "Riprendi", "IMP001", "[Termina partecipazione]");
            Assert.Equal(EnStatoVisitaManutenzione.EsecuzioneSospesa, Visit(2).State);
            // Ending participation closes only the technician's resource state, removes the
            // button, and relabels the list row once the page is left.
            WithTag(phone, "Termina partecipazione", "IMP001", "Partecipazione terminata");
            phone.Answer("Chiudi");
            Assert.Equal(EnStatoVisitaManutenzioneRisorsa.Chiusa, Visit(2).ResourceState);
            Assert.DoesNotContain("[Termina partecipazione]", phone.Screen());
            phone.Back();
            Assert.True(phone.WaitFor("row: Partecipazione terminata | MI-ROMA-1", Long), phone.Screen());
        }

        [Fact]
        public void J12_NewVisit_IsSavedAndListed_ASecondOneOfTheDayIsRefused()
        {
            var phone = Opened("Manutenzioni", "row: In esecuzione | MI-ROMA-1");
            // IMP004 is the code the phone shows as MB-DANTE-3 at Via Dante 3, as the confirmation
            // message proves.
            NewVisit(phone, "IMP004");
            Assert.True(phone.WaitFor("Creata visita di manutenzione Ordinaria, impianto:MB-DANTE-3 di Via Dante 3", Long), phone.Screen());
            phone.Answer("Chiudi");
            Assert.True(phone.WaitFor("row: In esecuzione | MB-DANTE-3", Long), phone.Screen());
            lock (store)
            {
                // Filtering by elevator and today's date isolates the visit this test created from
                // seeded ones.
                var added = store.MaintenanceVisits.Single(v => v.ElevatorCode == "IMP004" && v.Date.Date == DateTime.Today);
                // One tuple comparison checks technician, type code and state together, where ORD
                // is the stored code of the Ordinaria type.
                Assert.Equal(("T01", "ORD", EnStatoVisitaManutenzione.EsecuzioneSospesa), (added.Technician, added.Type, added.State));
            }

            // Creating the same type for the same elevator on the same day is refused, and the
            // store must still hold only one such visit.
            NewVisit(phone, "IMP004");
            Assert.True(phone.WaitFor("Esiste già una visita Ordinaria di oggi per l'impianto IMP004", Long), phone.Screen());
            lock (store) Assert.Single(store.MaintenanceVisits, v => v.ElevatorCode == "IMP004" && v.Date.Date == DateTime.Today);
            phone.Answer("Cancel");
            // Cancelling the refusal leaves the phone on the creation page and not on the list.
            Assert.Contains("Creazione visita", phone.Screen());
        }

        [Fact]
        public void J12_DetailMenu_Suggestion_Certificates_LastInspection_QuoteHistory_AndChangeOfElevator()
        {
            var phone = Opened("Manutenzioni", "row: In esecuzione | MI-ROMA-1");
            Open(phone, "MI-ROMA-1", "[Termina partecipazione]");
            // The saved suggestion is marked with an OK badge on its menu entry and stored on
            // visit 2.
            Open(phone, "Suggerimenti", "[Salva]");
            phone.Type("Suggerimenti", "Sostituire le funi entro sei mesi");
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("[OK | Suggerimenti]", Long), phone.Screen());
            Assert.Equal("Sostituire le funi entro sei mesi", Visit(2).Suggestion);

            // Each sub-page is checked for seeded content and then left with Back, returning to
            // the detail menu for the next entry.
            Open(phone, "Certificati conformità", "row: Nuovo quadro di manovra");
            Assert.Contains("row: Messa in servizio", phone.Screen());
            phone.Back();
            Open(phone, "Dati ultima visita ispettiva", "Verifica periodica biennale");
            var screen = phone.Screen();
            Assert.Contains("12/03/2025", screen);
            Assert.Contains("EVL - Ente Verifiche Lombardia", screen);
            Assert.Contains("row: verbale_IMP001_2025.pdf", screen);
            phone.Back();
            Open(phone, "Storico preventivi ordini", "PR - Preventivo pulsantiera N. 12");
            phone.Back();

            // The pencil icon opens the change of elevator, and the SI answer confirms the switch
            // that moves visit 2 to IMP004.
            Open(phone, "ico_edit.png", "Visita di manutenzione: Cambio impianto");
            Open(phone, "Impianto", "row: Via Dante 3");
            Open(phone, "Via Dante 3", "[Via Dante 3 - 20900 Monza (MB) (MB-DANTE-3)]");
            phone.Tap("Salva");
            phone.Answer("SI");
            Assert.Equal("IMP004", Visit(2).ElevatorCode);
            Assert.DoesNotContain("Cambio impianto", phone.Screen());
        }

        [Fact]
        public void J13_Round_ByDateOrDistance_StartNeedsAType_ThenTheVisitIsUnderWay()
        {
            // At first the round is ordered by next visit date.
            var phone = Opened("Giro di manutenzione", "row: MB-DANTE-3");
            // Keeps the row lines and cuts each one at its first "|", so the per-row trailing
            // columns are dropped before comparing.
            Func<string[]> rows = () => phone.Screen().Split('\n').Where(l => l.Contains("row: ")).Select(l => l.Split('|')[0]).ToArray();
            // Takes the first word after " row: ", so a row beginning "MB-DANTE-3 - Via Dante 3"
            // yields "MB-DANTE-3".
            Assert.Equal(new[] { "MB-DANTE-3", "MI-MANZONI-20", "MI-VERDI-12" }, rows().Select(r => r.Split(" row: ")[1].Split(' ')[0]));
            Assert.Contains("Distanza 15 KM", phone.Screen());

            Open(phone, "ico_filter.png", "Ordina per");
            // Switching the order to the last known position reverses the three rows.
            Open(phone, "data prossima visita", "row: da ultima posizione nota");
            phone.Tap("da ultima posizione nota");
            Open(phone, "Ricerca", "Ordina per da ultima posizione nota");
            Assert.Equal(new[] { "MI-VERDI-12", "MI-MANZONI-20", "MB-DANTE-3" }, rows().Select(r => r.Split(" row: ")[1].Split(' ')[0]));
            // The chosen order is saved as a device parameter with value "1" on the server.
            lock (store) Assert.Contains(store.DeviceParameters, p => p.Name == "Page_VisitaManutenzione_Giro_Elenco_OrdinaPer" && p.Value == "1");

            // MI-MANZONI-20 is visit 5 in the store, which the later assertions read.
            Open(phone, "MI-MANZONI-20", "Tipo visita da eseguire");
            Open(phone, "Dati ultima visita ispettiva", "Nessuna visita Ispettiva");
            phone.Back();
            // Starting without a visit type is refused and the visit stays scheduled.
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("Selezionare il tipo visita", Long), phone.Screen());
            phone.Answer("Chiudi");
            Assert.True(Visit(5).Scheduled);

            Open(phone, "Tipo visita da eseguire", "row: Semestrale");
            Open(phone, "Semestrale", "[Semestrale]");
            // With a type chosen, starting asks for the NFC tag, and "Salta conferma" skips that
            // step to open the running visit.
            Open(phone, "Inizia", "AVVICINARE LO SMARTPHONE AL TAG NFC");
            Open(phone, "Salta conferma", "[Termina partecipazione]");
            Assert.Contains("Via Manzoni 20", phone.Screen());
            var v = Visit(5);
            // Starting stamps the visit with today's date, the SEM type code, the running state,
            // and no IdRiga.
            Assert.Equal((EnStatoVisitaManutenzione.EsecuzioneSospesa, "SEM", DateTime.Today, null), (v.State, v.Type, v.Date.Date, v.IdRiga));
            // The list under it shows its "Sto calcolando" message over the visit (its first poll): the back key closes that first.
            for (int i = 0; i < 2 && phone.Screen().Contains("[Termina partecipazione]"); i++) phone.Back();
            Assert.True(phone.WaitFor("row: In esecuzione | MI-MANZONI-20", Long), phone.Screen());
            Assert.Contains("Visite di manutenzione", phone.Screen());
        }

        [Fact]
        public void VisitList_WaitsWhileTheCompanyPreparesIt_ThenReloads()
        {
            // Marking T01's list as being prepared makes the page wait instead of loading rows.
            lock (store) store.VisitsInPreparation.Add("T01");
            var phone = Opened("Manutenzioni", "Sto calcolando, attendere prego");
            // Four seconds on, the page must still show only the waiting message.
            phone.Wait(TimeSpan.FromSeconds(4));
            Assert.DoesNotContain("row: ", phone.Screen());
            Assert.Contains("Sto calcolando, attendere prego", phone.Screen());

            // Once preparation ends, the page announces the update and reloads its rows by itself.
            lock (store) store.VisitsInPreparation.Clear();
            Assert.True(phone.WaitFor("Elenco manutenzioni aggiornato, ricaricare la pagina", Long), phone.Screen());
            Assert.True(phone.WaitFor("row: In esecuzione | MI-ROMA-1", Long), phone.Screen());
            Assert.DoesNotContain("Sto calcolando", phone.Screen());
        }

        [Fact]
        public void Round_ThroughThePhonesCache_TakesOnlyWhatChangedSinceItsCopy()
        {
            // Turning on this parameter makes the round page reuse the copy of the round kept on
            // the phone.
            lock (store) store.DeviceParameters.Add(new RenbeRex.ElevApp.Model.DeviceParameter { Id = 99, Name = "UsaCacheGiroImpianti", Funcion = "Valore", Value = "1" });
            var phone = Opened("Giro di manutenzione", "row: MB-DANTE-3");
            lock (store)
            {
                // Visit 4 gets a newer LastUpdate and visit 7 does not, so only visit 4's new
                // round should reach the phone's copy.
                Visit(4).Round = "Giro Brianza";
                Visit(4).LastUpdate = DateTime.Now;
                Visit(7).Round = "Giro Navigli";
            }
            // Leaving for another page and coming back forces the round page to load again.
            phone.Menu();
            phone.Tap("Manutenzioni");
            Assert.True(phone.WaitFor("Visite di manutenzione", Long), phone.Screen());
            phone.Menu();
            phone.Tap("Giro di manutenzione");
            Assert.True(phone.WaitFor("Giro Brianza", Long), phone.Screen());
            var screen = phone.Screen();
            Assert.Contains("MI-VERDI-12 - Corso Verdi 12 - 20122 Milano (MI) | Semestrale", screen);
            Assert.DoesNotContain("Giro Navigli", screen);
            // Rows whose visits were untouched keep their round from the phone's copy.
            Assert.Equal(2, screen.Split('\n').Count(l => l.Contains("Giro Milano centro")));
        }

        [Fact]
        public void Round_OfASupervisedTechnician_RefusedOnceTheSessionEnds_ReloadsEmpty()
        {
            // The supervisor takes over Mario Rossi's view, and the round page then belongs to
            // him.
            var phone = Supervisor();
            phone.Menu();
            phone.Tap("Supervisione");
            Tap(phone, "Mario Rossi");
            See(phone, "(Termina supervisione)");
            phone.Menu();
            Open(phone, "Giro di manutenzione", "row: MB-DANTE-3");
            // The server ends the phone's session, so the reload's calls come back refused.
            EndSessions();
            // The search icon reloads the round, and the refused calls leave it empty while the
            // title keeps the supervised name.
            phone.Tap("image ico_search.png");
            Assert.True(Gone(phone, "row: "), phone.Screen());
            Assert.Contains("Giro di manutenzione(Mario Rossi)", phone.Screen());
        }

        [Fact]
        public void J12_WorksAttachmentAndSignature_ThenTheVisitEnds()
        {
            var phone = Opened("Manutenzioni", "row: In esecuzione | MI-ROMA-1");
            Open(phone, "MI-ROMA-1", "[Termina partecipazione]");
            // Ending without a signer is refused, so the works, attachment and signature are added
            // before the second attempt.
            Open(phone, "Termina", "Firmatario obbligatorio");
            phone.Answer("Chiudi");

            Open(phone, "Lavori eseguiti", "[Aggiungi]");
            Open(phone, "Aggiungi", "AGGIUNTA LAVORO ESEGUITO");
            Open(phone, "Lavoro", "row: Regolazione freno (ASC-02)");
            Open(phone, "Regolazione freno (ASC-02)", "[Regolazione freno (ASC-02) ]");
            phone.Type("Note", "Freno registrato");
            Open(phone, "Aggiungi", "[Regolazione freno (ASC-02) | Freno registrato]");
            // The stored work keeps family code ASC, code 02 and the typed note.
            lock (store) Assert.Equal(("ASC", "02", "Freno registrato"), (Visit(2).Works.Single().Famiglia.CodeFamiglia, Visit(2).Works.Single().Famiglia.Code, Visit(2).Works.Single().Note));
            phone.Back();

            Open(phone, "Allegati", "[Galleria]");
            Open(phone, "Galleria", "(Pick Photo)");
            phone.Tap("Pick Photo");
            // The same picture is handed to the gallery picker.
            phone.Photo(image);
            Assert.True(phone.WaitFor("Note", Long), phone.Screen());
            phone.Type("Note", "Quadro di manovra");
            Open(phone, "Aggiungi", "row: Quadro di manovra");
            // Only the first 40000 bytes of the stored document are compared with the file.
            lock (store) Assert.Equal(System.IO.File.ReadAllBytes(image), store.DocumentOf(Visit(2).Attachments.Single().DocumentId).Data.Take(40000));
            phone.Back();

            Open(phone, "Firma", "signature");
            // The signature reuses the picture, and the answered name becomes the signer.
            phone.Signature(image);
            phone.Answer("Giulia Verdi");
            Assert.True(phone.WaitFor("[OK | Firma]", Long), phone.Screen());
            // The Allegati entry now shows a count of 1.
            Assert.Contains("[1 | Allegati]", phone.Screen());
            WithTag(phone, "Termina", "IMP001", "Visita terminata");
            phone.Answer("Chiudi");
            var v = Visit(2);
            // With a signer set, ending succeeds and the visit becomes Eseguita, after which the
            // suspend action is gone.
            Assert.Equal((EnStatoVisitaManutenzione.Eseguita, "Giulia Verdi"), (v.State, v.Signer));
            // Unlike the attachment, the signature document is compared whole.
            lock (store) Assert.Equal(System.IO.File.ReadAllBytes(image), store.DocumentOf(v.SignatureDocumentId).Data);
            Assert.DoesNotContain("[Sospendi]", phone.Screen());
        }

        [Fact]
        public void Push_ForAVisit_ShowsItsSplash_ThenOpeningItShowsTheVisitsDetail()
        {
            // Saving the password and then leaving lets the push open the app without a new login.
            var phone = Started();
            phone.Tap("Salva Password");
            LogIn(phone, "tecnico", "tec123");
            Assert.True(phone.WaitFor("[Chiamate]", Long), phone.Screen());
            phone.Tap("Esci");
            // The payload names the visit by type code, elevator, today's date as yyyyMMdd and
            // company, separated by "|".
            phone.Push("Visita di manutenzione", "Visita ordinaria in Via Roma 1", "MAINTENANCE_DETAIL/TIPO:ORD|IMPIANTO:IMP001|DATA:" + DateTime.Today.ToString("yyyyMMdd") + "|COMPANY:DEMO");
            Assert.True(phone.WaitFor("[Apri:]", Long), phone.Screen());
            phone.Answer("open");
            Assert.True(phone.WaitFor("[Termina partecipazione]", Long), phone.Screen());
            Assert.Contains("Via Roma 1", phone.Screen());
            // Carriage returns are dropped so the label and the value on the next line match
            // whatever line endings the screen uses.
            Assert.Contains("Stato visita:\nIn esecuzione", phone.Screen().Replace("\r", ""));
        }
    }
}
