/*
 * Wraps an inventory web service for a mobile client: the constructor builds one proxy from the
 * base URL and credential, and each data method calls it with the device id and its filters. Every
 * call goes through the same pattern: any exception is swallowed and turned into a null Result,
 * and only a Success reply has its DataResult cast to the expected type. Otherwise callers get
 * null, or 0 for the single reading. Two further methods return fixed option lists without calling
 * the service.
 */
using RenbeRex.AppMag.Model;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile;
using RenbeRex.Global.Model;
using System.Collections.Generic;
using System.ServiceModel;
using RenbeRex.ElevApp.Model.Inventory;

namespace GaltaZa.Client.BL.Client
{
    public class Client_Inventory : ClientBase
    {
        /// <summary>
        /// Single proxy created once in the constructor and reused by every method of this
        /// instance.
        /// </summary>
        InventoryClient client;
        /// <summary>
        /// Shared by all methods and overwritten by each call; each method reads it straight after
        /// its own call.
        /// </summary>
        RenbeRex.ElevApp.Services.Model.Results Result;

        /// <summary>
        /// UrlBase must be set before the proxy is built, because both the endpoint address and the
        /// proxy are derived from it plus the service path.
        /// </summary>
        public Client_Inventory(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            address = new EndpointAddress(UrlBase + "/InventoryServices.svc");
            client = new InventoryClient(UrlBase, Credential);
        }

        /// <summary>
        /// AddHeader runs before the proxy is handed out; the methods below use the field directly
        /// and do not call it.
        /// </summary>
        public InventoryClient Client()
        {
            AddHeader();
            return client;
        }

        #region Correzione rilevazione
        internal double Get_Rilevazione(int magazzino, string family, string code, string barcode)
        {
            try
            {
                // Arguments are evaluated inside the try, so a failure while reading
                // App.BL.DeviceId is also caught and ends as a null Result.
                Result = client.Get_Rilevazione(App.BL.DeviceId, magazzino, family, code, barcode);
            }
            catch {
                //Errore
                Result = null;
            }
            // A failed call and a reading of zero both return 0, so callers cannot tell them apart
            // from the value alone. The cast is outside the try, so a DataResult that is not a
            // double throws to the caller.
            if (Result != null && Result.ResultCode == RenbeRex.ElevApp.Services.Model.EnResultsType.Success)
                return (double)Result.DataResult;
            else
                return 0;
        }

        internal List<double> Get_Rilevazioni(int magazzino, string family, string code, string barcode)
        {
            try
            {
                Result = client.Get_Rilevazioni(App.BL.DeviceId, magazzino, family, code, barcode);
            }
            catch
            {
                //Errore
                Result = null;
            }
            // Null means the call failed or did not succeed. An empty list, if one is returned, is
            // a valid answer.
            if (Result != null && Result.ResultCode == RenbeRex.ElevApp.Services.Model.EnResultsType.Success)
                return (List<double>)Result.DataResult;
            else
                return null;
        }
        #endregion

        #region Magazzino
        /// <summary>
        /// The two flags are passed unchanged to the service, which decides how they filter the
        /// warehouses.
        /// </summary>
        public List<Magazzini> List_Get_Magazzini(bool sedi, bool DaInterventi)
        {
            try
            {
                Result = client.List_Get_Magazzini(App.BL.DeviceId, sedi, DaInterventi);
            }
            catch { 
                //Errore
                Result = null;
            }
            if (Result != null && Result.ResultCode == RenbeRex.ElevApp.Services.Model.EnResultsType.Success)
                return (List<Magazzini>)Result.DataResult;
            else
                return null;
        }

        /// <summary>
        /// The numeric values 1 and 2 pair with the labels "Inizia con..." and "Contiene...". A new
        /// list is built on every call.
        /// </summary>
        public List<Magazzino_ModalitaRicerca> Get_ListModalitàRicerca()
        {
            return new List<Magazzino_ModalitaRicerca>()
            {
                new Magazzino_ModalitaRicerca(){ Modalità = "Inizia con...", Valore = 1 },
                new Magazzino_ModalitaRicerca(){ Modalità = "Contiene...", Valore = 2 },
            };
        }
        #endregion

        /// <summary>
        /// Same pattern as the search modes: the label is shown and Valore identifies the chosen
        /// entry mode.
        /// </summary>
        public List<Inventario_ModalitàInserimento> Get_ListModalitàInserimento()
        {
            return new List<Inventario_ModalitàInserimento>()
            {
                new Inventario_ModalitàInserimento(){ Modalità = "Da lettura Barcode", Valore = 1 },
                new Inventario_ModalitàInserimento(){ Modalità = "Da ricerca codice articolo", Valore = 2 },
                new Inventario_ModalitàInserimento(){ Modalità = "Da ricerca descrizione articolo", Valore = 3 },
                new Inventario_ModalitàInserimento(){ Modalità = "Da lettura Tag NFC", Valore = 4 },
            };
        }

        #region Articolo
        internal List<Article> Get_ListaArticoli(int codMagazzino, string famigliaArticolo, string codArticolo, string barcode, string descrizione)
        {
            try
            {
                // The service takes the family before the warehouse code, the reverse of this
                // method's parameters. The trailing "", 0 and 50 are fixed on every call.
                Result = client.Get_ListaArticoli(App.BL.DeviceId, famigliaArticolo, codMagazzino, codArticolo, barcode, descrizione, "", 0, 50);
            }
            catch
            {
                //Errore
                Result = null;
            }
            if (Result != null && Result.ResultCode == RenbeRex.ElevApp.Services.Model.EnResultsType.Success)
                return (List<Article>)Result.DataResult;
            else
                return null;
        }

        internal Article Get_Articolo(string famigliaArticolo, string codArticolo, string barcode)
        {
            try
            {
                Result = client.Get_Articolo(App.BL.DeviceId, famigliaArticolo, codArticolo, barcode);
            }
            catch
            {
                //Errore
                Result = null;
            }
            if (Result != null && Result.ResultCode == RenbeRex.ElevApp.Services.Model.EnResultsType.Success)
                return (Article)Result.DataResult;
            else
                return null;
        }

        public List<Validation> Insert_ArticoloInventario(int magazzino, string famigliaArticolo, string codArticolo, double quantità, int numRilevazione)
        {
            try
            {
                // The username is read inside the try, so a null UtenteLoggato throws there, is
                // caught, and the method returns null.
                Result = client.Insert_ArticoloInventario_mobile(App.BL.DeviceId, magazzino, famigliaArticolo, codArticolo, quantità, numRilevazione, App.BL.UtenteLoggato.Username);
            }
            catch
            {
                //Errore
                Result = null;
            }

            // The returned Validation list comes from the service. Null is returned only when the
            // call failed or was not Success.
            if (Result != null && Result.ResultCode == RenbeRex.ElevApp.Services.Model.EnResultsType.Success)
                return (List<Validation>)Result.DataResult;
            else
                return null;
        }
        #endregion
    }
}
