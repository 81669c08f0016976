// The warehouse movements (J28) and the inventory count (J29), over the rows of Store.Warehouse.cs.
// Client_Products and Client_Inventory unpack only Success, so every read answers Success; a refused
// change answers Error (the app then shows its own message). An article nobody has is answered as
// the app expects one it cannot code: described "** Non codificato **", which its pages show but
// never confirm.
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.AppMag.Model;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.Global.Model;
using WireArticle = RenbeRex.ElevApp.Model.Inventory.Article;

namespace ElevAppServer
{
    public partial class ProductsService
    {
        internal const string NotCoded = "** Non codificato **";

        public Results List_Get_CausaliMagazzino(string deviceId)
        {
            lock (S) return S.UserOfDevice(deviceId) == null ? NotLoggedIn() : R(EnResultsType.Success, S.WarehouseCauses.ToList());
        }

        public Results Get_CausaleMagazzino(string deviceId, byte causale)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var cause = S.WarehouseCauses.FirstOrDefault(c => c.Code == causale);
                return cause == null ? R(EnResultsType.NoData, null, "Causale sconosciuta: " + causale) : R(EnResultsType.Success, cause);
            }
        }

        public Results Get_ListTipoDocumento(string deviceId)
        {
            lock (S) return S.UserOfDevice(deviceId) == null ? NotLoggedIn() : R(EnResultsType.Success, S.DocumentTypes.ToList());
        }

        public Results DecodificaArticoloDaBarcode(string deviceId, string barcode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var a = S.ArticleOf(null, null, barcode);
                return R(EnResultsType.Success, a == null ? new Articolo { Code = "", Famiglia = "", Barcode = barcode, Description = NotCoded } : ToArticolo(a));
            }
        }

        /// <summary>
        /// The articles matching every text given: ricercaPer "1" means the texts start the field,
        /// otherwise they occur in it. The state flags that are true pick the states shown; with none
        /// true every state is shown.
        /// </summary>
        public Results Get_ListaArticoli(string deviceId, string famigliaArticolo, string codArticolo, string barcode, string descrizione, bool? attivi, bool? eliminabili, bool? fuoriListino, bool? NonUtilizzabili, string RicercaPer)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                bool Fits(string text, string value) => string.IsNullOrWhiteSpace(text)
                    || (RicercaPer == "1" ? (value ?? "").StartsWith(text.Trim(), StringComparison.OrdinalIgnoreCase) : Store.Matches(text, value));
                var states = new[] { (attivi, EnStatoArticolo.StatoAttivo), (eliminabili, EnStatoArticolo.StatoEliminabile),
                    (fuoriListino, EnStatoArticolo.StatoFuoriListino), (NonUtilizzabili, EnStatoArticolo.StatoNonUtilizzabile) }
                    .Where(f => f.Item1 == true).Select(f => f.Item2).ToList();
                return R(EnResultsType.Success, S.Articles.Where(a => Fits(famigliaArticolo, a.Family) && Fits(codArticolo, a.Code) && Fits(barcode, a.Barcode)
                        && Fits(descrizione, a.Description) && (states.Count == 0 || states.Contains(a.State)))
                    .OrderBy(a => a.Family).ThenBy(a => a.Code).Select(ToArticolo).ToList());
            }
        }

        /// <summary>The lines this device has read and not sent yet, in the order read.</summary>
        public Results List_Articoli(string deviceId)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.Success, S.ArticlesRead.Where(l => l.DeviceId == deviceId).OrderBy(l => l.Sequence).Select(l => new ArticoloLetto_ListItem
                {
                    Id = l.Id, Code = l.Code, Famiglia = l.Family, Codice_Completo = l.Family + l.Code, Description = l.Description, Quantita = l.Quantity,
                    SequenzaEsterna = l.Sequence, Barcode = l.Barcode, tipoDocumento = l.DocumentType, tipoOperazione = l.Operation, codiceCausale = l.Cause,
                    codiceCausaleDuplicazione = l.DuplicationCause, codiceMagazzinoScarico = l.UnloadWarehouse, codiceMagazzinoCarico = l.LoadWarehouse
                }).ToList());
            }
        }

        public Results List_Get_ArticoliLetti(string deviceId) => List_Articoli(deviceId);

        /// <summary>
        /// Adds a line for the article named by its code (alone or after its family) or barcode; with
        /// the Idkey of one of the device's lines, that line takes the new values instead.
        /// </summary>
        public Results AggiungiArticoloLetto(string deviceId, byte? tipoDocumento, byte? tipoOperazione, byte? codiceCausale, byte? codiceCausaleDuplicazione, int? codiceMagazzinoScarico, int? codiceMagazzinoCarico, int sequenza, string barcodeArticolo, string codiceArticolo, string descrizioneArticolo, double quantita, string Idkey)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var a = S.ArticleOf(null, codiceArticolo) ?? S.ArticleOf(null, null, barcodeArticolo);
                if (a == null) return R(EnResultsType.Error, null, $"Articolo sconosciuto: {codiceArticolo} {barcodeArticolo}");
                var line = S.ArticlesRead.FirstOrDefault(l => l.DeviceId == deviceId && !string.IsNullOrEmpty(Idkey) && l.Id == Idkey);
                if (line == null) S.ArticlesRead.Add(line = new ArticleRead { Id = Guid.NewGuid().ToString("N"), DeviceId = deviceId });
                line.Sequence = sequenza; line.DocumentType = tipoDocumento; line.Operation = tipoOperazione; line.Cause = codiceCausale;
                line.DuplicationCause = codiceCausaleDuplicazione; line.UnloadWarehouse = codiceMagazzinoScarico; line.LoadWarehouse = codiceMagazzinoCarico;
                line.Barcode = a.Barcode; line.Family = a.Family; line.Code = a.Code; line.Description = a.Description; line.Quantity = quantita;
                return R(EnResultsType.Success, line.Id);
            }
        }

        public Results ModificaArticoloLetto(string deviceId, string idRiga, double quantita)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var line = S.ArticlesRead.FirstOrDefault(l => l.DeviceId == deviceId && l.Id == idRiga);
                if (line == null) return R(EnResultsType.NoData, null, "Riga non trovata: " + idRiga);
                if (quantita < 0) return R(EnResultsType.Error, null, "Quantità negativa");
                line.Quantity = quantita;
                return R(EnResultsType.Success);
            }
        }

        public Results EliminaArticoloLetto(string deviceId, string idRiga)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return S.ArticlesRead.RemoveAll(l => l.DeviceId == deviceId && l.Id == idRiga) == 0 && S.InterventionArticles.RemoveAll(l => l.Id == idRiga) == 0
                    ? R(EnResultsType.NoData, null, "Riga non trovata: " + idRiga) : R(EnResultsType.Success);
            }
        }

        /// <summary>
        /// Writes one movement for each line sent: its quantity leaves the unload warehouse and enters
        /// the load one. A line of an unknown article or warehouse, or one taking more than a warehouse
        /// holds, refuses them all. The lines written are no longer the device's to send.
        /// </summary>
        public Results ScriviMovimentiCaricoScarico(string deviceId, List<ArticoloLetto_ListItem> listaArticoli)
        {
            lock (S)
            {
                var user = S.UserOfDevice(deviceId);
                if (user == null) return NotLoggedIn();
                if (listaArticoli == null || listaArticoli.Count == 0) return R(EnResultsType.Error, null, "Nessuna riga da inviare");
                int? Used(int? warehouse) => warehouse > 0 ? warehouse : null;
                var lines = listaArticoli.Select(l => (l, a: S.ArticleOf(l.Famiglia, l.Code) ?? S.ArticleOf(null, l.Codice_Completo))).ToList();
                foreach (var (l, a) in lines)
                {
                    if (a == null) return R(EnResultsType.Error, null, "Articolo sconosciuto: " + l.Codice_Completo);
                    foreach (var w in new[] { Used(l.codiceMagazzinoScarico), Used(l.codiceMagazzinoCarico) })
                        if (w != null && !S.Warehouses.Any(m => m.Code == w)) return R(EnResultsType.Error, null, "Magazzino sconosciuto: " + w);
                }
                foreach (var taken in lines.Where(x => Used(x.l.codiceMagazzinoScarico) != null).GroupBy(x => (x.a, w: x.l.codiceMagazzinoScarico.Value)))
                    if (taken.Sum(x => x.l.Quantita) > taken.Key.a.Stock.GetValueOrDefault(taken.Key.w))
                        return R(EnResultsType.Error, null, $"Giacenza insufficiente: {taken.Key.a.Family}-{taken.Key.a.Code} nel magazzino {taken.Key.w}");

                var numbers = new List<int>();
                foreach (var (l, a) in lines)
                {
                    var m = new StockMovement
                    {
                        Number = S.Movements.Select(x => x.Number).DefaultIfEmpty(0).Max() + 1, When = DateTime.Now, User = user.Code, DocumentType = l.tipoDocumento,
                        Cause = l.codiceCausale, UnloadWarehouse = Used(l.codiceMagazzinoScarico), LoadWarehouse = Used(l.codiceMagazzinoCarico), Family = a.Family, Code = a.Code, Quantity = l.Quantita
                    };
                    if (m.UnloadWarehouse != null) a.Stock[m.UnloadWarehouse.Value] = a.Stock.GetValueOrDefault(m.UnloadWarehouse.Value) - m.Quantity;
                    if (m.LoadWarehouse != null) a.Stock[m.LoadWarehouse.Value] = a.Stock.GetValueOrDefault(m.LoadWarehouse.Value) + m.Quantity;
                    S.Movements.Add(m);
                    numbers.Add(m.Number);
                    S.ArticlesRead.RemoveAll(x => x.DeviceId == deviceId && x.Id == l.Id);
                }
                return R(EnResultsType.Success, numbers);
            }
        }

        static Articolo ToArticolo(Article a) => new Articolo { Code = a.Code, Famiglia = a.Family, Barcode = a.Barcode, Description = a.Description, Stato = a.State };
    }

    public partial class InventoryService
    {
        public Results List_Get_Magazzini(string deviceId, bool sedi, bool DaInterventi)
        {
            lock (S) return S.UserOfDevice(deviceId) == null ? NotLoggedIn() : R(EnResultsType.Success, S.Warehouses.ToList());
        }

        /// <summary>The articles the warehouse holds whose family, code, barcode and description hold the texts given; a page of top from index.</summary>
        public Results Get_ListaArticoli(string deviceId, string famigliaArticolo, int magazzino, string codArticolo, string barcode, string descrizione, string NFC, int index, int top)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var rows = S.Articles.Where(a => a.Stock.ContainsKey(magazzino) && Store.Matches(famigliaArticolo, a.Family) && Store.Matches(codArticolo, a.Code)
                        && Store.Matches(barcode, a.Barcode) && Store.Matches(descrizione, a.Description))
                    .OrderBy(a => a.Family).ThenBy(a => a.Code).Skip(Math.Max(index, 0));
                if (top > 0) rows = rows.Take(top);
                return R(EnResultsType.Success, rows.Select(ToArticle).ToList());
            }
        }

        public Results Get_Articolo(string deviceId, string famigliaArticolo, string codArticolo, string barcode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                var a = S.ArticleOf(famigliaArticolo, codArticolo, barcode);
                return R(EnResultsType.Success, a == null ? new WireArticle { Family = "", Code = string.IsNullOrEmpty(barcode) ? codArticolo : barcode, Um = "", Description = ProductsService.NotCoded } : ToArticle(a));
            }
        }

        /// <summary>
        /// Adds the quantity to the article's count numRilevazione in the warehouse (the warehouse's
        /// current count when it is 0 or less). The app shows the first validation's text.
        /// </summary>
        public Results Insert_ArticoloInventario_mobile(string deviceId, int magazzino, string famigliaArticolo, string codArticolo, double quantità, int numRilevazione)
        {
            lock (S)
            {
                var user = S.UserOfDevice(deviceId);
                if (user == null) return NotLoggedIn();
                var a = S.ArticleOf(famigliaArticolo, codArticolo);
                string refused = a == null ? $"articolo {famigliaArticolo}-{codArticolo} sconosciuto" : !S.Warehouses.Any(w => w.Code == magazzino) ? "magazzino sconosciuto: " + magazzino
                    : quantità < 0 ? "quantità negativa" : null;
                if (refused != null) return R(EnResultsType.Success, new List<Validation> { new Validation { ValidateType = EnValidateType.Error, Text = " " + refused } });
                int number = numRilevazione > 0 ? numRilevazione : S.CurrentCountOf(magazzino);
                var count = S.InventoryCounts.FirstOrDefault(c => c.Warehouse == magazzino && c.Number == number && Store.Same(c.Family, a.Family) && Store.Same(c.Code, a.Code));
                if (count == null) S.InventoryCounts.Add(count = new InventoryCount { Warehouse = magazzino, Family = a.Family, Code = a.Code, Number = number });
                count.Quantity += quantità;
                count.User = user.Code;
                count.When = DateTime.Now;
                return R(EnResultsType.Success, new List<Validation> { new Validation { ValidateType = EnValidateType.OperationOk,
                    Text = $" {a.Description} + {quantità} {a.Um}, rilevazione {number}: {count.Quantity} {a.Um}" } });
            }
        }

        /// <summary>What the warehouse's current count holds of the article, -1 when it holds none.</summary>
        public Results Get_Rilevazione(string deviceId, int magazzino, string famigliaArticolo, string codArticolo, string barcode)
        {
            lock (S)
            {
                if (S.UserOfDevice(deviceId) == null) return NotLoggedIn();
                return R(EnResultsType.Success, CountsOf(magazzino, famigliaArticolo, codArticolo, barcode).Last());
            }
        }

        /// <summary>The article's quantity in each count of the warehouse, from number 1 (-1 where it was not counted).</summary>
        public Results Get_Rilevazioni(string deviceId, int magazzino, string famigliaArticolo, string codArticolo, string barcode)
        {
            lock (S) return S.UserOfDevice(deviceId) == null ? NotLoggedIn() : R(EnResultsType.Success, CountsOf(magazzino, famigliaArticolo, codArticolo, barcode));
        }

        List<double> CountsOf(int warehouse, string family, string code, string barcode)
        {
            var a = S.ArticleOf(family, code, barcode);
            return Enumerable.Range(1, S.CurrentCountOf(warehouse)).Select(n => S.InventoryCounts
                .FirstOrDefault(c => a != null && c.Warehouse == warehouse && c.Number == n && Store.Same(c.Family, a.Family) && Store.Same(c.Code, a.Code))?.Quantity ?? -1).ToList();
        }

        static WireArticle ToArticle(Article a) => new WireArticle { Family = a.Family, Code = a.Code, Description = a.Description, Um = a.Um, StatoArticolo = a.State };
    }
}
