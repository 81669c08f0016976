using Android.App;
using Android.OS;
using RenbeRex.GaltaZa.MasterDetail;

namespace RenbeRex.GaltaZa.Droid
{
    /// <summary>
    /// Started by a push message with the extra "NOTIFICATIONSPLASH". As a MainActivity it builds its
    /// own App without a start page (MainActivity.OnCreate checks the extra), keeps itself in
    /// SystemUtility.mainActivityNotificationSplash, and hands the message to the app, which logs in
    /// again and shows it in Page_NotificationSplash.
    /// </summary>
    [Activity(Label = "GaltaZa", Icon = "@drawable/icon", Theme = "@style/DefaultTheme")]
    public class NotificationSplashActivity : MainActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SystemUtility.mainActivityNotificationSplash = this;
            App.BL.Capture_NotificationSplashIntent(_app, Intent.GetStringExtra("NOTIFICATIONSPLASH"));
        }
    }
}
