/*
 * Starts the app on a Handset pointed at the test server, drives it through taps and NFC touches,
 * and checks both the screen text and the state the app keeps in App.BL. The string that phone.Nfc
 * returns says how the touch was dispatched ("ndef" or "foreground") and which activity received
 * it. The tag it read is then found in App.BL.TagNFCLetto. Writing goes through WriteTag, which
 * has to arm the write page on the main thread before the tag is touched; the records are then
 * read back from the phone's copy of that tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Nfc;
using GaltaZa.Device;
using RenbeRex.GaltaZa.BL.Pages.Elevamobile;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.MasterDetail;
using StandIn;
using Xunit;

namespace GaltaZa.Tests
{
    /// <summary>
    /// The app started from MainActivity on the device stand-in, driven as the user drives it.
    /// Each test starts a fresh app (a new process on the phone) with its own files folder.
    /// </summary>
    public class DeviceTests : JobTests
    {
        /// <summary>
        /// Prefix of the tag's URL form; in the hidden-code form it is followed by exactly 50
        /// characters.
        /// </summary>
        const string UrlTag = "http://www.nfctag.example/interventi/x.aspx?i=";

        // The app started with the phone's network off.
        Handset Offline()
        {
            var phone = new Handset(server.BaseUrl, folder);
            // The network is switched off before Start, so the app's startup calls cannot reach
            // the server; the login page still has to appear.
            phone.Network(false);
            phone.Start();
            Assert.True(phone.WaitFor("== LoginPage", TimeSpan.FromSeconds(30)), phone.Screen());
            return phone;
        }

        [Fact]
        public void StartsFromMainActivity_SplashThenLogin_WithNoNetwork()
        {
            var phone = new Handset(server.BaseUrl, folder);
            phone.Network(false);
            phone.Start();
            // Checked straight after Start with no wait, because the splash page stays on screen
            // only until the login page replaces it.
            Assert.Contains("== Page_Splash", phone.Screen());
            Assert.True(phone.WaitFor("== LoginPage", TimeSpan.FromSeconds(30)), phone.Screen());
            var screen = phone.Screen();
            Assert.Contains("Utente", screen);
            Assert.Contains("(Connetti)", screen);

            // With no credentials typed, tapping connect brings up the credentials prompt without
            // any server call.
            phone.Tap("Connetti");
            Assert.True(phone.WaitFor("Inserire le credenziali", TimeSpan.FromSeconds(10)), phone.Screen());
            // Fails if the app recorded any error during the whole run, not only during the last
            // step.
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void NfcTag_MimeRecord_GivesTagIdAndPayload()
        {
            var phone = Offline();
            // A mime record is delivered to NFCActivity. The id is given in lower case and comes
            // back upper case as the tag's Id, while the payload becomes its Code.
            Assert.Equal("ndef NFCActivity", phone.Nfc("04a1b2", "mime", "IMP42"));
            Assert.Equal("04A1B2", App.BL.TagNFCLetto.Id);
            Assert.Equal("IMP42", App.BL.TagNFCLetto.Code);
        }

        [Fact]
        public void NfcTag_UrlForm_GivesTheCodeHiddenInIt()
        {
            var phone = Offline();
            // The 8 characters of the code sit at positions 36, 23, 11, 44, 30, 17, 27, 41 of the 50.
            var chars = Enumerable.Repeat('F', 50).ToArray();
            // Worked example: "00012345"[0]='0' goes to index 36, and so on up to [7]='5' at index
            // 41. The other 42 slots keep the filler 'F', and reading the tag must recover the
            // code in this order.
            int[] at = { 36, 23, 11, 44, 30, 17, 27, 41 };
            for (int i = 0; i < 8; i++) chars[at[i]] = "00012345"[i];
            string url = UrlTag + new string(chars);
            Assert.Equal("ndef MainActivity", phone.Nfc("0A0B", "url", url));
            Assert.Equal("0A0B", App.BL.TagNFCLetto.Id);
            Assert.Equal("00012345", App.BL.TagNFCLetto.Code);
            // The tag keeps the whole URL, not only the code taken from it.
            Assert.Equal(url, App.BL.TagNFCLetto.Url);
        }

        // The write page asks MainActivity to write the plant's code on the next tag touched; what is
        // written depends on the user's ModuloNFC value.
        NdefRecord[] WriteTag(string moduloNfc, out Handset phone)
        {
            // Returns the records written and the phone through the out parameter, so callers can
            // touch the same tag again.
            phone = Offline();
            MainThread.Run(() =>
            {
                // The user is enabled for one module only, ModuloNFC. Its Valore selects the
                // written format: "0" gives the hidden-code URL and "2" gives a mime record plus a
                // plain URL.
                App.BL.UtenteLoggato = new UserLogin { ModuliAbilitati = new List<Modulo> { new Modulo { Codice = ((int)EnModulo.ModuloNFC).ToString(), Valore = moduloNfc } } };
                var page = new Page_NFC_Scrittura("1234", "Impianto 1234", "DEMO") { ImpiantoDetail = new RenbeRex.ZenteniaMobile.Model.Impianto_Detail { Codice = "1234", CompanyCode = "DEMO" } };
                App.Call_NfcWriter(page, page.progImpianto);
            });
            // The tag carries no records yet, so it is caught by MainActivity's foreground
            // dispatch, which writes the armed content.
            Assert.Equal("foreground MainActivity", phone.Nfc("04C0FFEE"));
            return phone.NfcContent("04C0FFEE").GetRecords();
        }

        [Fact]
        public void NfcWrite_Modulo0_WritesTheUrlWithTheCodeHidden_ThatReadsBack()
        {
            var record = Assert.Single(WriteTag("0", out var phone));
            var url = record.ToUri().ToString();
            Assert.StartsWith(UrlTag, url);
            Assert.Equal(50, url.Length - UrlTag.Length);
            Assert.Equal("1234", Encoding.ASCII.GetString(record.GetPayload()));

            // The user is cleared before the second touch, so the read-back runs with no logged-in
            // user and no ModuloNFC value.
            MainThread.Run(() => App.BL.UtenteLoggato = null);
            Assert.Equal("ndef MainActivity", phone.Nfc("04C0FFEE"));
            // Reading the tag written above returns the plant code padded to the 8 characters the
            // URL form holds: "1234" becomes "00001234".
            Assert.Equal("00001234", App.BL.TagNFCLetto.Code);
            Assert.Equal("04C0FFEE", App.BL.TagNFCLetto.Id);
        }

        [Fact]
        public void NfcWrite_Modulo2_WritesMimeThenPlainUrl()
        {
            // Modulo 2 writes two records: first the code as a mime payload, then the URL prefix
            // followed by the plain, unpadded code.
            var records = WriteTag("2", out _);
            Assert.Equal(2, records.Length);
            Assert.Equal("application/vnd.renberex.galtaza", records[0].ToMimeType());
            Assert.Equal("1234", Encoding.ASCII.GetString(records[0].GetPayload()));
            Assert.Equal(UrlTag + "1234", records[1].ToUri().ToString());
        }
    }
}
