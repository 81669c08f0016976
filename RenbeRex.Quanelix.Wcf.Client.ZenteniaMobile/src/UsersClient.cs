namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    using System;
    using System.ServiceModel;
    using RenbeRex.ElevApp.Model;
    using RenbeRex.ElevApp.Services;
    using RenbeRex.ElevApp.Services.Model;
    using RenbeRex.Global.Model;

    /// <summary>
    /// Proxy for the users service that implements IUsersServices by forwarding each call to a WCF
    /// channel; every operation reopens the channel before it forwards the call.
    /// </summary>
    public class UsersClient : ClientBase, IUsersServices
    {
        #region "Dichiarazioni"

        #region "Eventi"

        #endregion

        #region "Variabili"

        /// <summary>
        /// Channel created by Open; it is replaced on every call, so it must not be cached outside
        /// this class.
        /// </summary>
        private IUsersServices client;

        #endregion

        #region "Proprietà"

        #endregion

        #endregion

        #region "Novità"

        /// <summary>
        /// Chiama il webService del client per il login e la registrazione del dispositivo
        /// </summary>
        /// <param name="urlServiceWcf">L'url relativo al webService</param>
        /// <param name="Credential">Se è impostato, indica le credenziali da utilizzare in accesso ad IIS (se UserName valorizzato)</param>
        public UsersClient(string urlServiceWcf, ServiceCredential Credential) : base(urlServiceWcf + "/UsersServices.svc", Credential)
        {
            // Opens the channel right away, so a constructed instance can be used at once;
            // failures to open show up here as exceptions.
            this.Open();
        }

        #endregion

        #region "Procedure"

        #region "Pubbliche"

        /// <summary>
        /// Builds a new ChannelFactory from the base binding and endpoint, opens the base, then
        /// creates the channel, in that order: the cast below needs the factory set first.
        /// </summary>
        public void Open()
        {
            // The factory is replaced on every call, and the shown code never closes the previous
            // one.
            ChannelFactory = new ChannelFactory<IUsersServices>(this.Binding, this.Endpoint);
            // Runs the base open logic once the factory has been set.
            base.Open();
            // The cast holds only because the line above always assigns a ChannelFactory of
            // IUsersServices.
            client = ((ChannelFactory<IUsersServices>)ChannelFactory).CreateChannel();
        }        
        
        #endregion

        #endregion

        #region "Funzioni"

        #region "Pubbliche"

        /// <summary>
        /// Ritorna i parametri login del dispositivo
        /// </summary>
        /// <param name="deviceId">l'indirizzo MAC</param>
        /// <returns>i parametri del dispositivo</returns>
        public Results GetDataLogin(string deviceId)
        {
            // Every public operation calls Open first, so each request goes over a channel that
            // was just created.
            Open();
            return client.GetDataLogin(deviceId);
        }

        /// <summary>
        /// Get del parametro    
        /// </summary>
        /// <param name="deviceId">Codice dispositivo dell'utente</param>
        /// <param name="parameter">Chiave del parametro</param>
        /// <param name="funcion">Funzione del parametro</param>
        /// <returns>Ritorna il parametro</returns>
        public Results GetDeviceParameter(string deviceId, string parameter, string funcion)
        {
            Open();
            return client.GetDeviceParameter(deviceId, parameter, funcion);
        }

        /// <summary>
        /// Get dei parametri    
        /// </summary>
        /// <param name="deviceId">Codice dispositivo dell'utente</param>
        /// <returns>Ritorna i parametri</returns>
        public Results GetDeviceParameters(string deviceId)
        {
            Open();
            return client.GetDeviceParameters(deviceId);
        }

        public Results Get_Ditta(string deviceId)
        {
            Open();
            return client.Get_Ditta(deviceId);
        }

        public Results Get_GPSPosition(string deviceId, string user)
        {
            Open();
            return client.Get_GPSPosition(deviceId, user);
        }

        public Results Get_ParametriMobile(string deviceId)
        {
            Open();
            return client.Get_ParametriMobile(deviceId);
        }

        /// <summary>
        /// Ritorna i parametri login del dispositivo
        /// </summary>
        /// <param name="deviceId">l'indirizzo MAC</param>
        /// <param name="companyCode">Il codice azienda</param>
        /// <param name="username">Il codice utente</param>
        /// <param name="password">La password</param>
        /// <param name="savePassword">salva la password sul registro</param>
        /// <returns>i parametri del dispositivo</returns>
        public Results Login(string deviceId, string companyCode, string username, string password, bool savePassword, string infoDevice, string version, int idLanguage)
        {
            // The password travels as a plain argument, and savePassword is forwarded as given;
            // this proxy does not check any input.
            Open();
            return client.Login(deviceId, companyCode, username, password, savePassword, infoDevice, version, idLanguage);
        }

        /// <summary>
        /// Same as Login, plus isHttpsCall, which is passed through unchanged for the service to
        /// read.
        /// </summary>
        public Results LoginHttps(string deviceId, string companyCode, string username, string password, bool savePassword, string infoDevice, string version, int idLanguage, bool isHttpsCall)
        {
            Open();
            return client.LoginHttps(deviceId, companyCode, username, password, savePassword, infoDevice, version, idLanguage, isHttpsCall);
        }

        /// <summary>
        /// No local check that the new password differs from the old one; the outcome comes back in
        /// Results.
        /// </summary>
        public Results ChangePassword(string username, string oldPassword, string newPassword)
        {
            Open();
            return client.ChangePassword(username, oldPassword, newPassword);
        }

        /// <summary>
        /// Registra l'id del dispositivo nella tabella UtentiWinJs
        /// </summary>
        /// <param name="deviceId">Id del dispositivo</param>
        /// <param name="pushRegisterId">Chiave per l'invio di notifiche push</param>
        /// <returns>Esito operazione</returns>
        public Results RegisterPushNotification(string deviceId, string pushRegisterId)
        {
            Open();
            return client.RegisterPushNotification(deviceId, pushRegisterId);
        }

        /// <summary>
        /// Set del parametro    
        /// </summary>
        /// <param name="deviceId">Codice dispositivo dell'utente</param>
        /// <param name="parameter">La chiave del parametro</param>
        /// <param name="value">Il valore del parametro</param>
        /// <param name="funcion">Tipo di variabilizzazione del parametro</param>
        /// <returns>Ritorna il parametro</returns>
        public Results SetDeviceParameter(string deviceId, string parameter, string value, string funcion)
        {
            Open();
            return client.SetDeviceParameter(deviceId, parameter, value, funcion);
        }


        /// <summary>
        /// Set del parametro
        /// </summary>
        /// <param name="deviceId">Codice dispositivo dell'utente</param>
        /// <param name="param">la chiave del parametro</param>
        /// <param name="value">il valore del parametro</param>
        /// <param name="function">funzione su come variabilizzare il parametro</param>
        /// <returns>returns the parameter</returns>
        public Results Set_DeviceParameter(string deviceId, EnDeviceParameter param, string value, EnDeviceParameterFuncion function)
        {
            // Typed variant of SetDeviceParameter that takes the key and function as enums instead
            // of strings.
            Open();
            return client.Set_DeviceParameter(deviceId, param, value, function);
        }

        /// <summary>
        /// Set della posizione del dispositivo
        /// </summary>
        /// <param name="deviceId">Codice dispositivo dell'utente</param>
        /// <param name="user">Codice utente</param>
        /// <param name="latitude">Latitudine del dispositivo</param>
        /// <param name="longitude">Longitudine del dispositivo</param>
        /// <param name="dataRilevazione">Data rilevazione della posizione</param>
        /// <returns>Ritorna il parametro</returns>
        public Results Set_GPSPosition(string deviceId, string user, string latitude, string longitude, DateTime dataRilevazione)
        {
            // Latitude and longitude are sent as strings, so their format is up to the caller and
            // the service.
            Open();
            return client.Set_GPSPosition(deviceId, user, latitude, longitude, dataRilevazione);
        }

        /// <summary>
        /// Unlike Set_GPSPosition, this takes a user name and a user id, not a device id.
        /// </summary>
        public Results Set_GPSPositionZenteniaMobile(string userName, string idUser, string latitude, string longitude, DateTime dataRilevazione)
        {
            Open();
            return client.Set_GPSPositionZenteniaMobile(userName, idUser, latitude, longitude, dataRilevazione);
        }

        /// <summary>
        /// Salva le info del dispositivo nella tabella UtentiWinJS
        /// </summary>
        /// <param name="deviceId">Codice dispositivo</param>
        /// <param name="infoDevice">Note su caratteristiche del dispositivo</param>
        public Results Set_InfoDevice(string deviceId, string infoDevice)
        {
            Open();
            return client.Set_InfoDevice(deviceId, infoDevice);
        }

        public Results Set_LanguageUser(string deviceId, int languageId)
        {
            Open();
            return client.Set_LanguageUser(deviceId, languageId);
        }

        #endregion

        #region "Private"

        #endregion

        #endregion
    }

}
