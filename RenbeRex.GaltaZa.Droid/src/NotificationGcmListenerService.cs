/*
 * Receives GCM push messages and turns them into system notifications. It reads title, message,
 * parameters, action and message ID from the payload and posts a notification that reopens
 * MainActivity with those values. After notifying, SendNotification also tries to start
 * NotificationSplashActivity directly through the Forms context, packing all fields into one
 * pipe-separated string. Exceptions from notifying and from logging are caught, and the sender and
 * fields are then written to the app log.
 */
using Android.App;
using Android.Content;
using Android.Gms.Gcm;
using Android.OS;

namespace RenbeRex.GaltaZa.Droid
{
    /// <summary>
    /// Not exported, and the intent filter listens for the GCM receive broadcast action.
    /// </summary>
    [Service(Exported = false), IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE" })]
    public class NotificationGcmListenerService : GcmListenerService
    {
        public override void OnMessageReceived(string from, Bundle data)
        {
            var title = data.GetString("title");
            var message = data.GetString("message");
            var parameters = data.GetString("parameters");
            var action = data.GetString("action");
            // Convert.ToInt32 turns a missing messageid into 0, but a non-numeric one throws here,
            // before the try blocks, so that message is neither notified nor logged.
            var messageid = System.Convert.ToInt32(data.GetString("messageid"));
            try
            {
                SendNotification(action, parameters, title, message, messageid);
            }
            catch(System.Exception ex)
            {
                // Logging the failure is wrapped too, so a logging error cannot escape the
                // handler.
                try
                {
                    RenbeRex.GaltaZa.MasterDetail.App.InsertLog("NotificationsRegistrationIntentService", ex.ToString());

                }
                catch
                {

                }
            }
            try
            {
                RenbeRex.GaltaZa.MasterDetail.App.InsertLog("NotificationsRegistrationIntentService", "NotificationGcmListenerService: From" + from);
                RenbeRex.GaltaZa.MasterDetail.App.InsertLog("NotificationsRegistrationIntentService", "NotificationGcmListenerService: Title:" + title + "- Message" + message + "-parameters:" + parameters + "-action:" + action);
            }catch
            {

            }
            
        }

        public override void OnCreate()
        {
            base.OnCreate();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public void SendNotification(string action, string parameters, string title, string message, int messageId)
        {
            var intent = new Intent(this, typeof(MainActivity));
            // MainActivity receives "action/parameters" in NOTIFICATION and the ID in IDMESSAGE,
            // and ClearTop reuses an existing MainActivity by clearing the activities above it.
            intent.PutExtra("NOTIFICATION", action + "/" + parameters);
            intent.PutExtra("IDMESSAGE", messageId);
            intent.AddFlags(ActivityFlags.ClearTop);
            // The message ID is the request code, so each message gets its own PendingIntent and
            // OneShot lets each fire once.
            var pendingIntent = PendingIntent.GetActivity(this, messageId, intent, PendingIntentFlags.OneShot);

            // AutoCancel is false, so the notification stays after being tapped, and the alarm
            // ringtone set later replaces the default sound from SetDefaults.
            var notificationBuilder = new Notification.Builder(this)
                                      .SetSmallIcon(Resource.Drawable.icon)
                                      .SetContentTitle(title)
                                      .SetStyle(new Notification.BigTextStyle().BigText(message))
                                      
                                      .SetAutoCancel(false)
                                      .SetDefaults(NotificationDefaults.All)
                                      .SetSound(Android.Media.RingtoneManager.GetDefaultUri(Android.Media.RingtoneType.Alarm))
                                      
                                      .SetContentIntent(pendingIntent);

            

            var notificationManager = (NotificationManager)GetSystemService(NotificationService);
            
            // The message ID is also the notification ID, so a later message with the same ID
            // replaces the earlier notification, and all messages without an ID share 0.
            notificationManager.Notify(messageId, notificationBuilder.Build());

            try
            {
                var notificationIntent = new Intent(this, typeof(NotificationSplashActivity));
                // For example, action "open", parameters "42", title "T", message "M" and id 7
                // give the extra "NOTIFICATION/open|42|TITLE:T|MESSAGE:M|IDMESSAGE:7".
                parameters = parameters + "|TITLE:" + title + "|MESSAGE:" + message + "|IDMESSAGE:" + messageId;
                notificationIntent.PutExtra("NOTIFICATIONSPLASH", "NOTIFICATION/" + action + "|" + parameters);

                // This start needs the Forms context to exist; any failure is swallowed and the
                // posted notification remains.
                Xamarin.Forms.Forms.Context.StartActivity(notificationIntent);
            }
            catch
            {

            }

        }

    }
}
