/*
 * Shared base for the service client wrappers. It holds the base URL, the endpoint address, lazily
 * created credentials and the last Results from a call. AddHeader is called from each subclass's
 * Client() and attaches a SECURITY address header built from the logged-in user's device token and
 * the device id. Client_Opened clears the stored result.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.Global.Model;

namespace GaltaZa.Client.BL.Client
{
    public class ClientBase
    {
        private ServiceCredential _credential = null;

        public bool ok { get; set; }
        public EndpointAddress address { get; set; }
        public RenbeRex.ElevApp.Services.Model.Results Result { get; set; }
        /// <summary>
        /// Credenziali di accesso al servizio
        /// </summary>
        public ServiceCredential Credential
        {
            get
            {
                // The getter never returns null: even after the setter stores null, the next read
                // creates a fresh ServiceCredential.
                if (_credential == null)
                    _credential = new ServiceCredential();
                return _credential;
            }
            set { _credential = value; }
        }
        public string UrlBase { get; set; }

        public bool isHttps
        {
            get
            {
                // Needs UrlBase to be set; a null UrlBase throws here.
                return UrlBase.ToLower().StartsWith("https:");
            }
        }
        public void AddHeader()
        {
            if (App.BL != null)
            {
                if (App.BL.UtenteLoggato != null)
                {
                    EndpointAddressBuilder eab = new EndpointAddressBuilder(this.address);
                    // The header is added only when the address has none, so repeated calls do not
                    // stack duplicates.
                    if (eab.Headers.Count == 0)
                    {
                        AddressHeader ah = AddressHeader.CreateAddressHeader("SECURITY", "GALTAZA", string.Format("TOKEN={0}|DEVICE={1}", App.BL.UtenteLoggato.TokenDevice, App.BL.DeviceId));
                        eab.Headers.Add(ah);
                        this.address = eab.ToEndpointAddress();
                    }
                }
            }
        }
        public void Client_Opened()
        {
            Result = null;
        }
    }
}
