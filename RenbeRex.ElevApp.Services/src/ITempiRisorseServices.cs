/*
 * Declares a WCF service contract for TempiRisorse records and Timbratura operations, mostly keyed
 * by a device id and an idRisorsa. Only Get_TempiRisorseElenco carries a WebInvoke attribute
 * (POST, wrapped, JSON). Every other operation has only OperationContract, so its HTTP method,
 * body style and format come from the endpoint's configuration rather than from this interface.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using RenbeRex.ElevApp.Services.Model;

namespace RenbeRex.ElevApp.Services
{
    [ServiceContract]
    public interface ITempiRisorseServices
    {
        /// <summary>
        /// Because the body is wrapped, JSON member names must match the parameters exactly,
        /// including the differing case of dataInizio and DataFine.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        Results Get_TempiRisorseElenco(string deviceId, string idRisorsa, DateTime? dataInizio, DateTime? DataFine);

        /// <summary>
        /// This single-day total takes a nullable date, but Get_TotTempiMese takes a non-nullable
        /// DateTime, so the month call cannot be given a null date.
        /// </summary>
        [OperationContract]
        Results Get_TotTempiSingoloGiorno(string deviceId, string idRisorsa, DateTime? data);

        [OperationContract]
        Results Get_TotTempiMese(string deviceId, string idRisorsa, DateTime date);

        [OperationContract]
        Results Get_TempiRisorse_Interventi(string deviceId, string idRisorsa, int? ChiamataAnno, int? ChiamataProg, int? DataVisita, string TipoVisita, string ImpiantoVisita, string IdCommessa);

        [OperationContract]
        Results Set_Edit_TempiRisorse_Interventi(string deviceId, string idRisorsa, string IdTempoRisorsa,  DateTime? DataInizio, DateTime? DataFine, string Note);

        [OperationContract]
        Results Delete_TempiRisorsa_Intevento(string deviceID, string idRisorsa, string IdTempoRisorsa);

        [OperationContract]
        Results IsTempiSovrapposti(string deviceID, string idRisorsa, DateTime? DataDa, DateTime? DataA );

        [OperationContract]
        Results Timbratura_InizioTurno(string deviceId, string idRisorsa,string username);

        [OperationContract]
        Results Timbratura_FineTurno(string deviceId, string idRisorsa,string username);

        [OperationContract]
        Results Timbratura_InizioPausaPranzo(string deviceId, string idRisorsa,string username);

        [OperationContract]
        Results Timbratura_FinePausaPranzo(string deviceId, string idRisorsa, string username);

        /// <summary>
        /// SegnaTrasferta and EliminaTrasferta extend the shared deviceId, idRisorsa, username
        /// signature with a required int TipoTrasferta. Timbratura_EsisteTurno takes that value and
        /// its two flags as nullables.
        /// </summary>
        [OperationContract]
        Results Timbratura_SegnaTrasferta(string deviceId, string idRisorsa, string username,int TipoTrasferta);

        [OperationContract]
        Results Timbratura_EliminaTrasferta(string deviceId, string idRisorsa, string username, int TipoTrasferta);

        [OperationContract]
        Results Timbratura_EsisteTurno(string deviceId, string idRisorsa, string username, bool? pausaPranzo, bool? inizio, int? TipoTrasferta);

        [OperationContract]
        Results Get_EsisteParametriAttivita(string deviceId, int? TipoTrasferimento, bool? InizioPausa, bool? InizioTurno);

        /// <summary>
        /// Here IdRisorsa comes before deviceId, unlike the other operations, so positional callers
        /// must not assume the usual order.
        /// </summary>
        [OperationContract]
        Results Get_TurnoIniziato(string IdRisorsa, string deviceId, DateTime? dateStart, DateTime? dateEnd);

        [OperationContract]
        Results Get_UltimoLavoro(string deviceID, string IdRisorsa);

        [OperationContract]
        Results Get_UltimaTimbraturaInserita(string deviceID, string IdRisorsa);
    }
}
