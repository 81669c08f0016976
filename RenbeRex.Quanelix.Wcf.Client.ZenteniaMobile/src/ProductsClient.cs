/*
 * Client proxy for the products WCF service at "/ProductsServices.svc" under the given base URL,
 * covering article lookup, read-article rows and warehouse movements. Every operation first calls
 * Open, which builds a new ChannelFactory<IProductsServices> and channel, then forwards its
 * arguments in contract order and returns the service's Results unchanged. Several operations take
 * long runs of same-typed parameters, so correct argument order is kept only by matching the
 * contract, not by the compiler. Model objects from RenbeRex.AppMag.Model are serialized into the
 * request, so changes the service makes to them do not reach the caller's instances.
 */
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.Global.Model;
using System.Collections.Generic;
using System.ServiceModel;

namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    public class ProductsClient : ClientBase, IProductsServices
    {
        /// <summary>
        /// Channel from the most recent Open. It is null until the constructor's Open has run, then
        /// replaced before every call.
        /// </summary>
        IProductsServices client;

        /// <summary>
        /// A base URL with a trailing "/" gives "//ProductsServices.svc", and a null base gives
        /// "/ProductsServices.svc".
        /// </summary>
        public ProductsClient(string urlServiceWcf, ServiceCredential Credential)
            : base(urlServiceWcf + "/ProductsServices.svc", Credential)
        {
            Open();
        }

        public Results AggiungiArticoloLetto(string deviceId, byte? tipoDocumento, byte? tipoOperazione, byte? codiceCausale, byte? codiceCausaleDuplicazione, int? codiceMagazzinoScarico, int? codiceMagazzinoCarico, int sequenza, string barcodeArticolo, string codiceArticolo, string descrizioneArticolo, double quantita, string Idkey)
        {
            Open();
            // The byte? and int? codes may be null and are sent as null. sequenza and quantita are
            // non-nullable, so they always carry a value.
            return client.AggiungiArticoloLetto(deviceId, tipoDocumento, tipoOperazione, codiceCausale, codiceCausaleDuplicazione, codiceMagazzinoScarico, codiceMagazzinoCarico, sequenza, barcodeArticolo, codiceArticolo, descrizioneArticolo, quantita, Idkey);

        }

        public Results CancellaTuttiIDati(string deviceId)
        {
            Open();
            // Only the device id is sent. Any scope for the operation is decided by the service,
            // not here.
            return client.CancellaTuttiIDati(deviceId);
        }

        public Results ConteggioArticoliLetti(string deviceId)
        {
            Open();
            return client.ConteggioArticoliLetti(deviceId);
        }

        public Results Controllo_Magazzino(string deviceId, RenbeRex.AppMag.Model.Magazzini magazzini, bool? NonUtilizzabile, bool? NonConsentireMovimentiConCommessa, bool? MaNonConsentireMovimentiSenzaCommessa)
        {
            Open();
            // magazzini is serialized into the request along with the three nullable flags. A null
            // flag is sent as null rather than false.
            return client.Controllo_Magazzino(deviceId, magazzini, NonUtilizzabile, NonConsentireMovimentiConCommessa, MaNonConsentireMovimentiSenzaCommessa);
        }

        public Results DecodificaArticoloDaBarcode(string deviceId, string barcode)
        {
            Open();
            // The barcode string is forwarded unparsed, and no trimming or format check happens
            // here.
            return client.DecodificaArticoloDaBarcode(deviceId, barcode);
        }

        public Results EliminaArticoloLetto(string deviceId, string idRiga)
        {
            Open();
            return client.EliminaArticoloLetto(deviceId, idRiga);
        }

        public Results Get_CausaleMagazzino(string deviceId, byte causale)
        {
            Open();
            return client.Get_CausaleMagazzino(deviceId, causale);
        }

        public Results Get_Intervento_ElencoArticoli(string deviceId, int? ProgChiamata, int? anno, int? datavisita, string tipovisita, string CodiceImpianto, string IdCommessa)
        {
            Open();
            // datavisita is an int?, not a DateTime. It is forwarded as given, and null stays
            // null.
            return client.Get_Intervento_ElencoArticoli(deviceId, ProgChiamata, anno, datavisita, tipovisita, CodiceImpianto, IdCommessa);
        }

        public Results Get_Intervento_TotaleArticoliLetti(string deviceId, string Ditta, int? ProgChiamata, int? anno, int? datavisita, string tipovisita, string CodiceImpianto, string IdCommessa)
        {
            Open();
            // This has the same parameters as Get_Intervento_ElencoArticoli plus Ditta, which
            // comes right after deviceId. A shift by one compiles because both are strings.
            return client.Get_Intervento_TotaleArticoliLetti(deviceId, Ditta, ProgChiamata, anno, datavisita, tipovisita, CodiceImpianto, IdCommessa);
        }

        public Results Get_ListaArticoli(string deviceId, string famigliaArticolo, string codArticolo, string barcode, string descrizione, bool? attivi, bool? eliminabili, bool? fuoriListino, bool? NonUtilizzabili, string Ricercaper)
        {
            Open();
            // The four bool? filters are sent as given, so null is sent as null rather than as
            // false.
            return client.Get_ListaArticoli(deviceId, famigliaArticolo, codArticolo, barcode, descrizione, attivi, eliminabili, fuoriListino, NonUtilizzabili, Ricercaper);
        }

        public Results Get_ListTipoDocumento(string deviceId)
        {
            Open();
            return client.Get_ListTipoDocumento(deviceId);
        }

        public Results Intervento_AggiungiArticoloLetto(string deviceId, string UserDescription, int? ProgChiamata, int? anno, int? datavisita, string tipovisita, string CodiceImpianto, string IdCommessa, byte? tipoDocumento, byte? tipoOperazione, byte? codiceCausale, byte? codiceCausaleDuplicazione, int? codiceMagazzinoScarico, int? codiceMagazzinoCarico, int sequenza, string barcodeArticolo, string codiceArticolo, string descrizioneArticolo, double quantita, string IDkey)
        {
            Open();
            // Twenty arguments are forwarded positionally. Adjacent strings such as tipovisita,
            // CodiceImpianto and IdCommessa, and the adjacent byte? and int? codes, would compile
            // even if swapped, so the order must match the contract exactly.
            return client.Intervento_AggiungiArticoloLetto(deviceId, UserDescription, ProgChiamata, anno, datavisita, tipovisita, CodiceImpianto, IdCommessa, tipoDocumento, tipoOperazione, codiceCausale, codiceCausaleDuplicazione, codiceMagazzinoScarico, codiceMagazzinoCarico, sequenza, barcodeArticolo, codiceArticolo, descrizioneArticolo, quantita, IDkey);

        }

        public Results Get_ArticoloLetto(string DeviceId, int? ProgChiamata, int? AnnoChiamata, int? DataVisita, string TipoVisita, string CodiceImpianto, string IdCommessa, string FamigliaArticolo, string CodiceArticolo)
        {
            Open();
            // The parameter named DeviceId with a capital letter still goes first, in the position
            // the other operations use for deviceId.
            return client.Get_ArticoloLetto(DeviceId, ProgChiamata, AnnoChiamata, DataVisita, TipoVisita, CodiceImpianto, IdCommessa, FamigliaArticolo, CodiceArticolo);
        }

        public Results LeggiArticoloLetto(string deviceId, string idRiga)
        {
            Open();
            return client.LeggiArticoloLetto(deviceId, idRiga);
        }

        public Results List_Articoli(string deviceId)
        {
            Open();
            // This and the next three list operations take only the device id.
            return client.List_Articoli(deviceId);
        }

        public Results List_ArticoliLetti(string deviceId)
        {
            Open();
            return client.List_ArticoliLetti(deviceId);
        }

        public Results List_Get_ArticoliLetti(string deviceId)
        {
            Open();
            return client.List_Get_ArticoliLetti(deviceId);
        }

        public Results List_Get_CausaliMagazzino(string deviceId)
        {
            Open();
            return client.List_Get_CausaliMagazzino(deviceId);
        }

        public Results List_Get_Magazzini(string deviceId, bool sedi, bool DaInterventi)
        {
            Open();
            // This is the same signature as the inventory client's List_Get_Magazzini, but it goes
            // through this client's own contract and channel.
            return client.List_Get_Magazzini(deviceId, sedi, DaInterventi);
        }

        public Results ModificaArticoloLetto(string deviceId, string idRiga, double quantita)
        {
            Open();
            // Only the row id and the new double quantity are sent. A row id that does not exist
            // is left to the service to report.
            return client.ModificaArticoloLetto(deviceId, idRiga, quantita);
        }

        public void Open()
        {
            // The factory is replaced before base.Open() runs. The explicit base qualifier reaches
            // ClientBase's Open rather than calling this method again.
            ChannelFactory = new ChannelFactory<IProductsServices>(Binding, Endpoint);
            base.Open();//apre la connessione wcf
            client = ((ChannelFactory<IProductsServices>)ChannelFactory).CreateChannel();
        }

        public Results ScriviMovimentiCaricoScarico(string deviceId, List<RenbeRex.AppMag.Model.ArticoloLetto_ListItem> listaArticoli)
        {
            Open();
            // The whole list goes in a single request. A null list is forwarded as null rather
            // than replaced.
            return client.ScriviMovimentiCaricoScarico(deviceId, listaArticoli);
        }

        public Results Set_SalvaArticoloLetto_Intervento(string deviceId, string UserDescription, int? ProgChiamata, int? anno, int? datavisita, string tipovisita, string CodiceImpianto, string IdCommessa, byte? tipoDocumento, byte? tipoOperazione, byte? codiceCausale, byte? codiceCausaleDuplicazione, int? codiceMagazzinoScarico, int? codiceMagazzinoCarico, int sequenza, string barcodeArticolo, string codiceArticolo, string descrizioneArticolo, double quantita, string IDkey)
        {
            Open();
            // This has the same twenty parameters, in the same order, as
            // Intervento_AggiungiArticoloLetto, but calls a different operation on the contract.
            return client.Set_SalvaArticoloLetto_Intervento(deviceId,UserDescription, ProgChiamata,  anno, datavisita, tipovisita,  CodiceImpianto,  IdCommessa,  tipoDocumento,  tipoOperazione,  codiceCausale,  codiceCausaleDuplicazione,  codiceMagazzinoScarico,  codiceMagazzinoCarico,  sequenza,  barcodeArticolo,  codiceArticolo,  descrizioneArticolo,  quantita,  IDkey);

        }
    }
}
