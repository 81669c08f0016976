using Android.App;

namespace RenbeRex.GaltaZa.Droid
{
    /// <summary>
    /// The activity behind a full-screen loading page (SystemUtility.loadingPage); the app shows its
    /// loading as a progress dialog instead (SystemUtility.OpenLoadingPage), so nothing starts it.
    /// </summary>
    public class LoadingPageActivity : Activity
    {
    }
}
