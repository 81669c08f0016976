// The operations of the hosted contracts that the replacement server does not do (yet): nothing
// on the paths built so far calls them. Each throws NotImplementedException, which reaches the
// caller as a SOAP fault naming the operation. Doing one means moving it to Services.cs.
using System;
using System.Collections.Generic;
using System.IO;
using RenbeRex.AppMag.Model;
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.Global.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class AccountingService : IAccountingServices
    {
        public Results Verify_Payment_Temp(string deviceId, string customerCode, string administratorCode, string companyCode) => throw new NotImplementedException();
    }
    public partial class AdministratorsService : IAdministratorsServices
    {
        public Results List_Administrator(string deviceId, string typeSearch, string search, int index, int top, string companyCode) => throw new NotImplementedException();
        public Results List_Customer(string deviceId, string code, string search, string companyCode) => throw new NotImplementedException();
    }
    public partial class CustomersService : ICustomersServices
    {
        public Results List_Customer(string deviceId, string typeSearch, string search, int index, int top, string companyCode) => throw new NotImplementedException();
    }
    public partial class DocumentService : IDocumentServices
    {
        public Stream GetDocumentPDF(string deviceId, string DocumentId, string Filename) => throw new NotImplementedException();
    }
    public partial class ElevatorsService : IElevatorsServices
    {
        public Results List_Elevator(string deviceId, string typeSearch, string search, bool? visualizzaCessati, int index, int top, string IdRisorsa) => throw new NotImplementedException();
    }
    public partial class EstimateService : IEstimateServices
    {
        public Results Get_Estimate_Count(string deviceId, string ImpiantoCodice) => throw new NotImplementedException();
    }
    public partial class ImpiantiService : IImpiantiServices
    {
        public Results Get_ListaImpiantiVicini(string deviceId, string idRisorsaCollegata, double latitude, double longitude, int tipoRicerca, int tipoIntervento, string ditta, string CodiceImpianto) => throw new NotImplementedException();
    }
    public partial class InterventiService : IInterventiServices
    {
        public Results Get_Chiamata(string deviceId, string ditta, int anno, int num) => throw new NotImplementedException();
        public Results Chiamata_Firma_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string firmatario, byte[] firma) => throw new NotImplementedException();
        public Results Get_VisiteManutenzione_Giro_Elenco(string deviceId, string idRisorsaCollegata, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate) => throw new NotImplementedException();
        public Results VisitaManutenzione_Firma_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita, string firmatario, byte[] firma) => throw new NotImplementedException();
        public Results Attivita_Modifica(string deviceId, string idRisorsaCollegata, string ditta, AttivitaDetail attivita) => throw new NotImplementedException();
    }
    public partial class InventoryService : IInventoryServices
    {
        public Results Insert_ArticoloInventario(string deviceId, int magazzino, string famigliaArticolo, string codArticolo, double quantità, int numRilevazione) => throw new NotImplementedException();
        public Results Get_Magazzino(string deviceId, int magazzino) => throw new NotImplementedException();
    }
    public partial class LettureIdricheService : ILettureIdricheServices
    {
    }
    public partial class MountingOrderService : IMountingOrderServices
    {
    }
    public partial class NotificationService : INotificationServices
    {
        public Results Get_Sms() => throw new NotImplementedException();
        public Results Get_RegistrationId(string customerCode, string userId) => throw new NotImplementedException();
        public Results Get_Notify(int id) => throw new NotImplementedException();
        public Results Insert_Notify(string Tipo, string NotificationAction, string NotificationParams, string idUtenteFrom, string idUtenteTo) => throw new NotImplementedException();
    }
    public partial class PostItService : IPostItServices
    {
    }
    public partial class ProductsService : IProductsServices
    {
        public Results List_ArticoliLetti(string deviceId) => throw new NotImplementedException();
        public Results LeggiArticoloLetto(string deviceId, string idRiga) => throw new NotImplementedException();
        public Results ConteggioArticoliLetti(string deviceId) => throw new NotImplementedException();
        public Results CancellaTuttiIDati(string deviceId) => throw new NotImplementedException();
        public Results Controllo_Magazzino(string deviceId, Magazzini magazzini, bool? NonUtilizzabile, bool? NonConsentireMovimentiConCommessa, bool? MaNonConsentireMovimentiSenzaCommessa) => throw new NotImplementedException();
        public Results Set_SalvaArticoloLetto_Intervento(string deviceId, string UserDescription, int? ProgChiamata, int? anno, int? datavisita, string tipovisita, string CodiceImpianto, string IdCommessa, byte? tipoDocumento, byte? tipoOperazione, byte? codiceCausale, byte? codiceCausaleDuplicazione, int? codiceMagazzinoScarico, int? codiceMagazzinoCarico, int sequenza, string barcodeArticolo, string codiceArticolo, string descrizioneArticolo, double quantita, string IDkey) => throw new NotImplementedException();
    }
    public partial class RisorseService : IRisorseServices
    {
    }
    public partial class SystemService : ISystemServices
    {
        public string Get_Version(string deviceId, string package, string platform) => throw new NotImplementedException();
    }
    public partial class TempiRisorseService : ITempiRisorseServices
    {
        public Results Get_TurnoIniziato(string IdRisorsa, string deviceId, DateTime? dateStart, DateTime? dateEnd) => throw new NotImplementedException();
        public Results Get_UltimoLavoro(string deviceID, string IdRisorsa) => throw new NotImplementedException();
    }
    public partial class UsersService : IUsersServices
    {
        public Results Login(string deviceId, string companyCode, string username, string password, bool savePassword, string infoDevice, string version, int idLanguage) => throw new NotImplementedException();
        public Results Set_InfoDevice(string deviceId, string infoDevice) => throw new NotImplementedException();
        public Results GetDeviceParameter(string deviceId, string parameter, string funcion) => throw new NotImplementedException();
        public Results SetDeviceParameter(string deviceId, string parameter, string value, string funcion) => throw new NotImplementedException();
        public Results Set_GPSPositionZenteniaMobile(string userName, string idUser, string latitude, string longitude, DateTime dataRilevazione) => throw new NotImplementedException();
        public Results Get_GPSPosition(string deviceId, string userName) => throw new NotImplementedException();
    }
}
