/*
 * Client proxy for the TempiRisorse WCF service at "/TempiRisorseServices.svc" under the given
 * base URL. Every operation first calls Open, which builds a new
 * ChannelFactory<ITempiRisorseServices> and channel, then forwards its arguments in contract order
 * and returns the service's Results unchanged. Nullable dates and flags are sent as null when the
 * caller passes null, and no defaults are filled in here. Most operations take the device id
 * first, but one takes the resource id first, so argument positions must be checked against the
 * contract.
 */
using System;
using System.ServiceModel;
using RenbeRex.ElevApp.Model;
using RenbeRex.Global.Model;
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    public class TempiRisorseClient : ClientBase, ITempiRisorseServices
    {
        /// <summary>
        /// Channel from the latest Open. It is null only before the constructor's Open completes.
        /// </summary>
        ITempiRisorseServices client;

        /// <summary>
        /// The service path is appended as is, so the base URL must not end in "/" if a single
        /// slash is wanted.
        /// </summary>
        public TempiRisorseClient(string urlServiceWcf, ServiceCredential Credential)
            : base(urlServiceWcf + "/TempiRisorseServices.svc", Credential)
        {
            Open();
        }

        public Results Delete_TempiRisorsa_Intevento(string deviceId, string idRisorsa, string IdTempoRisorsa)
        {
            Open();
            // The operation name is used exactly as the contract declares it. Both ids are strings
            // and are forwarded without checks.
            return client.Delete_TempiRisorsa_Intevento(deviceId, idRisorsa, IdTempoRisorsa);
        }
        public Results Get_TempiRisorseElenco(string deviceId, string idRisorsa, DateTime? dataInizio, DateTime? DataFine)
        {
            Open();
            // dataInizio and DataFine are both nullable and are sent as given. An inverted range
            // is not detected here.
            return client.Get_TempiRisorseElenco(deviceId, idRisorsa, dataInizio, DataFine);
        }

        public Results Get_TempiRisorse_Interventi(string deviceId, string idRisorsa, int? ChiamataAnno, int? ChiamataProg, int? DataVisita, string TipoVisita, string ImpiantoVisita, string IdCommessa)
        {
            Open();
            // ChiamataAnno, ChiamataProg and DataVisita are int? values. A null stays null, and
            // the three strings that follow compile even if swapped.
            return client.Get_TempiRisorse_Interventi(deviceId, idRisorsa, ChiamataAnno, ChiamataProg, DataVisita, TipoVisita, ImpiantoVisita, IdCommessa);
        }

        public Results Get_TotTempiMese(string deviceId, string idRisorsa, DateTime date)
        {
            Open();
            // date is a non-nullable DateTime, so a value is always sent. Any reduction to a month
            // happens outside this method.
            return client.Get_TotTempiMese(deviceId, idRisorsa, date);
        }

        public Results Get_TotTempiSingoloGiorno(string deviceId, string idRisorsa, DateTime? data)
        {
            Open();
            // Unlike Get_TotTempiMese, the date here is nullable, and null is forwarded unchanged.
            return client.Get_TotTempiSingoloGiorno(deviceId, idRisorsa, data);
        }

        public Results IsTempiSovrapposti(string deviceId, string idRisorsa, DateTime? DataDa, DateTime? DataA)
        {
            Open();
            // DataDa and DataA are forwarded as given, with no ordering or null check.
            return client.IsTempiSovrapposti(deviceId, idRisorsa, DataDa, DataA);
        }

        public void Open()
        {
            ChannelFactory = new ChannelFactory<ITempiRisorseServices>(Binding, Endpoint);
            base.Open();//apre la connessione wcf
            // The cast relies on ChannelFactory still holding the factory assigned just above.
            client = ((ChannelFactory<ITempiRisorseServices>)ChannelFactory).CreateChannel();
        }

        public Results Set_Edit_TempiRisorse_Interventi(string deviceId, string idRisorsa, string IdTempoRisorsa, DateTime? DataInizio, DateTime? DataFine, string Note)
        {
            Open();
            // Both dates and Note may be null. Each value reaches the service unchanged.
            return client.Set_Edit_TempiRisorse_Interventi(deviceId, idRisorsa, IdTempoRisorsa, DataInizio, DataFine, Note);
        }

        public Results Timbratura_EliminaTrasferta(string deviceId, string idRisorsa, string username, int TipoTrasferta)
        {
            Open();
            // TipoTrasferta is a plain int, so it always carries a value, unlike the int? in
            // Timbratura_EsisteTurno.
            return client.Timbratura_EliminaTrasferta(deviceId, idRisorsa, username, TipoTrasferta);
        }

        public Results Timbratura_EsisteTurno(string deviceId, string idRisorsa, string username, bool? pausaPranzo, bool? inizio, int? TipoTrasferta)
        {
            Open();
            // pausaPranzo, inizio and TipoTrasferta are nullable, so null is sent as null rather
            // than as false or zero.
            return client.Timbratura_EsisteTurno(deviceId, idRisorsa, username, pausaPranzo, inizio, TipoTrasferta);
        }

        public Results Timbratura_FinePausaPranzo(string deviceId, string idRisorsa, string username)
        {
            Open();
            // This and the next three Timbratura operations share the same three string parameters
            // in the same order.
            return client.Timbratura_FinePausaPranzo(deviceId, idRisorsa, username);
        }

        public Results Timbratura_FineTurno(string deviceId, string idRisorsa, string username)
        {
            Open();
            return client.Timbratura_FineTurno(deviceId, idRisorsa, username);
        }

        public Results Timbratura_InizioPausaPranzo(string deviceId, string idRisorsa, string username)
        {
            Open();
            return client.Timbratura_InizioPausaPranzo(deviceId, idRisorsa, username);
        }

        public Results Timbratura_InizioTurno(string deviceId, string idRisorsa, string username)
        {
            Open();
            return client.Timbratura_InizioTurno(deviceId, idRisorsa, username);
        }

        public Results Timbratura_SegnaTrasferta(string deviceId, string idRisorsa, string username, int TipoTrasferta)
        {
            Open();
            // This has the same signature as Timbratura_EliminaTrasferta but calls a different
            // contract operation.
            return client.Timbratura_SegnaTrasferta(deviceId, idRisorsa, username, TipoTrasferta);
        }

        public Results Get_EsisteParametriAttivita(string deviceId, int? TipoTrasferimento, bool? InizioPausa, bool? InizioTurno)
        {
            Open();
            // The parameter is TipoTrasferimento here, not TipoTrasferta, and it is forwarded as a
            // nullable int.
            return client.Get_EsisteParametriAttivita(deviceId, TipoTrasferimento, InizioPausa, InizioTurno);
        }

        public Results Get_TurnoIniziato(string IdRisorsa, string deviceId, DateTime? dateStart, DateTime? dateEnd)
        {
            Open();
            // IdRisorsa comes before deviceId here, and the arguments are passed through in that
            // order.
            return client.Get_TurnoIniziato(IdRisorsa, deviceId, dateStart, dateEnd);
        }

        public Results Get_UltimoLavoro(string deviceID, string IdRisorsa)
        {
            Open();
            // Only the device id and resource id are sent, and exceptions from the channel are not
            // caught.
            return client.Get_UltimoLavoro(deviceID, IdRisorsa);
        }

        public Results Get_UltimaTimbraturaInserita(string deviceID, string IdRisorsa)
        {
            Open();
            // This has the same two parameters as Get_UltimoLavoro, but calls a different contract
            // operation.
            return client.Get_UltimaTimbraturaInserita(deviceID, IdRisorsa);
        }
    }
}
