/*
 * Creates each service-area client with its own BasicHttpBinding and the base URL. The constructor
 * fixes the package name, the static HTTPS flag and UrlBase, then builds a first binding. Each
 * property getter, on its first read, calls NewBinding and hands the fresh binding and the current
 * UrlBase to the new client. The binding field holds whichever binding NewBinding built last, so
 * it only carries a binding from NewBinding into the next client constructor. Setting a property
 * to null drops its cached client, and the next read builds a replacement.
 */
using GaltaZa.Client.BL.Client;
using System;
using System.ServiceModel;

namespace RenbeRex.GaltaZa.BL.Client
{
    /// <summary>
    /// Factory for the web service clients. Each client is created on first access and then cached.
    /// All clients share UrlBase, so UrlBase must be set before the first access of a given client.
    /// </summary>
    public class Client
    {
        #region PROPRIETÀ

        /// <summary>
        /// Assigned once in the constructor; nothing in this class reads it.
        /// </summary>
        public string PackageName { set; get; }
        /// <summary>
        /// Read only when a client is created. If client_Users has already been read and UrlBase
        /// then changes, client_Users keeps the old URL until its property is set to null and read
        /// again.
        /// </summary>
        public string UrlBase { get; set; }

        /// <summary>
        /// Cached clients, one for each property below. Null means the client has not been created
        /// yet, or was reset through its setter.
        /// </summary>
        Client_Impianti _client_Impianti;
        Client_Interventi _client_Interventi;
        Client_Inventory _client_Inventory;
        Client_Risorse _client_Risorse;
        Client_Users _client_Users;
        Client_System _client_System;
        Client_Elevators _client_Elevators;
        Client_Customers _client_Customers;
        Client_Administrators _client_Administrators;
        Client_Products _client_Products;
        Client_Accounting _client_Accounting;
        Client_PostIt _client_PostIt;
        Client_TempiRisorse _client_Tempirisorsa;
        Client_Estimate _client_Estimate;
        Client_Document _client_Document;
        Client_Mounting _client_Mounting;
        Client_Notifiche _client_Notifiche;

        /// <summary>
        /// Follows the same lazy pattern as the fields above, through client_LettureIdriche.
        /// </summary>
        Client_LettureIdriche _client_LettureIdriche;

        /// <summary>
        /// Overwritten by every NewBinding call, so it holds only the most recently built binding.
        /// Clients keep their own reference, so overwriting this field does not affect them.
        /// </summary>
        BasicHttpBinding binding;

        #endregion
        /// <summary>
        /// Ten minutes, applied to the open, send, receive and close timeouts. The field is static,
        /// so changing it affects bindings built afterwards by every Client instance.
        /// </summary>
        public static TimeSpan Timeout = new TimeSpan(0, 10, 0);
        /// <summary>
        /// A callback type with no parameters and no return value; nothing in this class uses it.
        /// </summary>
        public delegate void EndCallService();
        /// <summary>
        /// The IsHttps argument only sets the static isHttps flag. It has no effect on the binding
        /// that NewBinding builds.
        /// </summary>
        public Client(Boolean IsHttps)
        {
            string password = "PASSWORD_PLACEHOLDER";
            PackageName = "GALTAZA_APK";
            // This writes a static property, so the last Client constructed decides the value for
            // all instances.
            isHttps = IsHttps;
            // The password is appended as the last path segment of the service base URL.
            // GALTAZA_URL, when set, points the app at another server instead.
            UrlBase = Environment.GetEnvironmentVariable("GALTAZA_URL") ?? "https://www.mobileservice.example/RenbeRex.GaltaZa.WCF/" + password;
            // Every getter calls NewBinding again before it creates its client, so no client is
            // ever built with this first binding.
            NewBinding();

        }

        /// <summary>
        /// Static, so it is shared by every Client instance; this class writes it but never reads
        /// it.
        /// </summary>
        public static bool isHttps { get; set; }

        /// <summary>
        /// Builds a new binding each time. Clients created earlier keep the binding they were
        /// given, so changed settings apply only to clients created later.
        /// </summary>
        public void NewBinding()
        {
            // The security mode is None whatever isHttps says; the flag is not read here.
            binding = new BasicHttpBinding(BasicHttpSecurityMode.None);
            // The timeouts are copied from Client.Timeout when the binding is built. If Timeout is
            // set to two minutes after client_Users exists, client_Users keeps ten minutes, and
            // only clients created later get two.
            binding.ReceiveTimeout = Client.Timeout;
            // Buffered transfer is used, so a whole message must fit in memory. The limit is
            // 64,000,000 bytes, about 61 MiB.
            binding.MaxBufferSize = 64000000;
            // Uses the same 64,000,000-byte figure as the two message-size limits, so pooled
            // buffers can reach the full message size.
            binding.MaxBufferPoolSize = 64000000;
            // With buffered transfer, WCF expects MaxBufferSize and MaxReceivedMessageSize to be
            // equal. Raising only one of them makes the binding fail when a channel is built.
            binding.MaxReceivedMessageSize = 64000000;
            binding.TransferMode = TransferMode.Buffered;
            binding.OpenTimeout = Client.Timeout;
            binding.SendTimeout = Client.Timeout;
            binding.CloseTimeout = Client.Timeout;
        }


        /// <summary>
        /// Nothing here takes a lock. If two threads read a property that is still null at the same
        /// time, each may create a client, and the later assignment is the one kept.
        /// </summary>
        public Client_Notifiche client_Notifiche
        {
            get
            {
                // Lazy creation. Assigning null through the setter forces a new client with a
                // fresh binding on the next get.
                if (_client_Notifiche == null)
                {
                    NewBinding();
                    // The binding just built is passed in together with UrlBase as it stands at
                    // this moment.
                    _client_Notifiche = new Client_Notifiche(binding, UrlBase);
                }
                return _client_Notifiche;
            }
            // Accepts any instance, including one built elsewhere. The getter then returns it
            // unchanged and does not call NewBinding for it.
            set { _client_Notifiche = value; }
        }

        public Client_PostIt client_PostIt
        {
            get
            {
                if (_client_PostIt == null)
                {
                    NewBinding();
                    // As with every getter, NewBinding runs first, so this client gets its own
                    // binding instead of one shared with the other clients.
                    _client_PostIt = new Client_PostIt(binding, UrlBase);
                }
                return _client_PostIt;
            }
            set { _client_PostIt = value; }
        }

        public Client_Mounting client_Mounting
        {
            get
            {
                if (_client_Mounting == null)
                {
                    NewBinding();
                    _client_Mounting = new Client_Mounting(binding, UrlBase);
                }
                return _client_Mounting;
            }
            set { _client_Mounting = value; }
        }

        public Client_Estimate client_Estimate
        {
            get
            {
                if (_client_Estimate == null)
                {
                    NewBinding();
                    _client_Estimate = new Client_Estimate(binding, UrlBase);
                }
                return _client_Estimate;
            }
            set { _client_Estimate = value; }
        }

        public Client_Interventi client_Interventi
        {
            get
            {
                if (_client_Interventi == null)
                {
                    NewBinding();
                    // A client created here keeps the timeouts and size limits that were in force
                    // when this line ran.
                    _client_Interventi = new Client_Interventi(binding, UrlBase);
                }
                return _client_Interventi;
            }
            set { _client_Interventi = value; }
        }


        public Client_Inventory client_Inventory
        {
            get
            {
                if (_client_Inventory == null)
                {
                    NewBinding();
                    _client_Inventory = new Client_Inventory(binding, UrlBase);
                }
                return _client_Inventory;
            }
            set { _client_Inventory = value; }
        }

        public Client_Impianti client_Impianti
        {
            get
            {
                if (_client_Impianti == null)
                {
                    NewBinding();
                    // Reading the property creates the client but does not call the service yet.
                    _client_Impianti = new Client_Impianti(binding, UrlBase);
                }
                return _client_Impianti;
            }
            set { _client_Impianti = value; }
        }

        public Client_Products client_Products
        {
            get
            {
                if (_client_Products == null)
                {
                    NewBinding();
                    _client_Products = new Client_Products(binding, UrlBase);
                }
                return _client_Products;
            }
            set { _client_Products = value; }
        }
        public Client_Elevators client_Elevators
        {
            get
            {
                if (_client_Elevators == null)
                {
                    NewBinding();
                    _client_Elevators = new Client_Elevators(binding, UrlBase);
                }
                return _client_Elevators;
            }
            set { _client_Elevators = value; }
        }


        public Client_Users client_Users
        {
            get
            {
                if (_client_Users == null)
                {
                    NewBinding();
                    // Setting this property to null and reading it again is the way to pick up a
                    // changed UrlBase or Timeout for this service only.
                    _client_Users = new Client_Users(binding, UrlBase);
                }
                return _client_Users;
            }
            set { _client_Users = value; }
        }

        public Client_Customers client_Customers
        {
            get
            {
                if (_client_Customers == null)
                {
                    NewBinding();
                    _client_Customers = new Client_Customers(binding, UrlBase);
                }
                return _client_Customers;
            }
            set { _client_Customers = value; }
        }


        public Client_Administrators client_Administrators
        {
            get
            {
                if (_client_Administrators == null)
                {
                    NewBinding();
                    _client_Administrators = new Client_Administrators(binding, UrlBase);
                }
                return _client_Administrators;
            }
            set { _client_Administrators = value; }
        }

        public Client_Risorse client_Risorse
        {
            get
            {
                if (_client_Risorse == null)
                {
                    NewBinding();
                    _client_Risorse = new Client_Risorse(binding, UrlBase);
                }
                return _client_Risorse;
            }
            set { _client_Risorse = value; }
        }

        public Client_System client_System
        {
            get
            {
                if (_client_System == null)
                {
                    NewBinding();
                    // Shares no state with the other clients except the values that were copied in
                    // when it was created.
                    _client_System = new Client_System(binding, UrlBase);
                }
                return _client_System;
            }
            set { _client_System = value; }
        }

        public Client_Accounting client_Accounting
        {
            get
            {
                if (_client_Accounting == null)
                {
                    NewBinding();
                    _client_Accounting = new Client_Accounting(binding, UrlBase);
                }
                return _client_Accounting;
            }
            set { _client_Accounting = value; }
        }

        public Client_Document client_Document
        {
            get
            {
                if (_client_Document == null)
                {
                    NewBinding();
                    _client_Document = new Client_Document(binding, UrlBase);
                }
                return _client_Document;
            }
            set { _client_Document = value; }
        }

        /// <summary>
        /// The property, its field and its type are spelled differently (client_TempiRisorsa,
        /// _client_Tempirisorsa, Client_TempiRisorse), so searching for one name will not find the
        /// others.
        /// </summary>
        public Client_TempiRisorse client_TempiRisorsa
        {
            get
            {
                if (_client_Tempirisorsa == null)
                {
                    NewBinding();
                    _client_Tempirisorsa = new Client_TempiRisorse(binding, UrlBase);
                }
                return _client_Tempirisorsa;
            }
            set { _client_Tempirisorsa = value; }
        }

        public Client_LettureIdriche client_LettureIdriche
        {
            get
            {
                if (_client_LettureIdriche == null)
                {
                    NewBinding();
                    // The last lazily created client. Adding another one means adding a field and
                    // a getter that call NewBinding before the constructor, as here.
                    _client_LettureIdriche = new Client_LettureIdriche(binding, UrlBase);
                }
                return _client_LettureIdriche;
            }
            set { _client_LettureIdriche = value; }
        }
    }
}
