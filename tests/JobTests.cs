using System;
using System.IO;
using System.Linq;
using GaltaZa.Device;
using RenbeRex.ElevApp.Model;
using Xunit;

namespace GaltaZa.Tests
{
    /// <summary>
    /// What every job test starts with: the replacement server on a free port with the seed's data,
    /// and the app from MainActivity on the device stand-in pointed at it, with its own files folder.
    /// </summary>
    public abstract class JobTests : IDisposable
    {
        protected static readonly TimeSpan Long = TimeSpan.FromSeconds(30);
        protected readonly string folder = Path.Combine(Path.GetTempPath(), "galtaza-device-" + Guid.NewGuid().ToString("N"));
        protected readonly ElevAppServer.Server server = ElevAppServer.Server.Start(0, null);
        protected readonly ElevAppServer.Store store;

        protected JobTests() { store = server.Store; }

        public void Dispose()
        {
            server.Dispose();
            try { Directory.Delete(folder, true); } catch { }
        }

        protected Handset Started(string expected = "== LoginPage")
        {
            var phone = new Handset(server.BaseUrl, folder);
            phone.Start();
            Assert.True(phone.WaitFor(expected, Long), phone.Screen());
            return phone;
        }

        // Company, user and password are the login page's first three fields, whatever the language.
        protected static void LogIn(Handset phone, string user, string password)
        {
            phone.Type("1", "DEMO");
            phone.Type("2", user);
            phone.Type("3", password);
            phone.Tap("Conn");
        }

        // Taps the item and waits for what it opens.
        protected static void Open(Handset phone, string item, string expected)
        {
            phone.Tap(item);
            Assert.True(phone.WaitFor(expected, Long), phone.Screen());
        }

        // Taps what the screen shows once it shows it (a popup builds its content a moment after it opens).
        protected static void Tap(Handset phone, string target)
        {
            Assert.True(phone.WaitFor(target, Long), phone.Screen());
            phone.Tap(target);
        }

        protected static void See(Handset phone, string text) => Assert.True(phone.WaitFor(text, Long), phone.Screen());

        // Taps an action; the NFC confirmation comes first, and the elevator's tag confirms it.
        protected void WithTag(Handset phone, string action, string elevator)
        {
            Tap(phone, action);
            Assert.True(phone.WaitFor("AVVICINARE LO SMARTPHONE AL TAG NFC", Long), phone.Screen());
            TagNfc tag;
            lock (store) tag = store.NfcTags.Single(t => t.Ditta == "DEMO" && t.ExternalCode == elevator);
            phone.Nfc(tag.Code, "mime", tag.ExternalCode);
        }

        // True once the screen no longer shows the text; false if the time runs out first.
        protected static bool Gone(Handset phone, string text)
        {
            for (var end = DateTime.UtcNow + Long; DateTime.UtcNow < end; phone.Wait(TimeSpan.FromMilliseconds(200)))
                if (!phone.Screen().Contains(text)) return true;
            return false;
        }

        // An image the phone's camera or signature pad gives: a PNG header, then 40000 bytes (two upload chunks),
        // written in the test's folder.
        protected string Image()
        {
            Directory.CreateDirectory(folder);
            var image = Path.Combine(folder, "image.png");
            var bytes = new byte[40000];
            for (int i = 0; i < bytes.Length; i++) bytes[i] = (byte)(i % 251 + 1);
            new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 1, 0, 0, 0, 1, 0 }.CopyTo(bytes, 0);
            File.WriteAllBytes(image, bytes);
            return image;
        }

        protected Handset LoggedIn(string user, string password)
        {
            var phone = Started();
            LogIn(phone, user, password);
            Assert.True(phone.WaitFor("[Chiamate]", Long), phone.Screen());
            return phone;
        }

        // supervisore logs in and confirms the safety-equipment declaration that follows.
        protected Handset Supervisor()
        {
            var phone = Started();
            LogIn(phone, "supervisore", "sup123");
            Tap(phone, "Cliccare qui per confermare");
            See(phone, "[Chiamate]");
            return phone;
        }

        // The server ends every phone's session, so it refuses their next calls.
        protected void EndSessions()
        {
            lock (store) foreach (var device in store.Devices.Values) device.UserCode = null;
        }
    }
}
