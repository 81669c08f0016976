/*
 * Registers the device for GCM push. StartNotification checks Google Play Services and, when they
 * are available, starts this intent service. Its handler fetches an instance ID token, registers
 * it with the app server together with the device ID, and subscribes it to the global topic.
 * Registration errors are logged and not rethrown.
 */
using System;

using Android.App;
using Android.Content;



using Android.OS;

using Android.Gms.Iid;
using Android.Gms.Gcm;
using Android.Gms.Common;
using RenbeRex.GaltaZa.MasterDetail;

namespace RenbeRex.GaltaZa.Droid
{
    [Service(Exported = false)]
    public class NotificationsRegistrationIntentService : IntentService
    {
        
        /// <summary>
        /// Static, so overlapping handler calls from any instance fetch the token, register it and
        /// subscribe one at a time.
        /// </summary>
        static object locker = new object();

        public NotificationsRegistrationIntentService() : base("NotificationsRegistrationIntentService") { }

        /// <summary>
        /// Sender ID used to register for push notifications.
        /// </summary>
        const string ProjectSenderId = "YOUR_GCM_SENDER_ID";

        /// <summary>
        /// Handle an intent from the application.
        /// </summary>
        /// <param name="intent">The intent that triggered the call.</param>
        protected override void OnHandleIntent(Intent intent)
        {
            
            try
            {
                
                lock (locker)
                {
                    var instanceID = InstanceID.GetInstance(this);

                    // GetToken may block on the network, which the IntentService worker thread
                    // allows.
                    var token = instanceID.GetToken(ProjectSenderId,
                        Android.Gms.Gcm.GoogleCloudMessaging.InstanceIdScope, null);

                    // Server registration runs before the topic subscription, so if it throws, the
                    // subscription is skipped and the error is logged.
                    SendRegistrationToAppServer(token);

                    Subscribe(token);
                }
                
            }
            catch (Exception ex)
            {
                RenbeRex.GaltaZa.MasterDetail.App.InsertLog("NotificationsRegistrationIntentService", "Failed to get a registration token", ex);

                
            }
        }

        private void SendRegistrationToAppServer(string token)
        {
            App.BL.Client.client_Users.RegisterPushNotification(App.BL.DeviceId, token);

        }

        void Subscribe(string token)
        {

            var pubSub = GcmPubSub.GetInstance(this);



            pubSub.Subscribe(token, "/topics/global", null);

        }

        public static bool IsPlayServicesAvailable(MainActivity main)
        {
            string msg;
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(main);

            // Any result other than Success returns false, and of the failures only the
            // unresolvable case writes a log entry.
            if (resultCode != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    msg = GoogleApiAvailability.Instance.GetErrorString(resultCode);
                else
                {
                    msg = "Sorry, this device is not supported";
                    RenbeRex.GaltaZa.MasterDetail.App.InsertLog("NotificationsRegistrationIntentService", msg);
                }

                
                return false;
            }
            else
            {
                msg = "Google Play Services is available.";
                RenbeRex.GaltaZa.MasterDetail.App.InsertLog("NotificationsRegistrationIntentService", msg); 
                return true;
            }

            
        }

        public static void StartNotification(MainActivity main, RenbeRex.GaltaZa.MasterDetail.App app)
        {


            // The registration service is started only when Play Services report success.
            if (IsPlayServicesAvailable(main))
            {
                var intent = new Intent(main, typeof(NotificationsRegistrationIntentService));
                main.StartService(intent);
            }


        }
    }
}
