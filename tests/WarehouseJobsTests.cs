/*
 * Drives the warehouse movement page and the inventory count page as tecnico on a simulated
 * handset. Pick, Choose and Scan wrap the repeated steps: fill a search field from its list, set
 * the movement's document, cause and warehouses, and read a barcode after the pause the page's
 * menu needs. Confirmed lines appear at once in store.ArticlesRead; sending turns them into
 * store.Movements and clears them, and confirmed counts go to store.InventoryCounts. Every store
 * read here takes lock(store).
 */
using System;
using System.Linq;
using GaltaZa.Device;
using Xunit;

namespace GaltaZa.Tests
{
    /// <summary>The warehouse movements (J28) and the inventory count (J29), as tecnico.</summary>
    public class WarehouseJobsTests : JobTests
    {
        // Opens the search of the field whose label holds `field` and picks the row that starts with `row`.
        static void Pick(Handset phone, string field, string row)
        {
            phone.Tap(field);
            // Rows are awaited by the "row: " prefix, then tapped by their leading text only, so a
            // prefix such as "2-Furgone" is enough.
            Assert.True(phone.WaitFor("row: " + row, Long), phone.Screen());
            phone.Tap(row);
        }

        // From the home page to the movement causes, with these choices (null leaves a field empty).
        static void Choose(Handset phone, string document, string cause, string unload, string load)
        {
            // Magazzino is tapped only when the movement page is not already open, so Choose works
            // both from the home page and on that page.
            if (!phone.Screen().Contains("Causale da utilizzare")) phone.Tap("Magazzino");
            Assert.True(phone.WaitFor("Causale da utilizzare", Long), phone.Screen());
            // A null choice skips its field and leaves what it already holds.
            if (document != null) Pick(phone, "Tipo documento da utilizzare", document);
            if (cause != null) Pick(phone, "Causale da utilizzare", cause);
            if (unload != null) Pick(phone, "Magazzino da scaricare", unload);
            if (load != null) Pick(phone, "se trasferimento", load);
        }

        // The page's menu ignores a tap on an item within a second of the last one.
        static void Scan(Handset phone, string barcode)
        {
            // The pause comes before the tap, so a scan right after Conferma is not dropped; the
            // same one-second wait precedes Inizia where it follows a pick.
            phone.Wait(TimeSpan.FromSeconds(1));
            phone.Tap("Leggi");
            phone.Barcode(barcode);
        }

        [Fact]
        public void J28_Transfer_LinesByBarcodeAndCode_ChangedAndDeleted_SentAsMovementsThatMoveTheStock()
        {
            var phone = LoggedIn("tecnico", "tec123");
            phone.Tap("Magazzino");
            Assert.True(phone.WaitFor("Causale da utilizzare", Long), phone.Screen());
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("Tipo documento non indicato", Long), phone.Screen());
            phone.Answer("Cancel");
            // Document 2, cause 3 (transfer), unload warehouse 1 and load warehouse 2; the
            // articles page then opens titled with the cause.
            Choose(phone, "2-Movimento interno", "3-Trasferimento", "1-Magazzino centrale", "2-Furgone");
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("3 - Trasferimento tra magazzini", Long), phone.Screen());

            Scan(phone, "8001234000011");
            Assert.True(phone.WaitFor("Pulsante di piano inox", Long), phone.Screen());
            phone.Type("Quantità", "4");
            phone.Tap("Conferma");
            Assert.True(phone.WaitFor("Ultima lettura:Pulsante di piano inox - 4", Long), phone.Screen());
            // A line can also come from a code search: family FUN lists FUN-3001, taken with
            // quantity 10.
            phone.Tap("Codice articolo");
            phone.Type("famiglia", "FUN");
            phone.Tap("Cerca");
            Assert.True(phone.WaitFor("FUN-3001", Long), phone.Screen());
            phone.Tap("FUN-3001");
            phone.Type("Quantità", "10");
            phone.Tap("Conferma");
            Scan(phone, "8001234000035");
            phone.Type("Quantità", "1");
            phone.Tap("Conferma");
            // Each confirmed line is already in the store, in reading order: 1001 by barcode, 3001
            // by search, 2001 by barcode.
            lock (store) Assert.Equal(new[] { "1001", "3001", "2001" }, store.ArticlesRead.Select(l => l.Code));

            phone.Tap("Lista");
            Assert.True(phone.WaitFor("3001 - Fune di acciaio 8 mm | Q.tà: 10", Long), phone.Screen());
            phone.Tap("3001 - Fune");
            Assert.True(phone.WaitFor("Quantità: 10", Long), phone.Screen());
            // The edit page changes 3001 from 10 to 7 and Elimina removes the 2001 line, leaving
            // quantities 4 and 7.
            phone.Type("stepper", "7");
            phone.Tap("Salva");
            phone.Tap("Lista");
            Assert.True(phone.WaitFor("Q.tà: 7", Long), phone.Screen());
            phone.Tap("2001 - Fotocellula");
            Assert.True(phone.WaitFor("Quantità: 1", Long), phone.Screen());
            phone.Tap("Elimina");
            lock (store) Assert.Equal(new[] { 4.0, 7.0 }, store.ArticlesRead.Select(l => l.Quantity));

            phone.Tap("Invia");
            phone.Answer("SI");
            // The reply lists reference numbers 1 and 2; the read lines are then emptied and every
            // movement carries the chosen warehouses, the cause and the user's code T01.
            Assert.True(phone.WaitFor("numero riferimento: 1,2", Long), phone.Screen());
            lock (store)
            {
                Assert.Empty(store.ArticlesRead);
                Assert.All(store.Movements, m => Assert.True(m.UnloadWarehouse == 1 && m.LoadWarehouse == 2 && m.Cause == 3 && m.User == "T01"));
                // Stock[1] and Stock[2] are the levels in warehouses 1 and 2; the expected tuples
                // follow store.Articles order, not reading order, because Where keeps the store's
                // order.
                var stock = store.Articles.Where(a => a.Code == "1001" || a.Code == "3001" || a.Code == "2001").Select(a => (a.Code, a.Stock[1], a.Stock[2]));
                Assert.Equal(new[] { ("1001", 36.0, 10.0), ("2001", 12.0, 2.0), ("3001", 493.0, 32.0) }, stock);
            }
        }

        [Fact]
        public void J28_Causes_TheWarehousesEachCauseNeeds_AreCheckedBeforeTheArticlesOpen()
        {
            var phone = LoggedIn("tecnico", "tec123");
            // A load from a supplier with only an unload warehouse is refused for lacking the load
            // warehouse.
            Choose(phone, "1-Documento", "1-Carico da fornitore", "1-Magazzino centrale", null);
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("è necessario indicare il magazzino da caricare.", Long), phone.Screen());
            phone.Answer("Cancel");

            // Adding the van as load warehouse brings the opposite refusal, since this cause takes
            // no unload warehouse.
            Pick(phone, "se trasferimento", "2-Furgone");
            phone.Wait(TimeSpan.FromSeconds(1));
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("non è possibile indicare il magazzino da scaricare", Long), phone.Screen());
            phone.Answer("Cancel");

            // A transfer with the van as both unload and load warehouse is refused because the two
            // must differ.
            Pick(phone, "Causale da utilizzare", "3-Trasferimento");
            Pick(phone, "Magazzino da scaricare", "2-Furgone");
            phone.Wait(TimeSpan.FromSeconds(1));
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("deve essere diverso dal magazzino da caricare", Long), phone.Screen());
            phone.Answer("Cancel");
            Assert.DoesNotContain("(modal)", phone.Screen());
        }

        [Fact]
        public void J28_Send_NothingRead_UnknownBarcode_AndMoreThanTheStock_AreRefusedAndTheLinesKept()
        {
            var phone = LoggedIn("tecnico", "tec123");
            Choose(phone, "2-Movimento interno", "2-Scarico", "2-Furgone", null);
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("2 - Scarico per intervento", Long), phone.Screen());
            // Sending before anything is read is refused.
            phone.Tap("Invia");
            phone.Answer("SI");
            Assert.True(phone.WaitFor("nessun dato da inviare", Long), phone.Screen());
            phone.Answer("OK");

            Scan(phone, "999");
            // An unknown barcode shows as not coded and offers no Conferma, so it cannot become a
            // line.
            Assert.True(phone.WaitFor("** Non codificato **", Long), phone.Screen());
            Assert.DoesNotContain("[Conferma]", phone.Screen());
            Scan(phone, "8001234000066");
            // Thirty units are unloaded from the van, which holds 10 of article 4001 by the last
            // check, so sending is refused: no movement is made, the line keeps 30 and the van's
            // stock stays 10.
            phone.Type("Quantità", "30");
            phone.Tap("Conferma");
            phone.Tap("Invia");
            phone.Answer("SI");
            Assert.True(phone.WaitFor("i movimenti di magazzino non sono stati generati", Long), phone.Screen());
            lock (store)
            {
                Assert.Empty(store.Movements);
                Assert.Equal(30, store.ArticlesRead.Single().Quantity);
                Assert.Equal(10, store.Articles.Single(a => a.Code == "4001").Stock[2]);
            }
        }

        [Fact]
        public void J28_Settings_DescriptionModeAndContains_OpenTheDescriptionTab_WhereAMiddleWordFindsTheArticle()
        {
            var phone = LoggedIn("tecnico", "tec123");
            phone.Tap("Magazzino");
            Assert.True(phone.WaitFor("Causale da utilizzare", Long), phone.Screen());
            phone.Tap("11"); // the page's Impostazioni button, after the six toolbar items and the four searches
            Assert.True(phone.WaitFor("Modalità inserimento codice articolo", Long), phone.Screen());
            // Description mode with the Contiene search opens the articles page on an empty
            // description field, where the middle word acciaio finds Fune di acciaio 8 mm.
            Pick(phone, "Modalità inserimento", "Da ricerca descrizione articolo");
            Pick(phone, "Ricerca per", "Contiene...");
            phone.Tap("image ico_chiudi.png");
            Choose(phone, "2-Movimento interno", "2-Scarico", "1-Magazzino centrale", null);
            phone.Tap("Inizia");
            Assert.True(phone.WaitFor("Descrizione:: \"\"", Long), phone.Screen());
            phone.Type("Descrizione", "acciaio");
            phone.Tap("Cerca");
            Assert.True(phone.WaitFor("FUN-3001 | Fune di acciaio 8 mm", Long), phone.Screen());
        }

        [Fact]
        public void J29_Count_ManualNumberFromTheSettings_OneToFive_ScannedTwiceAddsUp_UnknownBarcodeNotCoded()
        {
            var phone = LoggedIn("tecnico", "tec123");
            phone.Tap("Inventario");
            Assert.True(phone.WaitFor("RILEVAZIONE \"AUTOMATICA\"", Long), phone.Screen());
            phone.Tap("8"); // the page's Impostazioni, after the six toolbar items and the warehouse search
            Assert.True(phone.WaitFor("Modalità inserimento codice articolo", Long), phone.Screen());
            Pick(phone, "Modalità inserimento", "Da lettura Barcode");
            // Tapping N. rilevazione switches the count number from automatic to manual, after
            // which the page asks for the number.
            phone.Tap("N. rilevazione");
            Assert.True(phone.WaitFor("RILEVAZIONE \"MANUALE\"", Long), phone.Screen());
            phone.Tap("image ico_chiudi.png");
            Assert.True(phone.WaitFor("N.Rilevazione", Long), phone.Screen());
            phone.Type("N.Rilevazione", "7");
            // 7 is refused as outside 1 to 5; 2 is accepted and the count page is titled with it.
            Assert.True(phone.WaitFor("Sono ammessi valori da 1 a 5", Long), phone.Screen());
            phone.Answer("OK");
            phone.Type("N.Rilevazione", "2");
            Pick(phone, "Magazzino:", "2-Furgone");
            phone.Tap("Avanti");
            Assert.True(phone.WaitFor("INVENTARIO-N°RILEVAZIONE \"2\"", Long), phone.Screen());

            Scan(phone, "8001234000011");
            // The first read finds no earlier count, so 5 stands alone; the second read shows the
            // 5 already counted and typing 3 shows a total of 8 before confirming.
            Assert.True(phone.WaitFor("nessuna", Long), phone.Screen());
            phone.Type("Quantità", "5");
            phone.Tap("Conferma");
            Assert.True(phone.WaitFor("Ultima lettura: Pulsante di piano inox + 5 PZ, rilevazione 2: 5 PZ", Long), phone.Screen());
            Scan(phone, "8001234000011");
            Assert.True(phone.WaitFor("Rilevazione 2 = 5", Long), phone.Screen());
            phone.Type("Quantità", "3");
            // Carriage returns are removed so the total matches whatever line ending the screen
            // text uses.
            Assert.Contains("quantità totale:\n8", phone.Screen().Replace("\r", ""));
            phone.Tap("Conferma");
            lock (store)
            {
                var count = store.InventoryCounts.Single();
                // A single record holds 8 for warehouse 2, family PUL, article 1001, number 2 and
                // user T01, so the second read added to the first record rather than writing
                // another.
                Assert.Equal((2, "PUL", "1001", 2, 8.0, "T01"), (count.Warehouse, count.Family, count.Code, count.Number, count.Quantity, count.User));
            }

            Scan(phone, "999");
            Assert.True(phone.WaitFor("** Non codificato **", Long), phone.Screen());
            Assert.DoesNotContain("[Conferma]", phone.Screen());
        }

        [Fact]
        public void J29_Count_AutomaticNumber_UnusableArticle_AndZeroOnlyWhenForced()
        {
            var phone = LoggedIn("tecnico", "tec123");
            phone.Tap("Inventario");
            Assert.True(phone.WaitFor("RILEVAZIONE \"AUTOMATICA\"", Long), phone.Screen());
            Pick(phone, "Magazzino:", "1-Magazzino centrale");
            phone.Tap("Avanti");
            // Without the manual setting the count number is automatic; this first count gets
            // number 1, as the last check shows.
            Assert.True(phone.WaitFor("INVENTARIO-N°RILEVAZIONE \"AUTOMATICA\"", Long), phone.Screen());

            Scan(phone, "8001234000097");
            Assert.True(phone.WaitFor("Scheda di manovra", Long), phone.Screen());
            phone.Type("Quantità", "1");
            phone.Tap("Conferma");
            // An article marked not usable is refused even with a quantity typed.
            Assert.True(phone.WaitFor("Articolo definito non utilizzabile", Long), phone.Screen());
            phone.Answer("Cancel");

            Scan(phone, "8001234000042");
            Assert.True(phone.WaitFor("Contattore 24 V", Long), phone.Screen());
            // Confirming with no quantity stores nothing; only after Forza quantità = 0 is a count
            // of 0 saved for article 2002 in warehouse 1.
            phone.Tap("Conferma");
            lock (store) Assert.Empty(store.InventoryCounts);
            phone.Tap("Forza quantità = 0");
            phone.Tap("Conferma");
            lock (store) Assert.Equal((1, "2002", 1, 0.0), store.InventoryCounts.Select(c => (c.Warehouse, c.Code, c.Number, c.Quantity)).Single());
        }
    }
}
