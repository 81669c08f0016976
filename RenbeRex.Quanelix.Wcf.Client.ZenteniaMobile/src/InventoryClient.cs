/*
 * Client proxy for the inventory WCF service: it points at "/InventoryServices.svc" under the
 * given base URL and implements the same contract it calls. Each operation first runs Open, which
 * replaces the inherited channel factory and the client channel, and then passes its arguments to
 * that channel unchanged. The service's result is returned as is, and nothing here catches
 * exceptions, so communication errors and faults reach the caller.
 */
using System.ServiceModel;
using RenbeRex.ElevApp.Model;
using RenbeRex.Global.Model;
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    public class InventoryClient : ClientBase, IInventoryServices
    {
        /// <summary>
        /// Channel created by the latest Open. It is null until the constructor's Open runs, and
        /// every operation replaces it before making its call.
        /// </summary>
        IInventoryServices client;

        /// <summary>
        /// The service path is appended to the base URL as given. A base ending in "/" therefore
        /// gives a doubled slash, and a null base gives just "/InventoryServices.svc", because C#
        /// concatenation treats null as empty.
        /// </summary>
        public InventoryClient(string urlServiceWcf, ServiceCredential Credential)
            : base(urlServiceWcf + "/InventoryServices.svc", Credential)
        {
            // The channel built here is usable right away, but each operation calls Open again, so
            // the first call replaces it.
            Open();
        }

        public Results Get_Articolo(string deviceId, string famigliaArticolo, string codArticolo, string barcode)
        {
            Open();
            // Nothing is checked here: null or empty strings reach the service exactly as given.
            return client.Get_Articolo(deviceId, famigliaArticolo, codArticolo, barcode);
        }

        public Results Get_ListaArticoli(string deviceId, string famigliaArticolo, int magazzino, string codArticolo, string barcode, string descrizione, string NFC, int index, int top)
        {
            Open();
            // index and top are forwarded untouched, so this client does no paging of its own.
            return client.Get_ListaArticoli(deviceId, famigliaArticolo, magazzino, codArticolo, barcode, descrizione, NFC, index, top);
        }

        public Results Get_Magazzino(string deviceId, int magazzino)
        {
            Open();
            return client.Get_Magazzino(deviceId, magazzino);
        }

        public Results Get_Rilevazione(string deviceId, int magazzino, string famigliaArticolo, string codArticolo, string barcode)
        {
            Open();
            return client.Get_Rilevazione(deviceId, magazzino, famigliaArticolo, codArticolo, barcode);
        }

        public Results Get_Rilevazioni(string deviceId, int magazzino, string famigliaArticolo, string codArticolo, string barcode)
        {
            Open();
            return client.Get_Rilevazioni(deviceId, magazzino, famigliaArticolo, codArticolo, barcode);
        }

        public Results Insert_ArticoloInventario(string deviceId, int magazzino, string famigliaArticolo, string codArticolo, double quantità, int numRilevazione)
        {
            Open();
            // quantità is a double and numRilevazione an int, so both are always sent with a
            // value. Neither can be left null.
            return client.Insert_ArticoloInventario(deviceId, magazzino, famigliaArticolo, codArticolo, quantità, numRilevazione);
        }

        public Results Insert_ArticoloInventario_mobile(string deviceId, int magazzino, string famigliaArticolo, string codArticolo, double quantità, int numRilevazione, string username)
        {
            Open();
            return client.Insert_ArticoloInventario_mobile(deviceId, magazzino, famigliaArticolo, codArticolo, quantità, numRilevazione);
        }

        public Results Insert_ArticoloInventario_mobile(string deviceId, int magazzino, string famigliaArticolo, string codArticolo, double quantità, int numRilevazione)
        {
            Open();
            return client.Insert_ArticoloInventario_mobile(deviceId, magazzino, famigliaArticolo, codArticolo, quantità, numRilevazione);
        }

        public Results List_Get_Magazzini(string deviceId, bool sedi, bool DaInterventi)
        {
            Open();
            return client.List_Get_Magazzini(deviceId, sedi, DaInterventi);
        }

        public void Open()
        {
            // The factory must be replaced before the channel is created from it. The call below
            // is qualified with base so that it reaches ClientBase's Open rather than recursing
            // into this method.
            ChannelFactory = new ChannelFactory<IInventoryServices>(Binding, Endpoint);
            base.Open();//apre la connessione wcf
            // The cast holds because ChannelFactory was given a ChannelFactory<IInventoryServices>
            // just above. CreateChannel returns the proxy that every operation calls through.
            client = ((ChannelFactory<IInventoryServices>)ChannelFactory).CreateChannel();
        }
    }
}
