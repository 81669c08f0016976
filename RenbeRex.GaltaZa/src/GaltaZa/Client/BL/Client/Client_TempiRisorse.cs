/*
 * Wraps the times-and-resources service. It lists and totals recorded times, edits and deletes
 * time entries, checks overlaps, and records clocking events: shift start and end, lunch break and
 * travel. Each call passes the app's DeviceId and stores the response in the inherited Result
 * field before reading it. Query methods turn failures into empty lists, 0 or null, and the
 * clocking methods act for the logged-in user from UtenteLoggato. The three state methods call
 * Timbratura_EsisteTurno several times with different flags and derive their answer from which
 * returned lists are non-empty.
 */
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.ElevApp.Services.Model;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MasterDetail = RenbeRex.GaltaZa.MasterDetail;

namespace GaltaZa.Client.BL.Client
{
    public class Client_TempiRisorse : ClientBase
    {
        RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.TempiRisorseClient client;

        public Client_TempiRisorse(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            // address is built from UrlBase plus the service file name, while the client itself is
            // created from UrlBase and Credential.
            address = new EndpointAddress(UrlBase + "/TempiRisorseServices.svc");
            client = new RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.TempiRisorseClient(UrlBase, Credential);
        }

        /// <summary>
        /// Returns the recorded times of one resource between the two dates. A thrown call or a
        /// non-InfoMessage result gives an empty list rather than null.
        /// </summary>
        public List<RenbeRex.ZenteniaMobile.Model.TempiRisorse> Get_TempiRisorseElenco(string idRisorsa, DateTime? dataInizio, DateTime? DataFine)
        {
            try
            {
                Result = client.Get_TempiRisorseElenco(MasterDetail.App.BL.DeviceId, idRisorsa, dataInizio, DataFine);
            }
            catch
            {
                return new List<RenbeRex.ZenteniaMobile.Model.TempiRisorse>();
            }
            if (Result.ResultCode == EnResultsType.InfoMessage)
            {
                return (List<RenbeRex.ZenteniaMobile.Model.TempiRisorse>)Result.DataResult;
            }
            return new List<RenbeRex.ZenteniaMobile.Model.TempiRisorse>();
        }
        public List<TempiRisorse> Get_TotTempiMese(string idRisorsa, DateTime? data)
        {
            try
            {
                // data.Value throws inside the try when data is null. The exception is caught
                // and an empty list is returned.
                Result = client.Get_TotTempiMese(MasterDetail.App.BL.DeviceId, idRisorsa, data.Value);
            }
            catch
            {
                return new List<TempiRisorse>();
            }
            // Only an InfoMessage result carries the list; warnings and errors give an empty list.
            if (Result.ResultCode == EnResultsType.InfoMessage)
            {
                return (List<TempiRisorse>)Result.DataResult;
            }
            return new List<TempiRisorse>();
        }
        /// <summary>
        /// Returns the service's integer total, or 0 on a thrown call or a non-InfoMessage result.
        /// Unlike Get_TotTempiMese, a null date is passed on to the service as it is.
        /// </summary>
        public int Get_TotTempiSingoloGiorno(string idRisorsa, DateTime? data)
        {
            try
            {
                Result = client.Get_TotTempiSingoloGiorno(MasterDetail.App.BL.DeviceId, idRisorsa, data);
            }
            catch
            {
                return 0;
            }
            if (Result.ResultCode == EnResultsType.InfoMessage)
            {
                return (int)Result.DataResult;
            }
            return 0;
        }
        /// <summary>
        /// Returns the time entries of one intervention, identified by the call, visit and order
        /// fields passed through unchanged. Any failure or non-InfoMessage result gives an empty
        /// list.
        /// </summary>
        public List<RenbeRex.ZenteniaMobile.Model.TempiRisorse> Get_TempiRisorse_Interventi(string idRisorsa, int? ChiamataAnno, int? ChiamataProg, int? DataVisita, string TipoVisita, string ImpiantoVisita, string IdCommessa)
        {
            try
            {
                Result = client.Get_TempiRisorse_Interventi(MasterDetail.App.BL.DeviceId, idRisorsa, ChiamataAnno, ChiamataProg, DataVisita, TipoVisita, ImpiantoVisita, IdCommessa);
            }
            catch
            {
                return new List<RenbeRex.ZenteniaMobile.Model.TempiRisorse>();
            }
            if (Result.ResultCode == EnResultsType.InfoMessage)
            {
                return (List<RenbeRex.ZenteniaMobile.Model.TempiRisorse>)Result.DataResult;
            }
            return new List<RenbeRex.ZenteniaMobile.Model.TempiRisorse>();
        }
        /// <summary>
        /// Passes back the service Results unchanged, so the caller sees warnings and errors as
        /// well. Returns null if the call fails or Result was never set.
        /// </summary>
        public Results Set_Edit_TempiRisorse_Interventi(string idRisorsa, string IdTempoRisorsa, DateTime? DataInizio, DateTime? DataFine, string Note)
        {
            try
            {
                Result = client.Set_Edit_TempiRisorse_Interventi(MasterDetail.App.BL.DeviceId, idRisorsa, IdTempoRisorsa, DataInizio, DataFine, Note);
            }
            catch
            {
                return null;
            }
            if (Result != null)
            {
                return Result;
            }
            return null;
        }
        /// <summary>
        /// Passes back the service Results, or null if the call fails.
        /// </summary>
        public Results Delete_TempiRisorsa_Intevento(string idRisorsa, string IdTempoRisorsa)
        {
            try
            {
                Result = client.Delete_TempiRisorsa_Intevento(MasterDetail.App.BL.DeviceId, idRisorsa, IdTempoRisorsa);
            }
            catch
            {
                return null;
            }
            return Result;
        }

        /// <summary>
        /// A thrown call becomes an Error result carrying the exception message, so an unreachable
        /// service still yields a Results object.
        /// </summary>
        public Results IsTempiSovrapposti(string idRisorsa, DateTime DataDa, DateTime DataA)
        {
            //avvio l'effettivo client
            try
            {
                Result = client.IsTempiSovrapposti(MasterDetail.App.BL.DeviceId, idRisorsa, DataDa, DataA);
            }
            catch (Exception ex)
            {
                return new Results(EnResultsType.Error, ex.Message);
            }
            if (Result != null)
            {
                return Result;
            }
            return null;
        }

        /// <summary>
        /// Records the end of shift for the logged-in user. Afterwards a Warning response in Result
        /// is shown in an alert with a Cancel button.
        /// </summary>
        public Results Timbratura_FineTurno()
        {
            try
            {
                Result = client.Timbratura_FineTurno(MasterDetail.App.BL.DeviceId, MasterDetail.App.BL.UtenteLoggato.UserId, MasterDetail.App.BL.UtenteLoggato.Username);
            }
            catch
            {
                ok = true;
            }
            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.Warning)
                {
                    MasterDetail.App.displayAlert("", Result.MessageResult, "Cancel");
                }
            }
            return null;
        }
        /// <summary>
        /// Works like Timbratura_FineTurno for the shift start, and also returns Result, warnings
        /// included.
        /// </summary>
        public Results Timbratura_InizioTurno()
        {
            try
            {
                Result = client.Timbratura_InizioTurno(MasterDetail.App.BL.DeviceId, MasterDetail.App.BL.UtenteLoggato.UserId, MasterDetail.App.BL.UtenteLoggato.Username);
            }
            catch
            {
                ok = true;
            }
            if (Result != null)
            {
                if (Result.ResultCode == EnResultsType.Warning)
                {
                    MasterDetail.App.displayAlert("", Result.MessageResult, "Cancel");
                }
                return Result;
            }
            return null;
        }
        /// <summary>
        /// Records the end of the lunch break for the logged-in user and returns Result as it is,
        /// showing no alert.
        /// </summary>
        public Results Timbratura_FinePausaPranzo()
        {
            try
            {
                Result = client.Timbratura_FinePausaPranzo(MasterDetail.App.BL.DeviceId, MasterDetail.App.BL.UtenteLoggato.UserId, MasterDetail.App.BL.UtenteLoggato.Username);
            }
            catch
            {
                ok = true;
            }
            if (Result != null)
            {
                return Result;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Records the start of the lunch break for the logged-in user and returns Result without
        /// showing an alert.
        /// </summary>
        public Results Timbratura_InizioPausaPranzo()
        {
            try
            {
                Result = client.Timbratura_InizioPausaPranzo(MasterDetail.App.BL.DeviceId, MasterDetail.App.BL.UtenteLoggato.UserId, MasterDetail.App.BL.UtenteLoggato.Username);
            }
            catch
            {
                ok = true;
            }
            if (Result != null)
            {

                return Result;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Marks travel of the given type for the logged-in user. tipoTrasferta is sent unchanged,
        /// and Result is returned.
        /// </summary>
        public Results Timbratura_SegnaTrasferta(int tipoTrasferta)
        {
            try
            {
                Result = client.Timbratura_SegnaTrasferta(MasterDetail.App.BL.DeviceId, MasterDetail.App.BL.UtenteLoggato.UserId, MasterDetail.App.BL.UtenteLoggato.Username, tipoTrasferta);
            }
            catch
            {
                ok = true;
            }
            if (Result != null)
            {

                return Result;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Removes travel of the given type for the logged-in user and returns Result.
        /// </summary>
        public Results Timbratura_EliminaTrasferta(int tipoTrasferta)
        {
            try
            {
                Result = client.Timbratura_EliminaTrasferta(MasterDetail.App.BL.DeviceId, MasterDetail.App.BL.UtenteLoggato.UserId, MasterDetail.App.BL.UtenteLoggato.Username, tipoTrasferta);
            }
            catch
            {
                ok = true;
            }
            if (Result != null)
            {

                return Result;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Queries with no break flag, once with inizio=true (Tr) and once with inizio=false (Bo).
        /// Tr non-empty and Bo empty or null gives true. Both non-empty gives false. Both empty
        /// gives null, and so do Tr empty with Bo non-empty and a null Tr.
        /// </summary>
        public bool? Timbratura_StatoTurnoGiornata()
        {
            List<TempiRisorse> listaTurnoTr = Timbratura_EsisteTurno(MasterDetail.App.BL.UtenteLoggato.UserId, MasterDetail.App.BL.UtenteLoggato.Username, false, true, null);

            List<TempiRisorse> listaTurnoBo = Timbratura_EsisteTurno(MasterDetail.App.BL.UtenteLoggato.UserId, MasterDetail.App.BL.UtenteLoggato.Username, false, false, null);

            if (listaTurnoTr != null && listaTurnoTr.Count == 0 && listaTurnoBo != null && listaTurnoBo.Count == 0)
            {
                return null;
            }
            else
            {
                if (listaTurnoTr != null && listaTurnoTr.Count > 0)
                {
                    if (listaTurnoBo == null || listaTurnoBo.Count == 0)
                    {
                        return true;
                    }
                }
                if (listaTurnoTr != null && listaTurnoTr.Count > 0 && listaTurnoBo != null && listaTurnoBo.Count > 0)
                {
                    return false;
                }
            }
            return null;
        }
        /// <summary>
        /// Uses the same truth table as Timbratura_StatoTurnoGiornata, but both queries set
        /// pausaPranzo=true, so it describes the break entries.
        /// </summary>
        public bool? Timbratura_StatoTurnoPausa()
        {
            List<RenbeRex.ZenteniaMobile.Model.TempiRisorse> listaTurnoTr = Timbratura_EsisteTurno(MasterDetail.App.BL.UtenteLoggato.UserId, MasterDetail.App.BL.UtenteLoggato.Username, true, true, null);

            List<RenbeRex.ZenteniaMobile.Model.TempiRisorse> listaTurnoBo = Timbratura_EsisteTurno(MasterDetail.App.BL.UtenteLoggato.UserId, MasterDetail.App.BL.UtenteLoggato.Username, true, false, null);

            if (listaTurnoTr != null && listaTurnoTr.Count == 0 && listaTurnoBo != null && listaTurnoBo.Count == 0)
            {
                return null;
            }
            else
            {
                if (listaTurnoTr != null && listaTurnoTr.Count > 0)
                {
                    if (listaTurnoBo == null || listaTurnoBo.Count == 0)
                    {
                        return true;
                    }
                }
                if (listaTurnoTr != null && listaTurnoTr.Count > 0 && listaTurnoBo != null && listaTurnoBo.Count > 0)
                {
                    return false;
                }
            }
            return null;
        }

        /// <summary>
        /// All three travel types are queried before any check, and the first type with entries
        /// wins in the order 1, 2, 3. For example, entries for types 2 and 3 give 2. Null means no
        /// entries or failed queries.
        /// </summary>
        public int? Timbratura_StatoTrasferta()
        {

            List<TempiRisorse> listaTurnoTrasfConIn = Timbratura_EsisteTurno(MasterDetail.App.BL.UtenteLoggato.UserId, MasterDetail.App.BL.UtenteLoggato.Username, null, null, 1);
            List<TempiRisorse> listaTurnoTrasfConPost = Timbratura_EsisteTurno(MasterDetail.App.BL.UtenteLoggato.UserId, MasterDetail.App.BL.UtenteLoggato.Username, null, null, 2);
            List<TempiRisorse> listaTurnoTrasfSenzaInizio = Timbratura_EsisteTurno(MasterDetail.App.BL.UtenteLoggato.UserId, MasterDetail.App.BL.UtenteLoggato.Username, null, null, 3);

            if (listaTurnoTrasfConIn != null && listaTurnoTrasfConIn.Count > 0)
            {
                return 1;
            }
            if (listaTurnoTrasfConPost != null && listaTurnoTrasfConPost.Count > 0)
            {
                return 2;
            }
            if (listaTurnoTrasfSenzaInizio != null && listaTurnoTrasfSenzaInizio.Count > 0)
            {
                return 3;
            }
            return null;
        }

        /// <summary>
        /// Exceptions from this call reach the caller, and any non-null Result is cast to bool
        /// whatever its ResultCode, so DataResult must be a bool.
        /// </summary>
        public bool Get_EsisteParametriAttivita(int? TipoTrasferimento, bool? InizioPausa, bool? InizioTurno)
        {
            Result = client.Get_EsisteParametriAttivita(MasterDetail.App.BL.DeviceId, TipoTrasferimento, InizioPausa, InizioTurno);
            if (Result != null)
            {
                return (bool)Result.DataResult;
            }
            return false;
        }

        /// <summary>
        /// The request always sends the logged-in user's UserId and Username from UtenteLoggato,
        /// not the idRisorsa and username arguments. Null flags are sent as null. A thrown call or
        /// a non-InfoMessage result returns null, which the state methods treat like no entries.
        /// </summary>
        public List<RenbeRex.ZenteniaMobile.Model.TempiRisorse> Timbratura_EsisteTurno(string idRisorsa, string username, bool? pausaPranzo, bool? inizio, int? tipoTrasferta)
        {
            //avvio l'effettivo client
            try
            {
                Result = client.Timbratura_EsisteTurno(MasterDetail.App.BL.DeviceId, MasterDetail.App.BL.UtenteLoggato.UserId, MasterDetail.App.BL.UtenteLoggato.Username, pausaPranzo, inizio, tipoTrasferta);
            }
            catch
            {
                ok = true;
                return null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.InfoMessage)
            {
                return (List<RenbeRex.ZenteniaMobile.Model.TempiRisorse>)Result.DataResult;
            }

            return null;
        }

        /// <summary>
        /// IdRisorsa goes before DeviceId in this call. A bool comes back only on an InfoMessage;
        /// null means the answer is unknown, not false.
        /// </summary>
        public bool? Get_TurnoIniziato(string IdRisorsa, DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                Result = client.Get_TurnoIniziato(IdRisorsa, MasterDetail.App.BL.DeviceId, dateStart, dateEnd);
            }
            catch
            {
                ok = true;
                return null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.InfoMessage)
            {
                return (bool)Result.DataResult;
            }

            return null;
        }

        /// <summary>
        /// Returns the last clocking record of the resource, or null on a thrown call or a
        /// non-InfoMessage result.
        /// </summary>
        public RenbeRex.ZenteniaMobile.Model.Timbratura Get_UltimaTimbraturaInserita(string IdRisorsa)
        {
            try
            {
                Result = client.Get_UltimaTimbraturaInserita(MasterDetail.App.BL.DeviceId, IdRisorsa);
            }
            catch
            {
                ok = true;
                return null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.InfoMessage)
            {
                return (RenbeRex.ZenteniaMobile.Model.Timbratura)Result.DataResult;
            }

            return null;
        }
        /// <summary>
        /// Follows the same pattern as Get_UltimaTimbraturaInserita with Get_UltimoLavoro: the
        /// record on an InfoMessage, otherwise null.
        /// </summary>
        public RenbeRex.ZenteniaMobile.Model.Timbratura Get_UltimoLavoro(string IdRisorsa)
        {
            try
            {
                Result = client.Get_UltimoLavoro(MasterDetail.App.BL.DeviceId, IdRisorsa);
            }
            catch
            {
                ok = true;
                return null;
            }
            if (Result != null && Result.ResultCode == EnResultsType.InfoMessage)
            {
                return (RenbeRex.ZenteniaMobile.Model.Timbratura)Result.DataResult;
            }

            return null;
        }
    }
}
