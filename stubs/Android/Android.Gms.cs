// Stand-in for Xamarin.GooglePlayServices (Android.Gms.*): Play Services reported present, GCM instance
// tokens made on the phone, topic subscription accepted, the GCM listener service base class (push messages
// come from StandIn.Activities.Push) and the fused location API (no last location).
using Android.Content;
using Android.OS;

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
        public bool IsUserResolvableError(int errorCode) => false;
        public string GetErrorString(int errorCode) => "error " + errorCode;
    }
}

namespace Android.Gms.Common.Apis
{
    public class GoogleApiClient : Java.Lang.Object { }
}

namespace Android.Gms.Gcm
{
    public class GoogleCloudMessaging : Java.Lang.Object
    {
        public const string InstanceIdScope = "GCM";
    }

    public class GcmListenerService : Android.App.Service
    {
        public virtual void OnMessageReceived(string from, Bundle data) { }
    }

    public class GcmPubSub : Java.Lang.Object
    {
        public static GcmPubSub GetInstance(Context context) => new GcmPubSub();
        public void Subscribe(string registrationToken, string topic, Bundle extras) { }
    }
}

namespace Android.Gms.Iid
{
    public class InstanceID : Java.Lang.Object
    {
        public static InstanceID GetInstance(Context context) => new InstanceID();

        // A token that stays the same for this phone.
        public string GetToken(string authorizedEntity, string scope, Bundle options) => "gcm-token-" + StandIn.Phone.DeviceId;
    }
}

namespace Android.Gms.Location
{
    public interface IFusedLocationProviderApi
    {
        Android.Locations.Location GetLastLocation(Android.Gms.Common.Apis.GoogleApiClient client);
    }

    public static class LocationServices
    {
        public static IFusedLocationProviderApi FusedLocationApi { get; } = new Fused();

        sealed class Fused : IFusedLocationProviderApi
        {
            public Android.Locations.Location GetLastLocation(Android.Gms.Common.Apis.GoogleApiClient client) => StandIn.Phone.Location;
        }
    }
}
