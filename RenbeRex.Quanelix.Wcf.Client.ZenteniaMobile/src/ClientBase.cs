/*
 * Holds the connection settings shared by every service client. From a service address and a
 * ServiceCredential it builds one configured BasicHttpBinding or BasicHttpsBinding plus an
 * EndpointAddress. Derived clients create a typed ChannelFactory from Binding and Endpoint and
 * store it in ChannelFactory. They then call Open here so user credentials are attached to that
 * factory before a channel is created. The constructor runs once per client, while Open runs on
 * every service call, so the binding is reused but the credentials behaviour is rebuilt each time.
 */
using RenbeRex.Global.Model;
using System.Linq;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{

    public class ClientBase
    {
        /// <summary>
        /// Returns the HTTPS binding when one was built, otherwise the HTTP one. The address
        /// constructor sets exactly one of them; the parameterless constructor sets neither, so
        /// this returns null.
        /// </summary>
        public Binding Binding => (Binding)BindingHttps ?? BindingHttp;

        private BasicHttpsBinding BindingHttps { get; set; }
        private BasicHttpBinding BindingHttp { get; set; }
        public EndpointAddress Endpoint { get; set; }
        /// <summary>
        /// Typed as object so one property can hold a factory for any contract. Open casts it to
        /// the non-generic ChannelFactory base, and derived clients cast it back to their own
        /// generic type.
        /// </summary>
        public object ChannelFactory { get; set; }
        public ServiceCredential Credential { get; set; }
        public string UrlServiceWCF { get; set; }

        public ClientBase()
        {
            Credential = new ServiceCredential();
        }

        public bool IsHttps
        {
            get { return UrlServiceWCF.ToLower().StartsWith("https://"); }
        }

        /// <summary>
        /// Picks the binding by scheme, then configures it. With a non-empty Credential.User, the
        /// binding is set up for Windows transport credentials and user-name message credentials.
        /// Otherwise only the security mode is set. A null credential skips the whole credential
        /// setup.
        /// </summary>
        public  ClientBase(string urlServiceWCF, ServiceCredential credential)
        {
            UrlServiceWCF = urlServiceWCF;
            Credential = credential;
            if (IsHttps)
            {
                BindingHttps = new BasicHttpsBinding();
                Endpoint = new EndpointAddress(UrlServiceWCF);
                if (Credential != null)
                    AddHeader(Credential.CompayCode, credential.CustomerCode, credential.IdLanguage);
                if (Credential != null && !string.IsNullOrEmpty(Credential.User))
                {
                    BindingHttps.Security.Mode = BasicHttpsSecurityMode.Transport;
                    BindingHttps.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
                    BindingHttps.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
                    BindingHttps.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
                }
                else
                {
                    BindingHttps.Security.Mode = BasicHttpsSecurityMode.Transport;
                }
                // Buffer, message and reader limits are raised to int.MaxValue, so WCF's smaller
                // defaults no longer cap message size, array length, string length or nesting
                // depth.
                BindingHttps.MaxBufferSize = int.MaxValue;
                BindingHttps.MaxBufferPoolSize = int.MaxValue;
                BindingHttps.MaxReceivedMessageSize = int.MaxValue;
                BindingHttps.ReaderQuotas.MaxArrayLength = int.MaxValue;
                BindingHttps.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
                BindingHttps.ReaderQuotas.MaxDepth = int.MaxValue;
                BindingHttps.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
                BindingHttps.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                // TimeSpan(0, 10, 0) is ten minutes, used for the open, send, receive and close
                // timeouts alike.
                BindingHttps.CloseTimeout = new System.TimeSpan(0, 10, 0);
                BindingHttps.OpenTimeout = new System.TimeSpan(0, 10, 0);
                BindingHttps.ReceiveTimeout = new System.TimeSpan(0, 10, 0);
                BindingHttps.SendTimeout = new System.TimeSpan(0, 10, 0);
            }
            else
            {
                 BindingHttp = new BasicHttpBinding();
                Endpoint = new EndpointAddress(UrlServiceWCF);
                if (Credential != null)
                    AddHeader(Credential.CompayCode, credential.CustomerCode, credential.IdLanguage);
                if (Credential != null && !string.IsNullOrEmpty(Credential.User))
                {
                    BindingHttp.Security.Mode = BasicHttpSecurityMode.TransportWithMessageCredential;
                    BindingHttp.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
                    BindingHttp.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
                    BindingHttp.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
                }
                else
                {
                    // Without a user, plain HTTP runs with no security mode.
                    BindingHttp.Security.Mode = BasicHttpSecurityMode.None;
                }
                BindingHttp.MaxBufferSize = int.MaxValue;
                BindingHttp.MaxBufferPoolSize = int.MaxValue;
                BindingHttp.MaxReceivedMessageSize = int.MaxValue;
                BindingHttp.ReaderQuotas.MaxArrayLength = int.MaxValue;
                BindingHttp.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
                BindingHttp.ReaderQuotas.MaxDepth = int.MaxValue;
                BindingHttp.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
                BindingHttp.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                BindingHttp.CloseTimeout = new System.TimeSpan(0, 10, 0);
                BindingHttp.OpenTimeout = new System.TimeSpan(0, 10, 0);
                BindingHttp.ReceiveTimeout = new System.TimeSpan(0, 10, 0);
                BindingHttp.SendTimeout = new System.TimeSpan(0, 10, 0);
            }

        }
        public void AddHeader(string Company, string customerCode, int languageId)
        {
        }

        /// <summary>
        /// Precondition: ChannelFactory must already hold a factory, because this method casts it
        /// and changes its endpoint. Derived Open methods assign it just before calling here. With
        /// no user, nothing is changed.
        /// </summary>
        public void Open()
        {
            if (Credential != null && !string.IsNullOrEmpty(Credential.User))
            {
                ClientCredentials credencials = new ClientCredentials();
                credencials.Windows.ClientCredential.UserName = Credential.User;
                credencials.Windows.ClientCredential.Password = Credential.Password;
                credencials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Identification;
                // A new ChannelFactory endpoint already carries a ClientCredentials behaviour, and
                // the behaviour collection holds one entry per type. The old entry is therefore
                // removed before the new one is added; otherwise Add would throw.
                ClientCredentials cred = ((ChannelFactory)ChannelFactory).Endpoint.EndpointBehaviors.OfType<ClientCredentials>().FirstOrDefault();
                ((ChannelFactory)ChannelFactory).Endpoint.EndpointBehaviors.Remove(cred);
                ((ChannelFactory)ChannelFactory).Endpoint.EndpointBehaviors.Add(credencials);
                // Setting the user name after Add still takes effect, because the collection holds
                // this same object and the factory has not opened yet.
                credencials.UserName.UserName = Credential.User;
                credencials.UserName.Password = Credential.Password;
            }
        }

    }
}
