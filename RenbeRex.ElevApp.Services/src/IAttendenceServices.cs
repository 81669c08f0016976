using System.ServiceModel;
using System.ServiceModel.Web;
using RenbeRex.ElevApp.Services.Model;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// Gestione chiamate per Personale in servizio / ferie / assenze
    /// </summary>
    [ServiceContract]
    public interface IAttendenceServices
    {
        /// <summary>
        /// Verifica se la risorsa esiste e restituisce i dati
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <param name="codRisorsa">Codice Risorsa</param>        
        [WebInvoke(Method = "POST",
                   BodyStyle = WebMessageBodyStyle.Wrapped,
                   ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Results Get_Risorsa(string deviceId, string codRisorsa);        
    }
}
