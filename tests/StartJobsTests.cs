/*
 * Drives the start of the app on a simulated handset: the version check, log-in and log-out, the
 * home page and side menu per user, notifications, the safety declaration, settings and the user
 * and info pages. Each test begins from Started or LoggedIn, acts through taps and typed text,
 * waits for screen text with the Long timeout, then checks what the store holds for devices,
 * users, notifications and device parameters.
 */
using System;
using System.IO;
using System.Linq;
using GaltaZa.Device;
using Xunit;

namespace GaltaZa.Tests
{
    /// <summary>The jobs of the start (J1-J3, J34-J38).</summary>
    public class StartJobsTests : JobTests
    {
        [Fact]
        public void J1_VersionCheck_OptionalUpdateMayContinue_ForcedOneMayNot()
        {
            // With Newest above the handset's version, 1.0 as the device record shows at the end,
            // the update page offers a download and a way on to the login page.
            store.Versions[0].Newest = "1.1";
            var phone = Started("Aggiorna GaltaZa");
            Assert.Contains("(Scarica)", phone.Screen());
            phone.Tap("Continua con questa versione");
            Assert.True(phone.WaitFor("== LoginPage", Long), phone.Screen());

            // Raising Required as well makes the update forced, so the continue choice is gone.
            store.Versions[0].Required = "1.1";
            phone = Started("Aggiorna GaltaZa");
            Assert.Contains("(Scarica)", phone.Screen());
            Assert.DoesNotContain("Continua con questa versione", phone.Screen());
            // The device record keeps AppVersion 1.0, so only the store's version entry was
            // raised.
            Assert.Equal("1.0", store.Devices.Values.Single().AppVersion);
        }

        [Fact]
        public void J2_LogIn_WrongPasswordRefused_ThenLogOutAndExit()
        {
            var phone = Started();
            LogIn(phone, "tecnico", "sbagliata");
            Assert.True(phone.WaitFor("Utente o password non validi", Long), phone.Screen());
            // After the refusal is closed the login page keeps the typed username, which is why
            // only the password is typed again.
            phone.Answer("chiudi");
            Assert.Contains("== LoginPage", phone.Screen());

            phone.Type("Password", "tec123");
            phone.Tap("Connetti");
            Assert.True(phone.WaitFor("GaltaZa Home", Long), phone.Screen());
            Assert.Equal("T01", store.Devices.Values.Single().UserCode);

            // Logging out returns to the login page, and a second log-in on the same handset still
            // works before Esci closes the app.
            phone.Tap("Disconetti");
            Assert.True(phone.WaitFor("== LoginPage", Long), phone.Screen());
            LogIn(phone, "tecnico", "tec123");
            Assert.True(phone.WaitFor("GaltaZa Home", Long), phone.Screen());
            phone.Tap("Esci");
            Assert.True(phone.WaitFor("the app is closed", Long), phone.Screen());
        }

        [Fact]
        public void J3_Home_ShowsTheModulesOfTheUser_TheNotificationCount_AndTheOpenShift()
        {
            var phone = LoggedIn("tecnico", "tec123");
            var screen = phone.Screen();
            Assert.Contains("[Chiamate]", screen);
            Assert.Contains("[Impianti]", screen);
            Assert.DoesNotContain("[Clienti]", screen);
            // The notification item is checked by the exact icon it shows, which the test name
            // ties to the notification count.
            Assert.Contains("toolbar: Notifiche [ico_notifica_2.png]", screen);
            // Menu opens the side menu, where tecnico gets the maintenance row and the reminder to
            // end the open shift.
            phone.Menu();
            screen = phone.Screen();
            Assert.Contains("row: Manutenzioni", screen);
            Assert.Contains("Ricordarsi di terminare il turno", screen);

            phone.Tap("Disconetti");
            Assert.True(phone.WaitFor("== LoginPage", Long), phone.Screen());
            // For junior the tile Chiamate is awaited, and the menu then lacks Impianti,
            // maintenance and the shift reminder.
            LogIn(phone, "junior", "jun123");
            Assert.True(phone.WaitFor("[Chiamate]", Long), phone.Screen());
            phone.Menu();
            screen = phone.Screen();
            Assert.Contains("[Chiamate]", screen);
            Assert.DoesNotContain("[Impianti]", screen);
            Assert.DoesNotContain("Manutenzioni", screen);
            Assert.DoesNotContain("terminare il turno", screen);
        }

        [Fact]
        public void J34_Notifications_ListedForTheUser_OpeningOneMarksItReadAndOpensItsCall()
        {
            var phone = LoggedIn("tecnico", "tec123");
            phone.Tap("Notifiche");
            Assert.True(phone.WaitFor("row: Sollecito", Long), phone.Screen());
            var screen = phone.Screen();
            Assert.Contains("row: Chiamata assegnata", screen);
            Assert.DoesNotContain("Chiamata restituita", screen);

            phone.Tap("Sollecito");
            Assert.True(phone.WaitFor("Cabina ferma al terzo piano", Long), phone.Screen());
            // Opening Sollecito shows its call and marks only that notification read, while
            // Chiamata assegnata stays unread, so the flag is set per notification.
            lock (store) Assert.True(store.Notifications.Single(n => n.Title == "Sollecito").Letto);
            lock (store) Assert.False(store.Notifications.Single(n => n.Title == "Chiamata assegnata").Letto);
        }

        [Fact]
        public void J35_SafetyDeclaration_AfterLogin_AnswerSentOnce()
        {
            var phone = Started();
            LogIn(phone, "supervisore", "sup123");
            // After supervisore confirms, the home page shows without the declaration and a
            // DataConferma parameter with function Update and a non-empty value is stored.
            Assert.True(phone.WaitFor("Dichiarazione DPI", Long), phone.Screen());
            phone.Tap("Cliccare qui per confermare");
            Assert.True(phone.WaitFor("[Amministratori]", Long), phone.Screen());
            Assert.DoesNotContain("Dichiarazione DPI", phone.Screen());
            lock (store) Assert.Contains(store.DeviceParameters, p => p.Name == "DataConferma" && p.Funcion == "Update" && !string.IsNullOrEmpty(p.Value));
        }

        [Fact]
        public void J36_Settings_LanguageReloadsLabels_PasswordChangeChecksTheOldOne()
        {
            var phone = LoggedIn("tecnico", "tec123");
            phone.Tap("Impostazioni");
            Assert.True(phone.WaitFor("[Cambia password]", Long), phone.Screen());
            // Tapping the current language opens the language list; choosing English relabels the
            // menu, so Chiamate becomes Calls, and saves language 2 on user T01.
            phone.Tap("Italiano");
            Assert.True(phone.WaitFor("row: English", Long), phone.Screen());
            phone.Tap("English");
            Assert.True(phone.WaitFor("[English]", Long), phone.Screen());
            phone.Menu();
            Assert.Contains("row: Calls", phone.Screen());
            Assert.Equal(2, store.Users.Single(u => u.Code == "T01").IdLanguage);
            // The second Menu call closes the side menu again before the password change.
            phone.Menu();

            phone.Tap("Cambia password");
            phone.Type("Password attuale", "sbagliata");
            phone.Type("Nuova password", "nuova1");
            phone.Type("Reinserire nuova password", "nuova1");
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("Errore durante il cambio password", Long), phone.Screen());
            phone.Answer("Chiudi");
            // After the wrong current password the new passwords stay filled in, so only the
            // current one is typed again.
            phone.Type("Password attuale", "tec123");
            phone.Tap("Salva");
            Assert.True(phone.WaitFor("Password cambiata con successo", Long), phone.Screen());
            phone.Answer("Chiudi");

            phone.Tap("Disconetti");
            Assert.True(phone.WaitFor("== LoginPage", Long), phone.Screen());
            LogIn(phone, "tecnico", "nuova1");
            Assert.True(phone.WaitFor("GaltaZa Home", Long), phone.Screen());
        }

        [Fact]
        public void J37_UserPage_ShowsTheUser_AndSetsTheUnloadWarehouse()
        {
            var phone = LoggedIn("tecnico", "tec123");
            phone.Tap("Utente");
            Assert.True(phone.WaitFor("Magazzino per scarico", Long), phone.Screen());
            Assert.Contains("tecnico", phone.Screen());
            phone.Tap("Magazzino per scarico");
            Assert.True(phone.WaitFor("row: 2-Furgone Mario Rossi", Long), phone.Screen());
            phone.Tap("Furgone");
            // Picking the van row, numbered 2 in the list, stores the MagazzinoPerScarico device
            // parameter with value 2.
            lock (store) Assert.Contains(store.DeviceParameters, p => p.Name == "MagazzinoPerScarico" && p.Value == "2");
        }

        [Fact]
        public void J38_InfoPage_ShowsTheVersionAndTheServer()
        {
            var phone = LoggedIn("tecnico", "tec123");
            phone.Tap("Info");
            Assert.True(phone.WaitFor("Versione:1.0", Long), phone.Screen());
            Assert.Contains("Server:" + server.BaseUrl, phone.Screen());
        }
    }
}
