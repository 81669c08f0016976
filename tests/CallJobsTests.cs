/*
 * Drives a simulated handset through the app's call pages as the seeded user tecnico (resource
 * T01), and checks both the screen text and the server's Store. Most tests open a call through
 * Detail, then tap buttons, answer dialogs and present NFC tags, and assert the call's and the
 * resource's states in the store afterwards. Some tests first change the store under its lock: a
 * password, a module, device parameters or a signature document. The push tests log in with a
 * saved password, leave the app and push call 2024/15, then open it from the splash, online or
 * from the phone's own copy.
 */
using System;
using System.IO;
using System.Linq;
using ElevAppServer;
using GaltaZa.Device;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;
using Xunit;

namespace GaltaZa.Tests
{
    /// <summary>The call jobs (J4-J7, J9, J10, a push for a call, and a pushed call kept on the phone), as tecnico on the seed's calls 2024/12-16.</summary>
    public class CallJobsTests : JobTests
    {
        /// <summary>
        /// Path of the image file that serves as photo, signature and stored document; the tests
        /// compare its bytes, read with File.ReadAllBytes, with what the store holds.
        /// </summary>
        readonly string image;

        /// <summary>
        /// xUnit builds a new instance for each test, so the NFC reset and a fresh image path come
        /// before every test.
        /// </summary>
        public CallJobsTests()
        {
            // A new process on a phone starts with no NFC confirmation; here one test's tag would last into the next.
            RenbeRex.GaltaZa.BL.Pages.Elevamobile.Page_NFC_Conferma.dataUltimaLettura = null;
            image = Image();
        }

        /// <summary>
        /// Waits for the field before typing, so a field that appears only after a page loads is
        /// not missed; on timeout the assertion fails with the screen dump as its message.
        /// </summary>
        static void Type(Handset phone, string field, string text)
        {
            Assert.True(phone.WaitFor(field, Long), phone.Screen());
            phone.Type(field, text);
        }

        /// <summary>
        /// Fetches seed call DEMO 2024/number under the store's lock, so the lookup does not
        /// interleave with other holders of that lock.
        /// </summary>
        Call CallOf(int number) { lock (store) return store.CallOf("DEMO", 2024, number); }

        // The call's detail, opened from the list of the user's calls (from the home page, or from the list).
        Handset Detail(string row, Handset phone = null)
        {
            // With no phone, logs in fresh and opens the call list; a phone passed in must already
            // be on that list, as after the Back in the return step of J6.
            if (phone == null)
            {
                phone = LoggedIn("tecnico", "tec123");
                Tap(phone, "Chiamate");
            }
            // The list counts as loaded once a row showing Restituita is on screen; tapping before
            // then could miss the row.
            Assert.True(phone.WaitFor("row: Restituita", Long), phone.Screen());
            Tap(phone, row);
            // This heading marks the detail page, so each caller starts on a loaded detail.
            Assert.True(phone.WaitFor("Stato generale chiamata", Long), phone.Screen());
            return phone;
        }

        [Fact]
        public void J4_TheListShowsTheUsersCalls_TappingOneOpensItsDetail()
        {
            // Call 15 is still Assegnata, so the detail offers Accetta and Restituisci and shows
            // zero works.
            var phone = Detail("Cabina ferma al terzo piano");
            var screen = phone.Screen();
            Assert.Contains("Assegnata", screen);
            Assert.Contains("Anna Bianchi", screen);
            Assert.Contains("[Accetta]", screen);
            Assert.Contains("[Restituisci]", screen);
            Assert.Contains("[0 | Lavori eseguiti]", screen);
            phone.Back();
            Assert.True(phone.WaitFor("row: Sospesa | Note sospensione: In attesa del ricambio", Long), phone.Screen());
            // Via Manzoni is listed among the elevators in J5 but must not show among this user's
            // calls.
            Assert.DoesNotContain("Via Manzoni", phone.Screen());
        }

        [Fact]
        public void J4_WithTheWebDetailModule_TheCallOpensInTheBrowser_ThePasswordEncodedInItsAddress()
        {
            // The password gets & and #, which must be percent-encoded in the address; module 97
            // with value 1 is added to both the company and the user so that Store.ModulesOf gives
            // it to the user.
            lock (store)
            {
                var user = store.Users.Single(u => u.Username == "tecnico");
                user.Password = "tec&123#";
                user.Modules.Add("97");
                store.Modules.Add(new Modulo { Codice = "97", TipoValore = 3, Valore = "1" });
            }
            // The app holds the password only when "Salva Password" is on.
            var phone = Started();
            phone.Tap("Salva Password");
            LogIn(phone, "tecnico", "tec&123#");
            Tap(phone, "Chiamate");
            Tap(phone, "Cabina ferma al terzo piano");
            // Worked example: "tec&123#" becomes "tec%26123%23", while the company name keeps its
            // space. The match stops at CN= because the call number follows it.
            See(phone, "autoLogin.aspx?DITTA=ASCENSORI DEMO&USERNAME=tecnico&PASSWORD=tec%26123%23&CA=2024&CN=");
        }

        [Fact]
        public void J5_CreateACall_TheReasonIsRequired_ThenItIsSavedAndListed()
        {
            var phone = LoggedIn("tecnico", "tec123");
            Tap(phone, "Chiamate");
            Tap(phone, "Nuova Chiamata");
            Assert.True(phone.WaitFor("Creazione chiamata", Long), phone.Screen());
            // Saving an empty form must stop at the required-reason message, closed with Chiudi
            // before the form is filled.
            Tap(phone, "Salva");
            Assert.True(phone.WaitFor("Motivazione obbligatoria", Long), phone.Screen());
            phone.Answer("Chiudi");
            Tap(phone, "Impianto");
            Assert.True(phone.WaitFor("row: Via Manzoni", Long), phone.Screen());
            // Typing Monza in field 1 filters the elevators: Via Manzoni drops out and Via Dante 3
            // stays.
            Type(phone, "1", "Monza");
            Assert.DoesNotContain("Via Manzoni", phone.Screen());
            Tap(phone, "Via Dante 3");
            Tap(phone, "Voce apertura");
            Assert.True(phone.WaitFor("row: Rumorosità", Long), phone.Screen());
            Tap(phone, "Rumorosità");
            Type(phone, "Richiedente", "Sig. Neri");
            Type(phone, "Note apertura", "Rumore in discesa");
            Tap(phone, "Salva");
            Assert.True(phone.WaitFor("Impianto MB-DANTE-3", Long), phone.Screen());
            phone.Answer("Chiudi");
            Assert.True(phone.WaitFor("Rumorosità - Rumore in discesa", Long), phone.Screen());
            lock (store)
            {
                var call = store.Calls.Single(c => c.Requester == "Sig. Neri");
                // The saved call must carry elevator IMP004, reason RUM, assignee T01 and state
                // Assegnata.
                Assert.Equal(("IMP004", "RUM", "T01", EnStatoChiamata.Assegnata), (call.ElevatorCode, call.ReasonCode, call.Assigned, call.State));
            }
        }

        [Fact]
        public void J6_AcceptThenStart_TheElevatorsTagConfirms_AnotherIsRefused_AndNoCloseWithoutWorks()
        {
            var phone = Detail("Cabina ferma al terzo piano");
            Tap(phone, "Accetta");
            Assert.True(phone.WaitFor("Accettata", Long), phone.Screen());
            Assert.DoesNotContain("[Accetta]", phone.Screen());
            // Accepting moves call 15 to Accettata on the server, not just on screen.
            Assert.Equal(EnStatoChiamata.Accettata, CallOf(15).State);

            Tap(phone, "Inizia");
            Assert.True(phone.WaitFor("AVVICINARE LO SMARTPHONE AL TAG NFC", Long), phone.Screen());
            // A tag naming IMP002 is refused for call 15, and the call stays Accettata.
            phone.Nfc("04A1B2C4", "mime", "IMP002");
            Assert.True(phone.WaitFor("Impianto diverso da quello richiesto", Long), phone.Screen());
            phone.Answer("chiudi");
            Assert.Equal(EnStatoChiamata.Accettata, CallOf(15).State);

            // The tag for IMP001, the elevator of call 15, is accepted and leads to the arrival
            // details.
            WithTag(phone, "Inizia", "IMP001");
            Assert.True(phone.WaitFor("Aggiunta dettagli alla apertura", Long), phone.Screen());
            Type(phone, "Descrizione", "Porte aperte al piano");
            Tap(phone, "Condizione impianto");
            Tap(phone, "Impianto fermo");
            Tap(phone, "Motivazione");
            Tap(phone, "Atto vandalico");
            Tap(phone, "Inizia");
            Assert.True(phone.WaitFor("Chiamata iniziata", Long), phone.Screen());
            phone.Answer("Chiudi");
            Assert.Contains("[Termina partecipazione]", phone.Screen());
            var call = CallOf(15);
            // Starting stores the condition and reason codes behind the picked labels (FER, VAN)
            // and the typed description, and sets the T01 resource to Avviata.
            lock (store) Assert.Equal((EnStatoChiamata.Avviata, "FER", "VAN", "Porte aperte al piano", EnStatoChiamataRisorsa.Avviata),
                (call.State, call.ArrivalCondition, call.ArrivalConditionReason, call.ArrivalDescription, call.ResourceOf("T01").State));

            Tap(phone, "Termina");
            // Closing with no work is refused by the app, and the call stays Avviata on the
            // server.
            Assert.True(phone.WaitFor("Inserire almeno un lavoro", Long), phone.Screen());
            Assert.Equal(EnStatoChiamata.Avviata, CallOf(15).State);
        }

        [Fact]
        public void J6_SuspendNeedsItsReason_ResumeWithTheTag_EndOwnPartThenRejoin_AndReturnAnother()
        {
            var phone = Detail("Si ferma tra i piani");
            Tap(phone, "Sospendi");
            Assert.True(phone.WaitFor("AVVICINARE LO SMARTPHONE AL TAG NFC", Long), phone.Screen());
            // The NFC check is skipped here, so the suspension form opens without a tag.
            Tap(phone, "Salta conferma");
            Assert.True(phone.WaitFor("Descrizione sospensione", Long), phone.Screen());
            Tap(phone, "Sospendi Chiamata");
            // Suspending without a description brings up this message; Cancel leaves call 14
            // Avviata.
            Assert.True(phone.WaitFor("Inserire la motivazione della chiusura della chiamata", Long), phone.Screen());
            phone.Answer("Cancel");
            Assert.Equal(EnStatoChiamata.Avviata, CallOf(14).State);
            Type(phone, "Descrizione sospensione", "Manca il ricambio");
            Tap(phone, "Sospendi Chiamata");
            Assert.True(phone.WaitFor("Chiamata sospesa", Long), phone.Screen());
            phone.Answer("Chiudi");
            lock (store) Assert.Equal((EnStatoChiamata.Sospesa, "Manca il ricambio"), (CallOf(14).State, CallOf(14).SuspensionNotes));

            // Resuming needs the tag of call 14's elevator, IMP002.
            WithTag(phone, "Riprendi", "IMP002");
            Assert.True(phone.WaitFor("[Termina partecipazione]", Long), phone.Screen());
            Assert.Equal(EnStatoChiamata.Avviata, CallOf(14).State);
            // The tag read a moment ago still confirms the elevator: no new check.
            Tap(phone, "Termina partecipazione");
            Assert.True(phone.WaitFor("Partecipazione chiamata terminata", Long), phone.Screen());
            phone.Answer("Chiudi");
            // Ending only T01's part leaves the call Avviata while T01's resource is Terminata;
            // the detail then offers Inizia again and hides Sospendi.
            lock (store) Assert.Equal((EnStatoChiamata.Avviata, EnStatoChiamataRisorsa.Terminata), (CallOf(14).State, CallOf(14).ResourceOf("T01").State));
            Assert.True(phone.WaitFor("[Inizia]", Long), phone.Screen());
            Assert.DoesNotContain("[Sospendi]", phone.Screen());
            Tap(phone, "Inizia");
            Assert.True(phone.WaitFor("Aggiunta dettagli alla apertura", Long), phone.Screen());
            Tap(phone, "Inizia");
            Assert.True(phone.WaitFor("Chiamata iniziata", Long), phone.Screen());
            // Rejoining puts T01's resource back to Avviata.
            lock (store) Assert.Equal(EnStatoChiamataRisorsa.Avviata, CallOf(14).ResourceOf("T01").State);

            phone.Answer("Chiudi");
            phone.Back();
            Detail("Porte non si chiudono", phone);
            Tap(phone, "Restituisci");
            Assert.True(phone.WaitFor("Motivo restituzione", Long), phone.Screen());
            Type(phone, "1", "Non di mia competenza");
            Tap(phone, "Restituisci Chiamata");
            Assert.True(phone.WaitFor("Chiamata restituita", Long), phone.Screen());
            // Returning call 16 stores Restituita and the reason typed in field 1.
            lock (store) Assert.Equal((EnStatoChiamata.Restituita, "Non di mia competenza"), (CallOf(16).State, CallOf(16).ReturnNotes));
        }

        [Fact]
        public void J6_CloseAsksForTheUnloadWarehouse_TheUserPageSetsIt_ThenTheCallCloses()
        {
            // Call 14 gets a signer and a stored signature document before the phone opens it;
            // Length is set to 40000.
            lock (store)
            {
                store.Documents.Add(new StoredDocument { Id = "firma14", Data = File.ReadAllBytes(image), Length = 40000 });
                CallOf(14).Signer = "Giulia Verdi";
                CallOf(14).SignatureDocumentId = "firma14";
            }
            var phone = Detail("Si ferma tra i piani");
            WithTag(phone, "Termina", "IMP002");
            // Closing needs an unload warehouse. Answering Impostazioni utente opens the user
            // page, where one can be picked; the call stays Avviata until Termina is tapped again.
            Assert.True(phone.WaitFor("Inserire il codice magazzino di scarico", Long), phone.Screen());
            phone.Answer("Impostazioni utente");
            Assert.True(phone.WaitFor("Magazzino per scarico", Long), phone.Screen());
            Tap(phone, "Magazzino per scarico");
            Assert.True(phone.WaitFor("row: 2-Furgone", Long), phone.Screen());
            Tap(phone, "Furgone");
            phone.Back();
            Assert.Equal(EnStatoChiamata.Avviata, CallOf(14).State);

            Tap(phone, "Termina");
            Assert.True(phone.WaitFor("Chiamata terminata", Long), phone.Screen());
            // Picking row 2-Furgone stores UnloadWarehouse "2", the part before the dash.
            lock (store) Assert.Equal((EnStatoChiamata.Terminata, "2"), (CallOf(14).State, CallOf(14).UnloadWarehouse));
        }

        [Fact]
        public void J7_Works_AddedWithTheirSubstitution_EditedAndDeleted()
        {
            var phone = Detail("Si ferma tra i piani");
            Tap(phone, "Lavori eseguiti");
            // Call 14 already has the brake-adjustment work with its note.
            Assert.True(phone.WaitFor("[Regolazione freno (ASC-02) | Freno registrato]", Long), phone.Screen());
            Tap(phone, "Aggiungi");
            Tap(phone, "Lavoro");
            Assert.True(phone.WaitFor("row: Sostituzione funi", Long), phone.Screen());
            Tap(phone, "pattini");
            // The $$: prompt asks for the quantity. Worked example: 12 for pattini porta gives the
            // line "Sostituzione di 12 pattini porta", and the note is appended after a bar.
            Assert.True(phone.WaitFor("$$:", Long), phone.Screen());
            Type(phone, "1", "12");
            Tap(phone, "Sostituzione");
            Assert.True(phone.WaitFor("[Sostituzione di 12 pattini porta]", Long), phone.Screen());
            Type(phone, "Note", "lato nord");
            Tap(phone, "Aggiungi");
            Assert.True(phone.WaitFor("[Sostituzione di 12 pattini porta | lato nord]", Long), phone.Screen());

            Tap(phone, "Regolazione freno");
            Assert.True(phone.WaitFor("[Elimina]", Long), phone.Screen());
            Type(phone, "Note", "Freno registrato di nuovo");
            Tap(phone, "Salva");
            Assert.True(phone.WaitFor("Freno registrato di nuovo", Long), phone.Screen());
            Tap(phone, "pattini porta");
            Assert.True(phone.WaitFor("[Elimina]", Long), phone.Screen());
            Type(phone, "Note", "lato sud");
            Tap(phone, "Salva");
            Assert.True(phone.WaitFor("[Sostituzione di 12 pattini porta | lato sud]", Long), phone.Screen());
            Tap(phone, "pattini porta");
            Tap(phone, "Elimina");
            Assert.True(Gone(phone, "pattini"), phone.Screen());
            // After the edits and the delete, only the brake work is left in the store, with its
            // new note.
            lock (store) Assert.Equal("Freno registrato di nuovo", CallOf(14).Works.Single().Note);

            phone.Back();
            // Back on the detail, the works count shows 1.
            Assert.True(phone.WaitFor("[1 | Lavori eseguiti]", Long), phone.Screen());
        }

        [Fact]
        public void J9_Attachments_APhotoIsUploaded_ItsNoteEdited_ThenDeleted()
        {
            var phone = Detail("Si ferma tra i piani");
            Tap(phone, "Allegati");
            Tap(phone, "Galleria");
            Tap(phone, "Pick Photo");
            // The picked photo is the test image; its note is typed before Aggiungi.
            phone.Photo(image);
            Assert.True(phone.WaitFor("[Aggiungi]", Long), phone.Screen());
            Type(phone, "Note", "Targa impianto");
            Tap(phone, "Aggiungi");
            Assert.True(phone.WaitFor("row: Targa impianto", Long), phone.Screen());
            lock (store)
            {
                var attached = CallOf(14).Attachments.Single();
                Assert.Equal("Targa impianto", attached.Note);
                // Compares the image's bytes with the first 40000 bytes of the stored document.
                Assert.Equal(File.ReadAllBytes(image), store.DocumentOf(attached.DocumentId).Data.Take(40000));
            }

            Tap(phone, "ico_edit");
            Type(phone, "Note", "Targa lato scala");
            Tap(phone, "Salva");
            Assert.True(phone.WaitFor("row: Targa lato scala", Long), phone.Screen());
            Tap(phone, "ico_edit");
            Tap(phone, "Elimina");
            Assert.True(Gone(phone, "Targa"), phone.Screen());
            // Deleting from the edit page leaves call 14 with no attachments.
            lock (store) Assert.Empty(CallOf(14).Attachments);
        }

        [Fact]
        public void J10_TheCustomerSigns_TheSignerIsTypedOnThePhone_TheStoreHoldsBoth()
        {
            var phone = Detail("Si ferma tra i piani");
            Tap(phone, "Firma");
            phone.Signature(image);
            // The signature is drawn from the image file, then the signer's name is typed in the
            // prompt that follows.
            phone.Answer("Giulia Verdi");
            Assert.True(phone.WaitFor("[OK | Firma]", Long), phone.Screen());
            // No LoadingPage may be left on screen once the signature is saved.
            Assert.DoesNotContain("LoadingPage", phone.Screen());
            lock (store)
            {
                Assert.Equal("Giulia Verdi", CallOf(14).Signer);
                // The store must hold the signer and a document whose bytes equal the image.
                Assert.Equal(File.ReadAllBytes(image), store.DocumentOf(CallOf(14).SignatureDocumentId).Data);
            }
        }

        // The technician saved the password and left the app; then call 2024/15 is pushed to the phone.
        Handset CallPushedAfterExit()
        {
            var phone = Started();
            // Salva Password is tapped before logging in, then the user leaves the app with Esci.
            Tap(phone, "Salva Password");
            LogIn(phone, "tecnico", "tec123");
            Assert.True(phone.WaitFor("[Chiamate]", Long), phone.Screen());
            Tap(phone, "Esci");
            // The payload names the call by PROG 15 and ANNO 2024, matching the 2024/15 in the
            // text, plus company DEMO and the elevator address.
            phone.Push("Chiamata assegnata", "Ti è stata assegnata la chiamata 2024/15", "CALL_DETAIL/PROG:15|ANNO:2024|COMPANYCODE:DEMO|ELEVATOR_ADDRESS:Via Roma 1");
            return phone;
        }

        [Fact]
        public void Push_ForACall_ShowsItsSplash_ThenOpeningItShowsTheCallsDetail()
        {
            var phone = CallPushedAfterExit();
            // The splash shows Apri: and the pushed text; answering open leads to call 15's
            // detail.
            Assert.True(phone.WaitFor("[Apri:]", Long), phone.Screen());
            Assert.Contains("Ti è stata assegnata la chiamata 2024/15", phone.Screen());
            phone.Answer("open");
            Assert.True(phone.WaitFor("Cabina ferma al terzo piano", Long), phone.Screen());
            Assert.Contains("[Accetta]", phone.Screen());
        }

        [Fact]
        public void Push_TheSplashsOwnApri_OpensTheCallsDetail_OnTheAppItLoaded()
        {
            var phone = CallPushedAfterExit();
            Tap(phone, "Apri:");
            Assert.True(phone.WaitFor("Cabina ferma al terzo piano", Long), phone.Screen());
            Tap(phone, "Accetta");
            Assert.True(phone.WaitFor("Accettata", Long), phone.Screen());
            // The tap goes through to the server: call 15 becomes Accettata.
            Assert.Equal(EnStatoChiamata.Accettata, CallOf(15).State);
        }

        // The phone keeps its calls (cache and disconnected mode on); call 2024/15 is opened from its push.
        Handset CachedCallOpened()
        {
            lock (store)
            {
                // Rows with no DeviceId are defaults for every device; both parameters are set to
                // 1 for function GetImpianto.
                store.DeviceParameters.Add(new DeviceParameter { Id = 90, Name = "UsaCache", Funcion = "GetImpianto", Value = "1" });
                store.DeviceParameters.Add(new DeviceParameter { Id = 91, Name = "UsaDisconesso_Chiamate", Funcion = "GetImpianto", Value = "1" });
            }
            var phone = CallPushedAfterExit();
            Tap(phone, "Apri:");
            // The detail is opened online first, so the phone holds its copy before the sessions
            // end.
            See(phone, "[Accetta]");
            return phone;
        }

        [Fact]
        public void Cached_TheDetailRefusedOnceTheSessionEnds_ThePostItsOpenOnThePhonesCopy()
        {
            var phone = CachedCallOpened();
            // After EndSessions, Post-IT still opens from the phone's copy with no errors
            // recorded.
            EndSessions();
            Tap(phone, "Post-IT");
            See(phone, "[Aggiungi]");
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void Disconnected_AcceptRefusedOnceTheSessionEnds_TheCallIsMarkedOnThePhone()
        {
            var phone = CachedCallOpened();
            EndSessions();
            Tap(phone, "Accetta");
            // The phone marks the call InAttesaDiInizio while the server's call stays Assegnata,
            // and no error is recorded.
            See(phone, "InAttesaDiInizio");
            Assert.Empty(phone.Errors);
            Assert.Equal(EnStatoChiamata.Assegnata, CallOf(15).State);
        }
    }
}
