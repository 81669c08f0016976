// Stand-in for Plugin.Media (Xam.Plugin.Media, not served on NuGet): taking or picking a photo asks the
// device screen for an image file ("camera" / "gallery" prompt); an empty answer is a cancelled photo.
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using StandIn;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new DeviceMedia();

        sealed class DeviceMedia : IMedia
        {
            /// <summary>
            /// Always true here; the real plugin checks the device.
            /// </summary>
            public bool IsCameraAvailable => true;
            public bool IsTakePhotoSupported => true;
            public bool IsPickPhotoSupported => true;
            /// <summary>
            /// The options are ignored: the chosen file is used as it is, not resized, compressed
            /// or saved to an album as the real plugin does.
            /// </summary>
            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Ask("camera", "Take a photo");
            public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) => Ask("gallery", "Pick a photo");

            static async Task<MediaFile> Ask(string kind, string title)
            {
                var path = await DeviceScreen.Ask(kind, title, "path of an image file");
                return string.IsNullOrWhiteSpace(path) ? null : new MediaFile(path.Trim());
            }
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { Small, Medium, Large, Full, Custom, MaxWidthHeight }

    public enum CameraDevice { Rear, Front }

    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }

    public class MediaFile
    {
        public MediaFile(string path) { Path = path; }
        public string Path { get; }
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
    }

    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public bool SaveToAlbum { get; set; }
        public int CompressionQuality { get; set; } = 100;
        public int CustomPhotoSize { get; set; } = 100;
        public PhotoSize PhotoSize { get; set; }
        public int? MaxWidthHeight { get; set; }
        public CameraDevice DefaultCamera { get; set; }
    }
}
