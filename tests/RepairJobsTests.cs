using System;
using System.IO;
using System.Linq;
using ElevAppServer;
using GaltaZa.Device;
using RenbeRex.ZenteniaMobile.Model;
using Xunit;

namespace GaltaZa.Tests
{
    /// <summary>The repairs (J11): the list, the detail and its state changes, notes, works and signature, creating one; and the rules they rest on.</summary>
    public class RepairJobsTests : JobTests
    {
        /// <summary>
        /// Logs in as the technician by default and opens the list from the side menu; waiting for
        /// the seeded first repair's row means the list has loaded before any test taps a row in
        /// it.
        /// </summary>
        Handset Repairs(string user = "tecnico", string password = "tec123")
        {
            var phone = LoggedIn(user, password);
            phone.Menu();
            phone.Tap("Riparazioni");
            Assert.True(phone.WaitFor("row: Da Eseguire | RIP- Riparazione ordinaria N. 1 del 06/05/2024", Long), phone.Screen());
            return phone;
        }

        /// <summary>
        /// The store is locked because the server's threads change it while the app calls in; tests
        /// keep the returned repair and read its fields again later, each time under the lock.
        /// </summary>
        Repair Repair(string id) { lock (store) return store.RepairOf(id); }

        [Fact]
        public void J11_Repair_StartSuspendResumeClose_CloseFirstSendsAUserWithoutUnloadWarehouseToTheUserPage()
        {
            // The list shows repairs in every state, each row with its state, type prefix, number
            // and date, and for some the elevator's code and address or a works line.
            var phone = Repairs();
            var screen = phone.Screen();
            Assert.Contains("row: Sospesa | URG- Riparazione urgente N. 1 del 08/05/2024 | IMP004 Via Dante 3", screen);
            Assert.Contains("row: Terminata | SOS- Sostituzione componenti N. 1", screen);
            Assert.Contains("Lavori | - Registrazione porte di piano", screen);

            // A repair is opened by its number and date; an Inizia button means it has not been
            // started yet.
            Open(phone, "N. 1 del 06/05/2024", "[Inizia]");
            Assert.Contains("RIP - Riparazione ordinaria N. 1 del 06/05/2024", phone.Screen());
            Assert.Contains("MI-ROMA-1", phone.Screen());
            var r = Repair("RIP-2024-001");

            // Each state change shows an alert, and only after OK do the buttons change; the store
            // is checked after each change, so a change the screen shows but the server did not
            // record fails here.
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("alert: Riparazione iniziata", Long), phone.Screen());
            phone.Answer("OK");
            Assert.True(phone.WaitFor("[Termina]", Long) && phone.Screen().Contains("[Sospendi]"), phone.Screen());
            lock (store) Assert.Equal(EnStatoRiparazione.Iniziata, r.State);

            phone.Tap("Sospendi");
            Assert.True(phone.WaitFor("alert: Riparazione sospesa", Long), phone.Screen());
            phone.Answer("OK");
            Assert.True(phone.WaitFor("[Riprendi]", Long), phone.Screen());
            lock (store) Assert.Equal(EnStatoRiparazione.Sospesa, r.State);
            phone.Tap("Riprendi");
            phone.Answer("OK");
            Assert.True(phone.WaitFor("[Termina]", Long), phone.Screen());
            lock (store) Assert.Equal(EnStatoRiparazione.Iniziata, r.State);

            // The first close is refused because this user has no unload warehouse set; answering
            // with the settings button opens the user page, and the repair stays started.
            phone.Tap("Termina");
            Assert.True(phone.WaitFor("Inserire il codice magazzino di scarico da impostazione utente", Long), phone.Screen());
            phone.Answer("Impostazioni utente");
            Assert.True(phone.WaitFor("Magazzino per scarico", Long), phone.Screen());
            lock (store) Assert.Equal(EnStatoRiparazione.Iniziata, r.State);
            // The search lists the warehouses; the one picked is stored by its code, which the
            // close below sends as UnloadWarehouse "2".
            phone.Tap("image ico_search.png");
            Assert.True(phone.WaitFor("row: 2-Furgone Mario Rossi", Long), phone.Screen());
            phone.Tap("Furgone");
            phone.Back();
            Assert.True(phone.WaitFor("[Termina]", Long), phone.Screen());

            phone.Tap("Termina");
            Assert.True(phone.WaitFor("alert: Riparazione terminata", Long), phone.Screen());
            phone.Answer("OK");
            lock (store) Assert.True(r.State == EnStatoRiparazione.Terminata && r.UnloadWarehouse == "2" && r.Ended != null);
            // Once closed, the detail offers neither start nor resume.
            Assert.DoesNotContain("[Inizia]", phone.Screen());
            Assert.DoesNotContain("[Riprendi]", phone.Screen());
            phone.Back();
            // Back on the list, the same repair now shows as ended.
            Assert.True(phone.WaitFor("row: Terminata | RIP- Riparazione ordinaria N. 1 del 06/05/2024", Long), phone.Screen());
        }

        [Fact]
        public void J11_Repair_NoteIsAddedToTheNotes()
        {
            var phone = Repairs();
            // Repair N. 2 is already started, which is why the detail shows Sospendi.
            Open(phone, "N. 2 del 07/05/2024", "[Sospendi]");
            Open(phone, "Note", "Nota da aggiungere");
            Assert.Contains("Porta di piano rumorosa", phone.Screen());
            phone.Type("Nota da aggiungere", "Sostituito rullo porta");
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("Sostituito rullo porta", Long), phone.Screen());
            // The new note is appended to the existing one after a newline, not put in its place.
            lock (store) Assert.Equal("Porta di piano rumorosa\nSostituito rullo porta", Repair("RIP-2024-002").Note);
            phone.Back();
            Assert.True(phone.WaitFor("[Sospendi]", Long), phone.Screen());
            Assert.Contains("Sostituito rullo porta", phone.Screen());
        }

        [Fact]
        public void J11_Repair_WorksAreAddedEditedAndDeleted()
        {
            var phone = Repairs();
            Open(phone, "N. 2 del 07/05/2024", "[Sospendi]");
            // The works page opens on the single seeded work and its note.
            Open(phone, "Lavori eseguiti", "Registrazione porte di piano | Piano terra");
            Open(phone, "Aggiungi", "AGGIUNTA LAVORO ESEGUITO");
            phone.Tap("image ico_search.png");
            Assert.True(phone.WaitFor("row: Regolazione freno (ASC-02)", Long), phone.Screen());
            phone.Tap("Regolazione freno");
            phone.Type("Note", "Freno registrato");
            // The added work takes the next sequence number, 2 after the seeded 1, and the family
            // and component codes come from the picked row's "(ASC-02)".
            phone.Tap("Aggiungi");
            Assert.True(phone.WaitFor("[Regolazione freno (ASC-02) | Freno registrato]", Long), phone.Screen());
            // The works list is read once and checked again after the edit and the delete, so
            // these checks see the changes only as that same list is changed.
            var works = Repair("RIP-2024-002").Works;
            lock (store) Assert.Contains(works, w => w.Sequenza == 2 && w.FamigliaComponente == "ASC" && w.CodiceComponente == "02" && w.Note == "Freno registrato");

            Open(phone, "Registrazione porte di piano", "[Elimina]");
            phone.Type("Note", "Piani terra e primo");
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("Registrazione porte di piano | Piani terra e primo", Long), phone.Screen());
            // Editing the seeded work changes its note and keeps its sequence and component codes.
            lock (store) Assert.Contains(works, w => w.Sequenza == 1 && w.FamigliaComponente == "POR" && w.CodiceComponente == "01" && w.Note == "Piani terra e primo");

            Open(phone, "Regolazione freno", "[Elimina]");
            phone.Tap("Elimina");
            Assert.True(phone.WaitFor("[Aggiungi]", Long), phone.Screen());
            Assert.DoesNotContain("Regolazione freno", phone.Screen());
            // After deleting the added work, only the seeded one with sequence 1 remains.
            lock (store) Assert.Equal(1, Assert.Single(works).Sequenza);
        }

        [Fact]
        public void J11_Repair_AWorkWithPlaceholders_IsFilledInOnTheSubstitutionPageWhenSaved()
        {
            // The seeded work's description gets a "$$" placeholder before login, so the app loads
            // it that way.
            lock (store) Repair("RIP-2024-002").Works.Single().DescrizioneSintetica = "Sostituzione di $$ pattini porta";
            var phone = Repairs();
            Open(phone, "N. 2 del 07/05/2024", "[Sospendi]");
            Open(phone, "Lavori eseguiti", "Sostituzione di $$ pattini porta | Piano terra");
            Open(phone, "pattini porta", "[Elimina]");
            // Saving a work whose description has "$$" opens the substitution page, with a field
            // labelled "$$:" for the placeholder.
            Open(phone, "Salva", "$$:");
            phone.Type("1", "12");
            // With 12 typed in the first field, the page shows the description filled in,
            // "Sostituzione di 12 pattini porta".
            Open(phone, "Sostituzione", "[Sostituzione di 12 pattini porta]");
            Open(phone, "Salva", "Sostituzione di 12 pattini porta | Piano terra");
            // Only the description changes; the family and component codes stay "POR" and "01".
            lock (store) Assert.Equal(("POR", "01", "Sostituzione di 12 pattini porta"), Repair("RIP-2024-002").Works.Select(w => (w.FamigliaComponente, w.CodiceComponente, w.DescrizioneSintetica)).Single());
        }

        [Fact]
        public void J11_Repair_CustomersSignatureIsStoredWithTheSigner()
        {
            var image = Image();
            var phone = Repairs();
            Open(phone, "N. 2 del 07/05/2024", "[Firma]");
            phone.Tap("Firma");
            // The signature pad hands over the test image, and the next prompt takes the signer's
            // name.
            phone.Signature(image);
            phone.Answer("Giulia Verdi");
            Assert.True(phone.WaitFor("[Sospendi]", Long), phone.Screen());
            // The loading page must be gone once the detail is back, so the upload has finished
            // before the store is checked.
            Assert.DoesNotContain("LoadingPage", phone.Screen());
            var r = Repair("RIP-2024-002");
            // The stored document must equal the image file byte for byte, so every upload chunk
            // has arrived in order.
            lock (store) Assert.True(r.Signer == "Giulia Verdi" && store.DocumentOf(r.SignatureDocument).Data.SequenceEqual(File.ReadAllBytes(image)));
            phone.Back();
            // Reopened from the list, the detail marks the signature as done.
            Open(phone, "N. 2 del 07/05/2024", "[OK | Firma]");
        }

        [Fact]
        public void J11_Repair_CreatedFromTheListAndFromTheElevatorCard_TheListShowsIt()
        {
            var phone = Repairs();
            Open(phone, "Nuova Riparazione", "Creazione riparazione");
            // Saving with no type chosen is refused with a message, and Cancel keeps the form
            // open.
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("non è stato indicato il tipo documento di riparazione", Long), phone.Screen());
            phone.Answer("Cancel");
            // Fields are tapped by their number: 2 picks the elevator, 4 the repair type.
            phone.Tap("2");
            Assert.True(phone.WaitFor("row: Piazza Garibaldi 7 - 20121 Milano (MI) (MI-GARIBALDI-7)", Long), phone.Screen());
            phone.Tap("MI-GARIBALDI-7");
            phone.Tap("4");
            Assert.True(phone.WaitFor("row: Riparazione urgente", Long), phone.Screen());
            phone.Tap("Riparazione urgente");
            // Before saving the store still holds its 5 seeded repairs, so nothing is created
            // until Salva.
            lock (store) Assert.Equal(5, store.Repairs.Count);
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("Creazione eseguita con esito positivo", Long), phone.Screen());
            phone.Answer("Cancel");
            Assert.True(phone.WaitFor("row: Da Eseguire | URG- Riparazione urgente N. 2", Long), phone.Screen());
            // The new repair is numbered 2 because the seed already has urgent repair N. 1; it
            // goes to this user's technician code and starts active, which the list shows as Da
            // Eseguire.
            lock (store) Assert.Contains(store.Repairs, x => x.ElevatorCode == "IMP003" && x.Type == "URG" && x.Number == 2 && x.Technician == "T01" && x.State == EnStatoRiparazione.Attiva);

            phone.Menu();
            phone.Tap("Impianti");
            Assert.True(phone.WaitFor("row: Impianto: IMP004", Long), phone.Screen());
            Open(phone, "Impianto: IMP004", "CREA RIPARAZIONE");
            // Created from the elevator card, the form comes filled with that elevator's address,
            // so only the type must be chosen.
            Open(phone, "CREA RIPARAZIONE", "Creazione riparazione");
            Assert.Contains("Via Dante 3 - 20900 Monza (MB)", phone.Screen());
            phone.Tap("image ico_search.png");
            Assert.True(phone.WaitFor("row: Sostituzione componenti", Long), phone.Screen());
            phone.Tap("Sostituzione componenti");
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("Creazione eseguita con esito positivo", Long), phone.Screen());
            // This one is numbered 2 as well, after the seeded substitution N. 1.
            lock (store) Assert.Contains(store.Repairs, x => x.ElevatorCode == "IMP004" && x.Type == "SOS" && x.Number == 2);
        }

        [Fact]
        public void J11_Repair_IconMenuItemsOpenTheirPages_AssignRefusedOnceStarted()
        {
            var phone = Repairs();
            Open(phone, "N. 2 del 07/05/2024", "[Sospendi]");
            // Each icon menu item is paired with text its page shows; after each one, Back must
            // return to the same started repair.
            foreach (var (item, page) in new[] { ("Dettagli Impianto", "Anagrafica Impianto"), ("Preventivi", "Preventivi/Ordini Impianto"), ("Post-IT", "Post It-Impianto"),
                ("Tempi", "ModalPage: Tempi"), ("Storico Interventi", "Storico interventi"), ("Partecipanti", "ModalPage: Partecipanti"),
                ("Materiali Utilizzati", "ModalPage: Materiali utilizzati"), ("Fermo Impianto", "Fermo impianto"), ("Lavori eseguiti", "Registrazione porte di piano | Piano terra") })
            {
                Open(phone, item, page);
                phone.Back();
                Assert.True(phone.WaitFor("[Sospendi]", Long), phone.Screen());
            }
            phone.Tap("Assegna a tecnico");
            // Repair N. 2 is already started, so assigning it to a technician is refused.
            Assert.True(phone.WaitFor("Non è possibile assegnare la una riparazione già iniziata", Long), phone.Screen());
        }

        [Fact]
        public void Participant_EndsTheirParticipation_ThenOnlyTakesItUpAgain()
        {
            var phone = Repairs();
            // In repair N. 3 this user is a participant, so the detail offers ending the
            // participation as well as suspending.
            Open(phone, "N. 3 del 09/05/2024", "[Termina partecipazione]");
            Assert.Contains("[Sospendi]", phone.Screen());
            phone.Tap("Termina partecipazione");
            Assert.True(phone.WaitFor("alert: Partecipazione terminata", Long), phone.Screen());
            phone.Answer("Chiudi");
            // Once the participation ends, only resuming is offered, while the repair itself stays
            // started.
            Assert.True(phone.WaitFor("[Riprendi]", Long), phone.Screen());
            var screen = phone.Screen();
            Assert.DoesNotContain("[Sospendi]", screen);
            Assert.DoesNotContain("[Termina", screen);
            var r = Repair("RIP-2024-003");
            lock (store) Assert.True(r.ParticipantOf("T01").Ended && r.State == EnStatoRiparazione.Iniziata);

            // Resuming takes up the participation again and clears its end mark.
            phone.Tap("Riprendi");
            phone.Answer("OK");
            Assert.True(phone.WaitFor("[Termina partecipazione]", Long), phone.Screen());
            lock (store) Assert.False(r.ParticipantOf("T01").Ended);
        }

        [Fact]
        public void Close_WithAnUnloadWarehouseThatNoLongerExists_IsStoppedBeforeSending()
        {
            // Sets this user's unload-warehouse parameter to "9", so closing has a warehouse code
            // that the test name says no longer exists.
            lock (store) store.DeviceParameters.Add(new RenbeRex.ElevApp.Model.DeviceParameter { Id = 99, Name = "MagazzinoPerScarico", Funcion = "Utente", Value = "9" });
            var phone = Repairs();
            Open(phone, "N. 2 del 07/05/2024", "[Termina]");
            phone.Tap("Termina");
            // The close is stopped on the phone with a message, and the repair is still started in
            // the store.
            Assert.True(phone.WaitFor("Magazzino non utilizzabile", Long), phone.Screen());
            lock (store) Assert.Equal(EnStatoRiparazione.Iniziata, Repair("RIP-2024-002").State);
        }
    }
}
