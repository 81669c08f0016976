// Stand-in for Plugin.DeviceInfo and Plugin.TextToSpeech (Xam.Plugin.*, not served on NuGet): the phone's
// id comes from StandIn.Phone.DeviceId (GALTAZA_DEVICE_ID); an Android 8.1 phone; speech is written to the
// device screen's log.
using System;
using System.Threading.Tasks;
using Plugin.DeviceInfo.Abstractions;
using Plugin.TextToSpeech.Abstractions;
using StandIn;

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static IDeviceInfo Current { get; } = new PhoneInfo();

        sealed class PhoneInfo : IDeviceInfo
        {
            public string Id => Phone.DeviceId;
            /// <summary>
            /// The real plugin reads the model and OS version from the phone; here they are
            /// constants, so every device looks alike.
            /// </summary>
            public string Model => "StandIn";
            public Platform Platform => Platform.Android;
            public string Version => "8.1";
            public Version VersionNumber => new Version(8, 1);
        }
    }
}

namespace Plugin.DeviceInfo.Abstractions
{
    public enum Platform { Android, iOS, WindowsPhone, Windows, Unknown }

    public interface IDeviceInfo
    {
        string Id { get; }
        string Model { get; }
        Platform Platform { get; }
        string Version { get; }
        Version VersionNumber { get; }
    }
}

namespace Plugin.TextToSpeech
{
    public static class CrossTextToSpeech
    {
        public static ITextToSpeech Current { get; } = new Speaker();

        sealed class Speaker : ITextToSpeech
        {
            public Task Speak(string text)
            {
                DeviceScreen.Write("speech: " + text);
                return Task.CompletedTask;
            }
        }
    }
}

namespace Plugin.TextToSpeech.Abstractions
{
    public interface ITextToSpeech
    {
        Task Speak(string text);
    }
}
