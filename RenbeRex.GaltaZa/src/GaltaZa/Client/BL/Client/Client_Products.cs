/*
 * Queries warehouses, stock reasons, document types and articles, and keeps article readings for
 * this device and for interventions, all through one generated proxy that receives App.BL's device
 * id first on each request. Every method wraps its proxy call in a try and keeps the reply in the
 * inherited Result field. Where a method returns data, it casts DataResult after checking the
 * code; the cast is outside the try, so a DataResult of another type throws to the caller. The
 * reading methods work on the same rows: AggiungiArticoloLetto adds them, List_Articoli and
 * Get_ElencoArticoloAggiunto list them, ModificaArticoloLetto and EliminaArticoloLetto address
 * them by row id, and ScriviMovimentiCaricoScarico takes a list of them.
 */
using System.Collections.Generic;
using System.Linq;
using RenbeRex.AppMag.Model;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.GaltaZa.MasterDetail;
using System.ServiceModel;

namespace GaltaZa.Client.BL.Client
{
    /// <summary>
    /// Wraps the products and warehouse service: warehouses, articles, barcodes, read articles and
    /// stock movements. Only a Success result is unpacked: otherwise lists come back empty, single
    /// items null and counts 0, and the changes do not report their outcome.
    /// </summary>
    public class Client_Products : ClientBase
    {
        RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.ProductsClient client;

        public Client_Products(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            address = new EndpointAddress(UrlBase + "/ProductsServices.svc");
            client = new RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.ProductsClient(UrlBase, Credential);
        }

        #region Magazzino
        public List<Magazzini> Get_Magazzino(bool sedi, bool daInterventi)
        {
            try
            {
                Result = client.List_Get_Magazzini(App.BL.DeviceId, sedi, daInterventi);
            }
            catch
            {
                Result = null;
            }
            // This service's replies are checked against EnResultsType.Success, where the post-it
            // and resources wrappers check OK; any other code falls through to the empty list.
            if (Result != null && Result.ResultCode == EnResultsType.Success)
                return (List<Magazzini>)Result.DataResult;
            return new List<Magazzini>();
        }

        public CausaliMagazzino Get_CausaleMagazzino(int causale)
        {
            try
            {
                // The reason code is narrowed to a byte: outside a checked context 300 would be
                // sent as 44, so callers should keep it within 0–255.
                Result = client.Get_CausaleMagazzino(App.BL.DeviceId, (byte)causale);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.Success)
                return (CausaliMagazzino)Result.DataResult;
            // Null covers both a failed call and any reply that is not Success.
            return null;
        }

        public List<CausaliMagazzino> List_Get_CausaliMagazzino()
        {
            try
            {
                Result = client.List_Get_CausaliMagazzino(App.BL.DeviceId);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.Success)
                return (List<CausaliMagazzino>)Result.DataResult;
            return new List<CausaliMagazzino>();
        }

        public List<TipoDocumento> Get_ListTipoDocumento()
        {
            try
            {
                Result = client.Get_ListTipoDocumento(App.BL.DeviceId);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.Success)
                return (List<TipoDocumento>)Result.DataResult;
            return new List<TipoDocumento>();
        }
        #endregion

        #region Articoli letti
        /// <summary>
        /// The readings stored for this device and not yet sent as movements.
        /// </summary>
        public List<ArticoloLetto_ListItem> List_Articoli()
        {
            try
            {
                Result = client.List_Articoli(App.BL.DeviceId);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.Success)
                return (List<ArticoloLetto_ListItem>)Result.DataResult;
            return new List<ArticoloLetto_ListItem>();
        }

        /// <summary>
        /// Turns the readings into stock movements and returns their reference numbers.
        /// </summary>
        public List<int> ScriviMovimentiCaricoScarico(List<ArticoloLetto_ListItem> listaArticoli)
        {
            try
            {
                // The list is sent as given. An empty result cannot tell a failed call from a
                // success that produced no movements.
                Result = client.ScriviMovimentiCaricoScarico(App.BL.DeviceId, listaArticoli);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.Success)
                return (List<int>)Result.DataResult;
            return new List<int>();
        }

        /// <summary>
        /// Stores a reading; the sequence numbers the readings of this device. No key is sent, so
        /// the service adds a new row.
        /// </summary>
        public void AggiungiArticoloLetto(int sequenza, byte? tipoDocumento, byte? tipoOperazione, byte? codiceCausale, byte? codiceCausaleDuplicazione,
            int? codiceMagazzinoScarico, int? codiceMagazzinoCarico, string barcodeArticolo, string codiceArticolo, string descrizioneArticolo, double quantita)
        {
            try
            {
                // The proxy takes sequenza after the two warehouse codes, not first as in this
                // method's signature; keep both orders in step when changing either.
                Result = client.AggiungiArticoloLetto(App.BL.DeviceId, tipoDocumento, tipoOperazione, codiceCausale, codiceCausaleDuplicazione,
                    codiceMagazzinoScarico, codiceMagazzinoCarico, sequenza, barcodeArticolo, codiceArticolo, descrizioneArticolo, quantita, "");
            }
            catch
            {
                Result = null;
            }
        }

        /// <summary>
        /// The readings whose code or description contains the filter; an empty filter gives them
        /// all.
        /// </summary>
        public List<ArticoloLetto_ListItem> Get_ElencoArticoloAggiunto(string filter)
        {
            try
            {
                // All readings of the device are fetched, through List_Get_ArticoliLetti rather
                // than List_Articoli, and the filter is applied afterwards on the device.
                Result = client.List_Get_ArticoliLetti(App.BL.DeviceId);
            }
            catch
            {
                Result = null;
            }
            // Matching is an ordinal, case-sensitive Contains on Code and Description joined by a
            // space, with a null part counting as empty. For Code "A12" and Description "Pump" the
            // text is "A12 Pump", which "12 P" matches across the join but "pump" does not. A null
            // filter also returns every reading.
            if (Result != null && Result.ResultCode == EnResultsType.Success)
                return ((List<ArticoloLetto_ListItem>)Result.DataResult)
                    .Where(M => string.IsNullOrEmpty(filter) || (M.Code + " " + M.Description).Contains(filter)).ToList();
            return new List<ArticoloLetto_ListItem>();
        }

        public void ModificaArticoloLetto(string idRiga, double quantita)
        {
            try
            {
                Result = client.ModificaArticoloLetto(App.BL.DeviceId, idRiga, quantita);
            }
            catch
            {
                Result = null;
            }
        }

        /// <summary>
        /// As with every change here, Result keeps the reply, or null after an exception, until the
        /// next call overwrites it.
        /// </summary>
        public void EliminaArticoloLetto(string idRiga)
        {
            try
            {
                Result = client.EliminaArticoloLetto(App.BL.DeviceId, idRiga);
            }
            catch
            {
                Result = null;
            }
        }
        #endregion

        #region Articoli
        /// <summary>
        /// Null flags do not filter on that state; ricercaPer tells the service how to match the
        /// texts.
        /// </summary>
        public List<Articolo> Get_ListaArticoli(string famigliaArticolo, string codArticolo, string barcode, string descrizione,
            bool? attivi, bool? eliminabili, bool? fuoriListino, bool? nonUtilizzabili, string ricercaPer = "")
        {
            try
            {
                // All nine filters go to the proxy unchanged; nothing here matches or trims the
                // texts.
                Result = client.Get_ListaArticoli(App.BL.DeviceId, famigliaArticolo, codArticolo, barcode, descrizione, attivi, eliminabili, fuoriListino, nonUtilizzabili, ricercaPer);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.Success)
                return (List<Articolo>)Result.DataResult;
            return new List<Articolo>();
        }

        public Articolo DecodificaArticoloDaBarcode(string barcode)
        {
            try
            {
                // Null when the call fails or the reply is not Success, so a failed call cannot be
                // told from any other non-Success reply.
                Result = client.DecodificaArticoloDaBarcode(App.BL.DeviceId, barcode);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.Success)
                return (Articolo)Result.DataResult;
            return null;
        }
        #endregion

        #region Materiali degli interventi
        /// <summary>
        /// A call is keyed by number and year, a visit by date (as an int) and type, a repair by
        /// its order id; the other keys are null or empty.
        /// </summary>
        public List<ArticoloLetto_ListItem> Get_Intervento_ElencoArticoli(int? progChiamata, int? anno, int? dataVisita, string tipoVisita, string codiceImpianto, string idCommessa)
        {
            try
            {
                Result = client.Get_Intervento_ElencoArticoli(App.BL.DeviceId, progChiamata, anno, dataVisita, tipoVisita, codiceImpianto, idCommessa);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.Success)
                return (List<ArticoloLetto_ListItem>)Result.DataResult;
            return new List<ArticoloLetto_ListItem>();
        }

        /// <summary>
        /// Unlike the other intervention methods, this count also takes ditta, which goes to the
        /// proxy right after the device id. 0 is returned both for a failed call and for a real
        /// count of zero.
        /// </summary>
        public int Get_Intervento_TotaleArticoliLetti(string ditta, int? progChiamata, int? anno, int? dataVisita, string tipoVisita, string codiceImpianto, string idCommessa)
        {
            try
            {
                Result = client.Get_Intervento_TotaleArticoliLetti(App.BL.DeviceId, ditta, progChiamata, anno, dataVisita, tipoVisita, codiceImpianto, idCommessa);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.Success)
                return (int)Result.DataResult;
            return 0;
        }

        /// <summary>
        /// Adds or, with the key of an existing row, changes an article used on the intervention.
        /// The logged-in user's description is sent with it. True when the service accepted it.
        /// </summary>
        public bool Intervento_AggiungiArticoloLetto(int sequenza, int? progChiamata, int? anno, int? dataVisita, string tipoVisita, string codiceImpianto, string idCommessa,
            byte? tipoDocumento, byte? tipoOperazione, byte? codiceCausale, byte? codiceCausaleDuplicazione, int? codiceMagazzinoScarico, int? codiceMagazzinoCarico,
            string barcodeArticolo, string codiceArticolo, string descrizioneArticolo, double quantita, string idKey)
        {
            try
            {
                // App.BL.UtenteLoggato is read inside the try, so with no logged-in user the
                // NullReferenceException is caught and the method returns false. As in
                // AggiungiArticoloLetto, sequenza moves after the warehouse codes in the proxy's
                // order, and idKey is passed last.
                Result = client.Intervento_AggiungiArticoloLetto(App.BL.DeviceId, App.BL.UtenteLoggato.UserDescription, progChiamata, anno, dataVisita, tipoVisita, codiceImpianto, idCommessa,
                    tipoDocumento, tipoOperazione, codiceCausale, codiceCausaleDuplicazione, codiceMagazzinoScarico, codiceMagazzinoCarico,
                    sequenza, barcodeArticolo, codiceArticolo, descrizioneArticolo, quantita, idKey);
            }
            catch
            {
                Result = null;
            }
            return Result != null && Result.ResultCode == EnResultsType.Success;
        }

        public ArticoloLetto_ListItem Get_ArticoloLetto(int? progChiamata, int? annoChiamata, int? dataVisita, string tipoVisita, string codiceImpianto, string idCommessa,
            string famigliaArticolo, string codiceArticolo)
        {
            try
            {
                // Besides the intervention keys, the article is picked out by its family and code
                // together.
                Result = client.Get_ArticoloLetto(App.BL.DeviceId, progChiamata, annoChiamata, dataVisita, tipoVisita, codiceImpianto, idCommessa, famigliaArticolo, codiceArticolo);
            }
            catch
            {
                Result = null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.Success)
                return (ArticoloLetto_ListItem)Result.DataResult;
            return null;
        }
        #endregion
    }
}
