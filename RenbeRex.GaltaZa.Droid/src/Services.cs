using System;
using System.Threading;
using Android.App;
using Android.Content;
using RenbeRex.GaltaZa.MasterDetail;

namespace RenbeRex.GaltaZa.Droid
{
    /// <summary>
    /// Started at login: once a minute asks SystemUtility.GetLocationGPS, which refreshes the
    /// position (LocationActivity) when the GPS module is on and its interval has passed.
    /// </summary>
    [Service]
    public class GPSService : Service
    {
        Timer timer;

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            if (timer == null)
                timer = new Timer(o => CheckPosition(), null, TimeSpan.Zero, TimeSpan.FromMinutes(1));
            return StartCommandResult.Sticky;
        }

        void CheckPosition()
        {
            try
            {
                if (App.BL != null && App.BL.UtenteLoggato != null)
                    App.BL.SystemUtility.GetLocationGPS();
            }
            catch (Exception ex)
            {
                App.InsertLog(this.ToString(), "GPSService", ex);
            }
        }

        public override void OnDestroy()
        {
            if (timer != null)
                timer.Dispose();
            base.OnDestroy();
        }
    }

    /// <summary>
    /// Brings the offline cache up to date (Business.AggiornamentoDatiCache) on a worker thread.
    /// </summary>
    [Service]
    public class CacheService : Service
    {
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            ThreadPool.QueueUserWorkItem(o => App.BL.AggiornamentoDatiCache());
            return StartCommandResult.NotSticky;
        }
    }
}
