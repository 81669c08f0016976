using System;
using Android.App;
using Android.Gms.Location;
using Android.OS;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.Global.Model;

namespace RenbeRex.GaltaZa.Droid
{
    /// <summary>
    /// Started by SystemUtility.GetLocationGPS when the last fix is missing or stale: takes the
    /// phone's last known location into App.BL.LastLocationGPS, sends it to the server and closes.
    /// With no location known nothing changes.
    /// </summary>
    [Activity]
    public class LocationActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            try
            {
                var location = LocationServices.FusedLocationApi.GetLastLocation(null);
                if (location != null)
                {
                    App.BL.LastLocationGPS = new LocationGPS() { Latitude = location.Latitude, Longitude = location.Longitude, DateDetection = DateTime.Now };
                    System.Threading.ThreadPool.QueueUserWorkItem(o => App.BL.Client.client_Users.Set_GPSPosition());
                }
            }
            catch (Exception ex)
            {
                App.InsertLog(this.ToString(), "LocationActivity", ex);
            }
            Finish();
        }
    }
}
