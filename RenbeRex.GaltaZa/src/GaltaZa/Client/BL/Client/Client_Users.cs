/*
 * Wraps the users service: login, password change, push registration, device parameters, company
 * and mobile settings, and GPS position. When a connection is active, Get_Ditta,
 * Get_ParametriMobile and GetDeviceParameters refresh a local store by deleting the old rows and
 * then saving the fresh copy. Without a connection they read that store, so the last downloaded
 * values stay available offline. Service objects are converted to local data-model types with
 * ReflectionCopy. Get_DeviceParameter reads only the in-memory DeviceParameters list.
 */
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services.Model;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using MasterDetail = RenbeRex.GaltaZa.MasterDetail;

namespace GaltaZa.Client.BL.Client
{
    public class Client_Users : ClientBase
    {
        RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.UsersClient client;

        public Client_Users(BasicHttpBinding binding, string urlBase)
        {
            UrlBase = urlBase;
            address = new EndpointAddress(UrlBase + "/UsersServices.svc");
            client = new RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile.UsersClient(UrlBase, Credential);

        }

        /// <summary>
        /// Passes the inherited isHttps flag along with the credentials. The Results come back as
        /// they are, and exceptions reach the caller.
        /// </summary>
        public Results Login(string deviceId, string companyCode, string username, string password, bool savePassword, string infoDevice, string version, int IdLanguage)
        {
            return client.LoginHttps(deviceId, companyCode, username, password, savePassword, infoDevice, version, IdLanguage, isHttps);
        }
        /// <summary>
        /// Any exception, including a missing response or a DataResult that is not a bool, yields
        /// false.
        /// </summary>
        public bool ChangePassword(string oldpassword, string newpassword)
        {
            try
            {
                return (bool)client.ChangePassword(MasterDetail.App.BL.DeviceId, oldpassword, newpassword).DataResult;
            }
            catch
            {
            }
            return false;
        }


        public void RegisterPushNotification(string deviceId, string pushRegisterId)
        {
            client.RegisterPushNotification(deviceId, pushRegisterId);
        }

        internal void Set_DeviceParameter(EnDeviceParameter parameter, string value, EnDeviceParameterFuncion function)
        {
            client.Set_DeviceParameter(MasterDetail.App.BL.DeviceId, parameter, value, function);
        }
        internal void Set_LanguageUser(string deviceId, int languageId)
        {
            client.Set_LanguageUser(deviceId, languageId);
        }

        /// <summary>
        /// Online, the service company is copied, replaces every stored row, and is then read back
        /// from the store; offline, the last saved company is returned. Exceptions from the online
        /// call are not caught.
        /// </summary>
        public RenbeRex.GaltaZa.Data.DataModel.Ditta Get_Ditta(string deviceId)
        {
            RenbeRex.GaltaZa.Data.DataModel.Ditta ditta = null;

            if (MasterDetail.App.VerificaConnessioneAttiva(false))
            {
                ditta = (RenbeRex.GaltaZa.Data.DataModel.Ditta)(RenbeRex.GaltaZa.BL.Control.ReflectionCopy.Copy<RenbeRex.ZenteniaMobile.Model.Ditta, RenbeRex.GaltaZa.Data.DataModel.Ditta>((RenbeRex.ZenteniaMobile.Model.Ditta)client.Get_Ditta(deviceId).DataResult));
                // DeleteAll runs before SaveItem, so after a refresh the store holds only the
                // newly fetched company.
                MasterDetail.App.BL.DataContext.Ditte.DeleteAll();
                MasterDetail.App.BL.DataContext.Ditte.SaveItem(ditta);

            }

            return MasterDetail.App.BL.DataContext.Ditte.GetItem();
        }
        public Results GetDataLogin(string deviceId)
        {
            return client.GetDataLogin(deviceId);
        }
        /// <summary>
        /// Online, the fresh copy is stored and returned directly; offline, the stored copy is
        /// read. Exceptions from the service call reach the caller.
        /// </summary>
        public RenbeRex.GaltaZa.Data.DataModel.MobileSettings Get_ParametriMobile(string deviceId)
        {
            if (MasterDetail.App.VerificaConnessioneAttiva(false))
            {
                RenbeRex.ZenteniaMobile.Model.MobileSettings ms = (RenbeRex.ZenteniaMobile.Model.MobileSettings)client.Get_ParametriMobile(deviceId).DataResult;
                RenbeRex.GaltaZa.Data.DataModel.MobileSettings m = null;
                m = RenbeRex.GaltaZa.BL.Control.ReflectionCopy.Copy<RenbeRex.ZenteniaMobile.Model.MobileSettings, RenbeRex.GaltaZa.Data.DataModel.MobileSettings>(ms);
                MasterDetail.App.BL.DataContext.MobileSettings.DeleteAll();
                MasterDetail.App.BL.DataContext.MobileSettings.SaveItem(m);
                return m;
            }
            return MasterDetail.App.BL.DataContext.MobileSettings.GetItem();

        }

        /// <summary>
        /// Online, the stored list is replaced by the copied service list. The result is always
        /// read back from the store, so offline it is the last saved list.
        /// </summary>
        public List<RenbeRex.GaltaZa.Data.DataModel.DeviceParameter> GetDeviceParameters(string deviceId)
        {
            List<RenbeRex.GaltaZa.Data.DataModel.DeviceParameter> parameters = null;

            if (MasterDetail.App.VerificaConnessioneAttiva(false))
            {
                parameters = (List<RenbeRex.GaltaZa.Data.DataModel.DeviceParameter>)(RenbeRex.GaltaZa.BL.Control.ReflectionCopy.Copy<List<RenbeRex.ElevApp.Model.DeviceParameter>, List<RenbeRex.GaltaZa.Data.DataModel.DeviceParameter>>((List<RenbeRex.ElevApp.Model.DeviceParameter>)client.GetDeviceParameters(deviceId).DataResult));
                MasterDetail.App.BL.DataContext.DeviceParameter.DeleteAll();
                MasterDetail.App.BL.DataContext.DeviceParameter.SaveItems(parameters);
            }
            return MasterDetail.App.BL.DataContext.DeviceParameter.GetList();
        }
        /// <summary>
        /// Reads from the parameters held in memory, not from the service. Returns null when they
        /// are not loaded or no entry matches both the function name and the parameter name.
        /// Without a function, the warehouse's article-search settings (MagazzinoImpostazioniRicercaArticolo) are read.
        /// </summary>
        public string Get_DeviceParameter(EnDeviceParameter param, EnDeviceParameterFuncion function = EnDeviceParameterFuncion.MagazzinoImpostazioniRicercaArticolo)
        {
            if (MasterDetail.App.BL.DeviceParameters != null)
            {
                RenbeRex.GaltaZa.Data.DataModel.DeviceParameter devParam = MasterDetail.App.BL.DeviceParameters.Where(M => M.Funcion == function.ToString() && M.Name == param.ToString()).FirstOrDefault();
                if (devParam != null)
                {
                    return devParam.Value;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns null on any failure, including no logged-in user or a missing response.
        /// </summary>
        public RenbeRex.Global.Model.LocationGPS Get_GPSPosition()
        {
            try
            {
                return (RenbeRex.Global.Model.LocationGPS)client.Get_GPSPosition(MasterDetail.App.BL.DeviceId, MasterDetail.App.BL.UtenteLoggato.CodeUser).DataResult;
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// Sends the last known latitude and longitude as strings together with their detection
        /// time. A null LastLocationGPS or UtenteLoggato throws inside the try, and null is
        /// returned.
        /// </summary>
        public RenbeRex.Global.Model.LocationGPS Set_GPSPosition()
        {
            try
            {
                return (RenbeRex.Global.Model.LocationGPS)client.Set_GPSPosition(MasterDetail.App.BL.DeviceId, MasterDetail.App.BL.UtenteLoggato.CodeUser,
                    MasterDetail.App.BL.LastLocationGPS.Latitude.ToString(),
                    MasterDetail.App.BL.LastLocationGPS.Longitude.ToString(),
                    MasterDetail.App.BL.LastLocationGPS.DateDetection
                    ).DataResult;
            }
            catch
            {
            }
            return null;
        }
    }
}
