// Stand-in for the rest of Mono.Android that the app uses: Android.Manifest, Android.OS (an Android 8.1
// phone, API 27), Android.Net (addresses; a connected network), Android.Graphics (bitmaps that keep the
// image's bytes and read its size from the header, no pixel work), Android.Util, Android.Views,
// Android.Widget (toasts go to the screen's log), Android.Provider, Android.Media, Android.Locations,
// Xamarin.Android.Support's ViewPager, and the namespaces that the app only imports.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using StandIn;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string Nfc = "android.permission.NFC";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.OS
{
    public interface IParcelable { }

    public enum BuildVersionCodes { M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at API 27 (8.1) in this stub, whereas Android reports the running device's
            /// level, so every version check takes the Oreo 8.1 branch.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.OMr1;
            public static string Release => "8.1.0";
        }
    }

    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public void PutString(string key, string value) => values[key] = value;
        public string GetString(string key) => values.TryGetValue(key, out var value) ? value : null;
    }

    public static class Environment
    {
        public const string MediaMounted = "mounted";
        public static string DirectoryPictures => "Pictures";
        /// <summary>
        /// Always reports mounted here, whereas Android returns the current state, such as removed
        /// or unmounted when shared storage is unavailable.
        /// </summary>
        public static string ExternalStorageState => MediaMounted;

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            var dir = Path.Combine(Phone.External, type);
            // Creates the folder, which Android's GetExternalStoragePublicDirectory does not do;
            // on a phone the caller must create it before writing into it.
            Directory.CreateDirectory(dir);
            return new Java.IO.File(dir);
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;
        Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);

        public string Scheme => text.IndexOf(':') is var i && i > 0 ? text.Substring(0, i) : null;
        public string Host => System.Uri.TryCreate(text, UriKind.Absolute, out var u) && u.HostNameType != UriHostNameType.Unknown ? u.Host : null;
        public string Path => System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? (u.IsFile ? u.LocalPath : u.AbsolutePath) : null;
        public override string ToString() => text;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        // Null while StandIn.Phone.Online is false.
        public NetworkInfo ActiveNetworkInfo => Phone.Online ? new NetworkInfo() : null;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        /// <summary>
        /// Both flags are fixed true in this stub, whereas on Android a network can be unavailable
        /// or still connecting; being offline shows only as a null ActiveNetworkInfo.
        /// </summary>
        public bool IsAvailable => true;
        public bool IsConnected => true;
        public string ExtraInfo => "\"StandIn-WiFi\"";
    }
}

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        readonly byte[] bytes;
        internal Bitmap(byte[] bytes, int width, int height) { this.bytes = bytes; Width = width; Height = height; }

        public int Width { get; }
        public int Height { get; }

        /// <summary>
        /// Keeps the source's bytes and changes only the reported size, unlike Android, which
        /// resamples the pixels; a later Compress writes the unscaled image.
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(src.bytes, dstWidth, dstHeight);

        // Writes the original image's bytes (no re-encoding here).
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            stream.Write(bytes, 0, bytes.Length);
            return true;
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            CompressFormat() { }
            public static readonly CompressFormat Jpeg = new CompressFormat();
            public static readonly CompressFormat Png = new CompressFormat();
        }
    }

    public static class BitmapFactory
    {
        // Null when the bytes are not a PNG, JPEG or GIF image (as Android returns null for what it cannot decode).
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var b = new byte[length];
            Array.Copy(data, offset, b, 0, length);
            int Be(int at) => (b[at] << 8) | b[at + 1];
            if (length > 24 && b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G')
                return new Bitmap(b, (Be(16) << 16) | Be(18), (Be(20) << 16) | Be(22));
            if (length > 10 && b[0] == (byte)'G' && b[1] == (byte)'I' && b[2] == (byte)'F')
                return new Bitmap(b, b[6] | (b[7] << 8), b[8] | (b[9] << 8));
            if (length > 4 && b[0] == 0xFF && b[1] == 0xD8)
                for (int i = 2; i + 9 < length; i += 2 + Be(i + 2))
                {
                    if (b[i] != 0xFF) return null;
                    int marker = b[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                        return new Bitmap(b, Be(i + 7), Be(i + 5));
                }
            return null;
        }
    }
}

namespace Android.Util
{
    public interface IAttributeSet { }

    // A 720x1280 phone at density 2 (360x640 dp).
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density => 2f;
        public int WidthPixels => 720;
        public int HeightPixels => 1280;
    }
}

namespace Android.Views
{
    public enum Keycode { Back = 4 }

    public class MotionEvent : Java.Lang.Object { }

    public class View : Java.Lang.Object
    {
        public View(Context context) { }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public void Show() => DeviceScreen.Write("toast: " + text);
    }

    public class ImageView : Android.Views.View
    {
        public ImageView(Context context) : base(context) { }
        /// <summary>
        /// Does nothing in this stub, whereas Android loads the image at the URI and shows it.
        /// </summary>
        public void SetImageURI(Android.Net.Uri uri) { }
    }

    public class Button : Android.Views.View
    {
        public Button(Context context) : base(context) { }
        public event EventHandler Click;
    }

    public class DatePicker : Android.Views.View
    {
        public DatePicker(Context context) : base(context) { }
    }

    public class TimePicker : Android.Views.View
    {
        public TimePicker(Context context) : base(context) { }
    }
}

namespace Android.Provider
{
    public static class Browser
    {
        public const string ExtraApplicationId = "com.android.browser.application_id";
    }

    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media");
                public static Android.Net.Uri InternalContentUri => Android.Net.Uri.Parse("content://media/internal/images/media");
            }
        }
    }
}

namespace Android.Media
{
    public enum RingtoneType { Ringtone = 1, Notification = 2, Alarm = 4 }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) => Android.Net.Uri.Parse("content://settings/system/" + type.ToString().ToLowerInvariant());
    }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

namespace Android.Support.V4.View
{
    public class ViewPager : Android.Views.ViewGroup
    {
        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public int OffscreenPageLimit { get; set; }
    }
}

namespace Android.Runtime { internal class Placeholder { } }
namespace Android.Support.V4.App { internal class Placeholder { } }
namespace Android.Support.V4.Content { internal class Placeholder { } }
namespace Android.Support.V7.App { internal class Placeholder { } }
namespace Android.Telephony { internal class Placeholder { } }
