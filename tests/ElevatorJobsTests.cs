/*
 * Drives the app as the technician through the elevator registry and card, the writing and reading
 * of NFC tags, and an elevator's quotes and orders. One test also reads a tag on a freshly
 * started, logged-out phone. CardOf is the common way in: it logs in, waits for the registry to
 * load, searches and opens one card. Screen text is awaited with WaitFor under the inherited Long
 * timeout. What the app saved is checked in the server store under lock(store): search filters as
 * device parameters and tags as NfcTags rows.
 */
using System;
using System.Linq;
using System.Text;
using GaltaZa.Device;
using Xunit;

namespace GaltaZa.Tests
{
    /// <summary>The elevator jobs: the registry and the card (J20), writing an NFC tag (J21), opening an elevator by its tag (J22), quotes and orders (J26).</summary>
    public class ElevatorJobsTests : JobTests
    {
        Handset CardOf(string search, string code)
        {
            var phone = LoggedIn("tecnico", "tec123");
            phone.Tap("Impianti");
            // Waiting for the first elevator row makes sure the registry has loaded before the
            // search text is typed.
            Assert.True(phone.WaitFor("row: Impianto: IMP001", Long), phone.Screen());
            phone.Type("Ricerca", search);
            phone.Tap("ico_search.png");
            phone.Tap("Impianto: " + code);
            // Returns only once the card's maintenance resource line is on the screen, so callers
            // start on a loaded card.
            Assert.True(phone.WaitFor("Risorsa per manutenzione", Long), phone.Screen());
            return phone;
        }

        [Fact]
        public void J20_Registry_SearchesWithItsFilters_AndTheCardOpensItsDataAndCreationPages()
        {
            var phone = LoggedIn("tecnico", "tec123");
            phone.Tap("Impianti");
            // The default list leaves out ceased elevators; IMP006 shows up only after the filter
            // below turns them on.
            Assert.True(phone.WaitFor("row: Impianto: IMP005", Long), phone.Screen());
            Assert.DoesNotContain("IMP006", phone.Screen());
            // A search that matches nothing leaves no rows and no "!!" text on the screen.
            phone.Type("Ricerca", "Zzz");
            phone.Tap("ico_search.png");
            Assert.DoesNotContain("row:", phone.Screen());
            Assert.DoesNotContain("!!", phone.Screen());

            phone.Tap("ico_filter.png");
            Assert.True(phone.WaitFor("Visualizza impianti cessati <off>", Long), phone.Screen());
            // The filter page switches the search from all fields to the customer field and turns
            // on ceased elevators.
            phone.Tap("Tutti campi");
            Assert.True(phone.WaitFor("row: Cliente", Long), phone.Screen());
            phone.Tap("Cliente");
            phone.Tap("Visualizza impianti cessati");
            phone.Tap("Ricerca");
            phone.Type("Ricerca", "Hotel");
            phone.Tap("ico_search.png");
            var screen = phone.Screen();
            // Searching "Hotel" by customer finds IMP002 and the ceased IMP006, but not IMP001.
            Assert.Contains("row: Impianto: IMP002", screen);
            Assert.Contains("row: Impianto: IMP006", screen);
            Assert.DoesNotContain("IMP001", screen);
            lock (store)
            {
                // The filter choices are saved on the server as device parameters; the values are
                // compared as the store holds them.
                Assert.Contains(store.DeviceParameters, p => p.Name == "Filter_Elevator_Search" && p.Value == "6");
                Assert.Contains(store.DeviceParameters, p => p.Name == "Filter_Elevator_ShowCancelled" && p.Value == "True");
            }

            phone.Type("Ricerca", "Roma Uno");
            phone.Tap("ico_search.png");
            phone.Tap("Impianto: IMP001");
            Assert.True(phone.WaitFor("Risorsa per manutenzione", Long), phone.Screen());
            screen = phone.Screen();
            Assert.Contains("MI-ROMA-1", screen);
            Assert.Contains("201 - Studio Bianchi Amministrazioni", screen);
            Assert.Contains("101 - Condominio Roma Uno", screen);
            // The technician's card offers no inspection visit action.
            Assert.DoesNotContain("CREA VISITA ISPETTIVA", screen);

            Open(phone, "Dati tecnici/Allegati", "Combi 3000");
            Assert.Contains("15-06-2009", phone.Screen());
            phone.Back();
            Open(phone, "Anagrafica Impianto", "C-2019-041");
            screen = phone.Screen();
            Assert.Contains("FB-2009-118", screen);
            // Carriage returns are removed so that the label and the value on the next line match
            // whatever the line ending.
            Assert.Contains("Firma contratto: : \n10/01/2019", screen.Replace("\r", ""));
            Assert.Contains("Ente Verifiche Lombardia", screen);
            phone.Back();
            phone.Tap("Mappa");
            // Mappa puts on the screen a geo URI built from the elevator's coordinates and its
            // address.
            Assert.Contains("geo:0,0?q=45.4642, 9.19 (Via Roma 1 - 20121 Milano (MI))", phone.Screen());

            // Each create action opens its own page filled in from this elevator, and Back returns
            // to the card before the next action.
            Open(phone, "CREA CHIAMATA", "Creazione chiamata");
            Assert.Contains("[Via Roma 1 - 20121 Milano (MI)]", phone.Screen());
            phone.Back();
            Open(phone, "CREA RIPARAZIONE", "Creazione riparazione");
            Assert.Contains("Via Roma 1 - 20121 Milano (MI)", phone.Screen());
            phone.Back();
            Open(phone, "CREA VISITA MANUTENZIONE", "Codice impianto:");
            Assert.True(phone.WaitFor("MI 12345", Long), phone.Screen());
        }

        [Fact]
        public void J21_WriteNfcTag_StoresTheTagAgainstTheElevator_SoReadingItOpensTheCard()
        {
            var phone = CardOf("Verdi", "IMP002");
            Open(phone, "Scrivi NFC", "Codice:");
            // While the write page waits, Nfc reports how the tag was dispatched, here to the
            // foreground activity. The tag then holds a record whose ASCII payload is the elevator
            // code IMP002.
            phone.Tap("SCRIVI NFC");
            Assert.Contains("AVVICINARE LO SMARTPHONE", phone.Screen());
            Assert.Equal("foreground MainActivity", phone.Nfc("04AABBCC"));
            Assert.True(phone.WaitFor("Scrittura NFC avvenuta con successo", Long), phone.Screen());
            Assert.Equal("IMP002", Encoding.ASCII.GetString(phone.NfcContent("04AABBCC").GetRecords()[0].GetPayload()));
            lock (store)
            {
                // The server pairs the tag with the elevator code, the company code and customer
                // 102.
                var tag = store.NfcTags.Single(t => t.Code == "04AABBCC");
                Assert.Equal(("IMP002", "DEMO", 102), (tag.ExternalCode, tag.Ditta, tag.CodCliente));
            }

            // After two Backs the write page is gone, so the same tag is dispatched as an NDEF
            // read to the NFC activity and opens IMP002's card.
            phone.Back();
            phone.Back();
            Assert.Equal("ndef NFCActivity", phone.Nfc("04AABBCC"));
            Assert.True(phone.WaitFor("MI-VERDI-12", Long), phone.Screen());
        }

        [Fact]
        public void J22_OpenByNfcTag_KnownTagOpensItsCard_ACodeInTwoCompaniesAsksWhichOne_LoggedOutLogsInFirst()
        {
            var phone = LoggedIn("tecnico", "tec123");
            // This tag is already in the store, and with payload IMP001 it opens the TO-PO-8 card;
            // Back then lands on the home tiles.
            phone.Nfc("04E1E2E3", "mime", "IMP001");
            Assert.True(phone.WaitFor("TO-PO-8", Long), phone.Screen());
            phone.Back();
            Assert.Contains("[Impianti]", phone.Screen());

            // An unknown tag whose code exists in two companies asks which company is meant; the
            // choice opens that company's card and stores the tag for it.
            phone.Nfc("04D0D0D0", "mime", "IMP001");
            Assert.True(phone.WaitFor("Ditta: Ascensori Nord S.r.l. (NORD)", Long), phone.Screen());
            Assert.Contains("Ditta: Ascensori Demo S.r.l. (DEMO)", phone.Screen());
            phone.Tap("Ascensori Demo");
            Assert.True(phone.WaitFor("MI-ROMA-1", Long), phone.Screen());
            lock (store) Assert.Contains(store.NfcTags, t => t.Code == "04D0D0D0" && t.ExternalCode == "IMP001" && t.Ditta == "DEMO");
            phone.Back();
            // Read again with no payload, the stored tag opens the card straight away, without the
            // company question.
            phone.Nfc("04D0D0D0");
            Assert.True(phone.WaitFor("MI-ROMA-1", Long), phone.Screen());
            Assert.DoesNotContain("Ditta:", phone.Screen());
            phone.Back();

            // A code found in only one company opens its card directly, and no tag is stored.
            phone.Nfc("04D1D1D1", "mime", "IMP003");
            Assert.True(phone.WaitFor("MI-GARIBALDI-7", Long), phone.Screen());
            lock (store) Assert.DoesNotContain(store.NfcTags, t => t.Code == "04D1D1D1");
            phone.Back();

            // On a fresh start with no login, the tag first brings up the login page, and after
            // logging in it opens the card.
            phone = Started();
            phone.Nfc("04E1E2E3", "mime", "IMP001");
            Assert.True(phone.WaitFor("== LoginPage", Long), phone.Screen());
            LogIn(phone, "tecnico", "tec123");
            Assert.True(phone.WaitFor("TO-PO-8", Long), phone.Screen());
        }

        [Fact]
        public void J22_ATagWhoseCodeIsNoElevator_KnownOrNot_BringsBackTheHomeTiles()
        {
            var phone = LoggedIn("tecnico", "tec123");
            // An unknown tag and a stored one, each carrying a code that is no elevator, both take
            // the app from the Tempi page back to the home tiles.
            foreach (var tag in new[] { "04F0F0F0", "04E1E2E3" })
            {
                phone.Menu();
                phone.Tap("Tempi");
                Assert.True(phone.WaitFor("[Calendario]", Long), phone.Screen());
                phone.Nfc(tag, "mime", "NOPE");
                Assert.True(phone.WaitFor("[Impianti]", Long), phone.Screen());
            }
        }

        [Fact]
        public void J26_QuotesAndOrders_OfTheElevator_AndTheirHistoryFromAVisit()
        {
            var phone = CardOf("Roma Uno", "IMP001");
            // The card's quotes/orders page counts 2 quotes and 3 orders, and each header expands
            // its own list.
            Open(phone, "Preventivi/Ordini", "Preventivi n: 2 - Ordini n: 3");
            phone.Tap("Preventivi n. 2");
            var screen = phone.Screen();
            Assert.Contains("PR Preventivo pulsantiera n.12 del 05/10/2026", screen);
            Assert.Contains("Stato: Rifiutato", screen);
            phone.Tap("Ordini n. 3");
            Assert.Contains("OR Ordine funi n.3 del 20/11/2025", phone.Screen());
            phone.Back();

            // The maintenance visit page links to the history, which is grouped into quotes in
            // progress and orders fulfilled. The last two checks require that entries with those
            // texts are not listed.
            Open(phone, "CREA VISITA MANUTENZIONE", "Storico preventivi ordini");
            Open(phone, "Storico preventivi ordini", "ORDINI IN CORSO");
            screen = phone.Screen();
            Assert.Contains("PREVENTIVI IN CORSO", screen);
            Assert.Contains("PR - Preventivo pulsantiera N. 12 del 05/10/2026", screen);
            Assert.Contains("ORDINI EVASI", screen);
            Assert.Contains(" - Funi di trazione", screen);
            Assert.DoesNotContain("N. 5 ", screen);
            Assert.DoesNotContain("2022", screen);
        }
    }
}
