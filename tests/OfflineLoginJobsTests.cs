/*
 * Checks log-in with the handset's network switched off. It succeeds only for a user saved by an
 * earlier online log-in with "Salva Password" tapped, and otherwise is refused with a network or
 * credential message while the login page stays shown. LoggedInSaved does the online log-in; each
 * test then starts a fresh handset, cuts the network and logs in again.
 */
using System;
using System.Linq;
using GaltaZa.Device;
using RenbeRex.GaltaZa.MasterDetail;
using Xunit;

namespace GaltaZa.Tests
{
    /// <summary>The log-in with the phone's network off (LoginPage's offline branch, J2).</summary>
    public class OfflineLoginJobsTests : JobTests
    {
        // Logs in online with "Salva Password" on, so the user is saved in the local data.
        Handset LoggedInSaved()
        {
            var phone = Started();
            phone.Tap("Salva Password");
            LogIn(phone, "tecnico", "tec123");
            Assert.True(phone.WaitFor("GaltaZa Home", Long), phone.Screen());
            return phone;
        }

        [Fact]
        public void J2_LogsInOffline_WithTheUserSavedOnline()
        {
            LoggedInSaved();
            DateTime? online;
            // LastLogin is read after the online log-in so the final check can show the offline
            // log-in leaves it unchanged; Single also fails unless exactly one device is in the
            // store.
            lock (store) online = store.Devices.Values.Single().LastLogin;

            var phone = Started();
            phone.Network(false);
            LogIn(phone, "tecnico", "tec123");
            Assert.True(phone.WaitFor("[Chiamate]", Long), phone.Screen());
            Assert.Equal("tecnico", App.BL.UtenteLoggato.Username);
            lock (store) Assert.Equal(online, store.Devices.Values.Single().LastLogin);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void OfflineLogin_WithNothingSaved_AsksForTheNetwork_AndAWrongPasswordIsRefused()
        {
            var phone = Started();
            phone.Network(false);
            LogIn(phone, "tecnico", "tec123");
            Assert.True(phone.WaitFor("verificare la connessione internet", Long), phone.Screen());
            Assert.Contains("== LoginPage", phone.Screen());

            // Only once the user is saved does a wrong password get the credential message instead
            // of the network one.
            LoggedInSaved();
            phone = Started();
            phone.Network(false);
            LogIn(phone, "tecnico", "sbagliata");
            Assert.True(phone.WaitFor("Credenziali non riconosciute", Long), phone.Screen());
            Assert.Contains("== LoginPage", phone.Screen());
        }
    }
}
