/*
 * Drives the app as the supervisor through customer and administrator cards, their statements of
 * account and the collection of payments. Each step is checked twice: on the screen text the phone
 * renders, and in the server store the app reads and writes. Card opens a record from a home tile,
 * and NumberOf finds the numeric handle the screen gives an element, so that a tap can reach an
 * element whose text is not unique. Every read or change of store is made inside lock(store). Some
 * tests change the store between two screens to see how the app then reacts.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GaltaZa.Device;
using Xunit;

namespace GaltaZa.Tests
{
    /// <summary>The customers, administrators and payments jobs (J23-J25), as supervisore.</summary>
    public class CustomersJobsTests : JobTests
    {
        // Opens the card of a row of the list the home tile opens.
        static void Card(Handset phone, string tile, string row)
        {
            phone.Tap(tile);
            // Waiting for the row before tapping it keeps the tap from reaching a list that has
            // not filled yet.
            See(phone, "row: " + row);
            phone.Tap(row);
            // Both the customer card and the administrator card carry this quotes/orders button,
            // so callers start on a loaded card of either kind.
            See(phone, "[Preventivi / Ordini]");
        }

        // The number the screen gives the first element shown exactly as shown (an icon button shows "[]"), after the text given.
        static string NumberOf(Handset phone, string shown, string after)
        {
            // The search starts at the first occurrence of after, so the first matching element
            // below that text wins; if after is not on the screen, IndexOf gives -1 and Substring
            // throws.
            var screen = phone.Screen();
            // The line must end in "[n] " followed by the shown text: a line "[7] [Gestisci
            // pagamento]" below "Partita 45" gives "7". The \r? lets Windows line endings match,
            // because $ under Multiline stops only before \n.
            var m = Regex.Match(screen.Substring(screen.IndexOf(after, StringComparison.Ordinal)), @"\[(\d+)\] " + Regex.Escape(shown) + @"\r?$", RegexOptions.Multiline);
            // Passing the screen as the message puts the whole text into the failure report.
            Assert.True(m.Success, screen);
            return m.Groups[1].Value;
        }

        [Fact]
        public void J23_CustomerCard_SearchElevatorsStatementAndItem()
        {
            var phone = Supervisor();
            phone.Tap("Clienti");
            See(phone, "row: 103 Condominio Garibaldi");
            // Searching "Roma" must drop customer 103, which the unfiltered list showed.
            phone.Type("Ricerca clienti", "Roma");
            phone.Tap("ico_search.png");
            Assert.DoesNotContain("Garibaldi", phone.Screen());
            phone.Tap("Condominio Roma Uno");
            See(phone, "[Estratto conto]");
            // The customer's elevator tab lists IMP005 and IMP001 but not IMP002, which the
            // administrator card in J24 shows under customer 102.
            phone.Tap("Impianto");
            See(phone, "[IMP005 MI-MANZONI-20");
            Assert.Contains("[IMP001 MI-ROMA-1", phone.Screen());
            Assert.DoesNotContain("IMP002", phone.Screen());

            // The statement shows item 45 with its gross balance of 610,00 and the customer's
            // total of 1.530,00, the same total the collection page of J25 starts from.
            phone.Tap("Estratto conto");
            See(phone, "row: Fattura | Partita: 45 del 10/03/2024 | Saldo lordo: 610,00");
            Assert.Contains("1.530,00", phone.Screen());
            phone.Tap("Partita: 12");
            See(phone, "Movimenti Partita");
            var screen = phone.Screen();
            Assert.Contains("Bonifico", screen);
            Assert.Contains("Rata n.", screen);
            // The residual of item 12 is formatted with the server's own Eur helper, so the check
            // follows the store's value rather than a fixed string.
            lock (store) Assert.Contains(ElevAppServer.Store.Eur(store.Invoices.Single(i => i.NumDoc == "12").ResidualGross), screen);
        }

        // An item the office has meanwhile closed: its detail shows that there is no data.
        [Fact]
        public void Statement_ItemGoneFromServer_DetailShowsNoData()
        {
            var phone = Supervisor();
            Card(phone, "Clienti", "101 Condominio Roma Uno");
            phone.Tap("Estratto conto");
            See(phone, "Partita: 12");
            // The item is removed after the list has shown it and before the tap, so the detail
            // must be fetched again on the tap to show no data.
            lock (store) store.Invoices.RemoveAll(i => i.NumDoc == "12");
            phone.Tap("Partita: 12");
            See(phone, "Nessun dato da visualizzare");
        }

        [Fact]
        public void J24_AdministratorCard_CustomersElevatorsAndStatement()
        {
            var phone = Supervisor();
            Card(phone, "Amministratori", "201 Studio Bianchi");
            // The administrator's customer tab lists customer 102 and not customer 103.
            Assert.Contains("studio@bianchi.example", phone.Screen());
            phone.Tap("Cliente");
            See(phone, "[102 - Hotel Verdi S.p.A.");
            Assert.DoesNotContain("Garibaldi", phone.Screen());
            phone.Tap("Impianto");
            See(phone, "[IMP002 MI-VERDI-12");

            phone.Tap("Estratto conto");
            // 976,00 is one customer's gross balance and 2.506,00 is the administrator's gross
            // total; the collection pages below show the same total.
            See(phone, "Saldo lordo: 976,00");
            Assert.Contains("Totale lordo:", phone.Screen());
            Assert.Contains("2.506,00", phone.Screen());
            // Tapping a customer header narrows the statement to that customer's items, and the
            // administrator's header line stays on the screen.
            phone.Tap("Cliente: 102");
            See(phone, "row: Fattura | Partita: 30 del 01/02/2024");
            Assert.Contains("201 - Studio Bianchi Amministrazioni", phone.Screen());

            // Two Backs leave the statement and return to the administrator card. The customer row
            // then opens as a modal customer page, not as a card.
            phone.Back();
            phone.Back();
            See(phone, "studio@bianchi.example");
            phone.Tap("102 - Hotel Verdi");
            See(phone, "02 2345679");
            Assert.Contains("== ModalPage: Cliente", phone.Screen());
        }

        // The administrator link of an elevator's registry opens the administrator's card, with its statement and collections.
        [Fact]
        public void AdministratorCard_FromElevatorRegistry_StatementAndCollections()
        {
            var phone = Supervisor();
            Card(phone, "Clienti", "101 Condominio Roma Uno");
            phone.Tap("Impianto");
            // From the elevator's registry, the administrator link leads to the same card as the
            // home tile in J24, with the same 2.506,00 total.
            Tap(phone, "IMP001 MI-ROMA-1");
            Tap(phone, "201 - Studio Bianchi Amministrazioni");
            See(phone, "studio@bianchi.example");
            phone.Tap("Estratto conto");
            See(phone, "Totale lordo:");
            Assert.Contains("2.506,00", phone.Screen());
            // Back returns to the card, so the statement and the collections both open from one
            // card.
            phone.Back();
            See(phone, "studio@bianchi.example");
            phone.Tap("Incassi");
            See(phone, "Totale dovuto: 2.506,00 Totale partite");
        }

        [Fact]
        public void J25_CollectPayment_ItemNoteCashChequeThenSend()
        {
            var photo = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAACCAIAAADwyuo0AAAAEElEQVR4nGP4z8AARwzIHABvqgf5gNwAKAAAAABJRU5ErkJggg==");
            // The PNG bytes go to a file in the test folder so that the phone's photo picker can
            // return it for the cheque later.
            string png = Path.Combine(Directory.CreateDirectory(folder).FullName, "cheque.png");
            File.WriteAllBytes(png, photo);
            var phone = Supervisor();
            Card(phone, "Clienti", "101 Condominio Roma Uno");
            phone.Tap("Incassi");
            See(phone, "Totale dovuto: 1.530,00 Totale partite");
            // The customer header's icon button expands its items; the payment button found below
            // item 45 then opens the choice of payment type.
            phone.Tap(NumberOf(phone, "[]", "101- Condominio Roma Uno"));
            phone.Tap(NumberOf(phone, "[Gestisci pagamento]", "Partita 45"));
            See(phone, "Selezionare il tipo di pagamento");
            phone.Tap("Lordo");
            phone.Tap("Salva");
            See(phone, "Totale dovuto: 1.530,00 Totale partite");
            // Choosing Lordo changes the item in the store at once, before any money is taken:
            // state 2 with PayNetGross 1, where net gives 0 in the next test.
            lock (store) Assert.Equal(("2", "1"), store.Invoices.Where(i => i.NumDoc == "45").Select(i => (i.State, i.PayNetGross)).Single());

            phone.Tap("Note");
            See(phone, "[Elimina]");
            phone.Type("Note:", "Ripassare venerdì");
            phone.Tap("Salva");
            See(phone, "Totale dovuto: 1.530,00 Totale partite");
            // The note is saved against customer code 101 and is later sent along with the
            // encashment.
            lock (store) Assert.Equal("Ripassare venerdì", store.AccountingNotes.Single(n => n.CustomerCode == "101").Text);

            phone.Tap("Registrazione Incassi");
            See(phone, "[Riepilogo Finale]");
            // With nothing collected, the final summary does not go on; it only offers Chiudi.
            phone.Tap("Riepilogo Finale");
            See(phone, "nessun importo incassato");
            phone.Answer("Chiudi");

            // Aggiungi records a cash payment of 300.
            phone.Tap("Aggiungi");
            See(phone, "Importo:");
            phone.Type("Importo", "300");
            phone.Tap("Salva");
            See(phone, "[Aggiungi assegno]");
            phone.Tap("Aggiungi assegno");
            See(phone, "[Foto Assegno]");
            // A cheque saved without an amount is refused. After the message is dismissed, the
            // form is still there for the amount, number, date and photo.
            phone.Tap("Salva");
            See(phone, "Inserire l'importo");
            phone.Answer("Ok");
            phone.Type("Importo", "310");
            phone.Type("Numero", "A-123456");
            // The date is typed as year-month-day and comes back in the cheque row as
            // day/month/year without leading zeros.
            phone.Type("Data:", "2024-05-10");
            phone.Tap("Foto Assegno");
            phone.Photo(png);
            phone.Tap("Salva");
            See(phone, "A-123456 del 10/5/2024");
            lock (store)
            {
                // Both payments wait in TempPayments until they are sent: the cheque of 310 and
                // the cash of 300, together 610, the gross balance of item 45.
                var cheque = store.TempPayments.Single(p => p.Type == RenbeRex.ElevApp.Model.EnPaymentType.BankCheck);
                Assert.Equal(310, cheque.Amount);
                // The photo is stored as base64, and only its first bytes are compared with the
                // file, so trailing bytes would not fail the check.
                Assert.Equal(photo, Convert.FromBase64String(cheque.Photo).Take(photo.Length));
                Assert.Equal(300, store.TempPayments.Single(p => p.Type == RenbeRex.ElevApp.Model.EnPaymentType.Cash).Amount);
            }

            phone.Tap("Riepilogo Finale");
            See(phone, "[Invia dati]");
            // Sending turns the waiting payments into one encashment, and the amount due falls by
            // what was collected: 1.530,00 - 610 = 920,00.
            phone.Tap("Invia dati");
            See(phone, "Dati inviati");
            phone.Answer("OK");
            See(phone, "Totale dovuto: 920,00");
            lock (store)
            {
                var sent = store.Encashments.Single();
                // The single encashment holds customer 101, item 45 at 610, both payments and the
                // note; the invoice becomes state 5 with no residual left.
                Assert.Equal(("101", 610.0, 2, "Ripassare venerdì"), (sent.CustomerCode, sent.Items.Single(i => i.NumDoc == "45").Amount, sent.Payments.Count, sent.Note));
                Assert.Equal(("5", 0.0), store.Invoices.Where(i => i.NumDoc == "45").Select(i => (i.State, i.ResidualGross)).Single());
                Assert.Empty(store.TempPayments);
            }
            // Reopening the customer's items shows item 45 as gross, paid in full and transmitted.
            phone.Tap(NumberOf(phone, "[]", "101- Condominio Roma Uno"));
            See(phone, "LORDO - A saldo TRASMESSO");
        }

        // The administrator's collection: "incassa tutto" takes every open item, net where the customer
        // withholds; "annulla tutto" drops the choices; an item on account needs a valid amount.
        [Fact]
        public void Collection_ByAdministrator_PayAllCancelAllAndAmountOnAccount()
        {
            var phone = Supervisor();
            Card(phone, "Amministratori", "201 Studio Bianchi");
            phone.Tap("Incassi");
            See(phone, "Totale dovuto: 2.506,00 Totale partite");
            phone.Tap(NumberOf(phone, "[]", "101- Condominio Roma Uno"));
            // Incassa tutto under customer 101 marks only that customer's items: each gets state 2
            // and PayNetGross 0 (net), while customer 102's item keeps state 1.
            phone.Tap("Incassa tutto");
            phone.Answer("Si");
            See(phone, "NETTO - A saldo");
            lock (store) Assert.All(store.Invoices.Where(i => i.CustomerCode == "101"), i => Assert.Equal(("2", "0"), (i.State, i.PayNetGross)));
            lock (store) Assert.Equal("1", store.Invoices.Single(i => i.CustomerCode == "102").State);

            // Annulla Tutto puts each of customer 101's items back to state 1 with PayNetGross -1.
            phone.Tap("Annulla Tutto");
            phone.Answer("Si");
            See(phone, "[Incassa tutto]");
            lock (store) Assert.All(store.Invoices.Where(i => i.CustomerCode == "101"), i => Assert.Equal(("1", "-1"), (i.State, i.PayNetGross)));

            phone.Tap(NumberOf(phone, "[Gestisci pagamento]", "Partita 12"));
            See(phone, "Selezionare il tipo di pagamento");
            // A down payment that is not a number is refused; Cancel closes the message and keeps
            // the form open for a new amount.
            phone.Tap("In Acconto");
            phone.Type("Acconto", "molto");
            phone.Tap("Salva");
            See(phone, "Inserire un importo valido");
            phone.Answer("Cancel");
            // A valid 400 puts item 12 in state 3 with AmountDown 400. The amount due does not
            // change, because nothing has been sent yet.
            phone.Type("Acconto", "400");
            phone.Tap("Salva");
            See(phone, "Totale dovuto: 2.506,00 Totale partite");
            lock (store) Assert.Equal(("3", 400.0), store.Invoices.Where(i => i.NumDoc == "12").Select(i => (i.State, i.AmountDown)).Single());
        }
    }
}
