// Stand-in for Mono.Android's Android.Nfc and Android.Nfc.Tech: an enabled NFC adapter with foreground
// dispatch, tags that keep the NDEF message written to them, NDEF messages and records. StandIn.NfcTags
// (host side) makes tags and touches them to the phone, dispatching them as Android does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Nfc;
using Android.OS;

namespace Android.Nfc
{
    public class NfcAdapter : Java.Lang.Object
    {
        public const string ActionNdefDiscovered = "android.nfc.action.NDEF_DISCOVERED";
        public const string ActionTechDiscovered = "android.nfc.action.TECH_DISCOVERED";
        public const string ActionTagDiscovered = "android.nfc.action.TAG_DISCOVERED";
        public const string ExtraTag = "android.nfc.extra.TAG";
        public const string ExtraId = "android.nfc.extra.ID";
        public const string ExtraNdefMessages = "android.nfc.extra.NDEF_MESSAGES";

        static readonly NfcAdapter adapter = new NfcAdapter();
        internal static Activity ForegroundActivity;
        internal static PendingIntent ForegroundIntent;
        internal static IntentFilter[] ForegroundFilters;

        public static NfcAdapter GetDefaultAdapter(Context context) => adapter;
        /// <summary>
        /// Always true here; Android reports false while NFC is switched off in settings.
        /// </summary>
        public bool IsEnabled => true;

        /// <summary>
        /// The tech lists are ignored, so no TECH_DISCOVERED dispatch happens here, whereas Android
        /// uses them to match tags by technology.
        /// </summary>
        public void EnableForegroundDispatch(Activity activity, PendingIntent intent, IntentFilter[] filters, string[][] techLists)
        {
            ForegroundActivity = activity;
            ForegroundIntent = intent;
            ForegroundFilters = filters;
        }

        public void DisableForegroundDispatch(Activity activity)
        {
            if (ForegroundActivity == activity) ForegroundActivity = null;
        }
    }

    public class Tag : Java.Lang.Object, IParcelable
    {
        readonly byte[] id;
        internal Tag(byte[] id, NdefMessage message, bool formatted, bool writable)
        {
            this.id = id;
            Message = message;
            Formatted = formatted;
            Writable = writable;
        }

        internal NdefMessage Message;
        internal bool Formatted, Writable;

        public byte[] GetId() => (byte[])id.Clone();
    }

    public class NdefMessage : Java.Lang.Object, IParcelable
    {
        readonly NdefRecord[] records;
        public NdefMessage(NdefRecord[] records) { this.records = records.ToArray(); }
        public NdefRecord[] GetRecords() => records.ToArray();

        // The NDEF encoding (short records where the payload fits in 255 bytes).
        public byte[] ToByteArray()
        {
            var bytes = new MemoryStream();
            for (int i = 0; i < records.Length; i++)
            {
                var r = records[i];
                bool shortRecord = r.Payload.Length < 256;
                int header = (i == 0 ? 0x80 : 0) | (i == records.Length - 1 ? 0x40 : 0) | (shortRecord ? 0x10 : 0) | (r.Id.Length > 0 ? 0x08 : 0) | (r.Tnf & 0x07);
                bytes.WriteByte((byte)header);
                bytes.WriteByte((byte)r.TypeBytes.Length);
                if (shortRecord) bytes.WriteByte((byte)r.Payload.Length);
                else bytes.Write(BitConverter.GetBytes(r.Payload.Length).Reverse().ToArray(), 0, 4);
                if (r.Id.Length > 0) bytes.WriteByte((byte)r.Id.Length);
                bytes.Write(r.TypeBytes, 0, r.TypeBytes.Length);
                bytes.Write(r.Id, 0, r.Id.Length);
                bytes.Write(r.Payload, 0, r.Payload.Length);
            }
            return bytes.ToArray();
        }
    }

    public class NdefRecord : Java.Lang.Object
    {
        public const short TnfEmpty = 0;
        public const short TnfWellKnown = 1;
        public const short TnfMimeMedia = 2;
        public const short TnfAbsoluteUri = 3;

        internal readonly byte[] TypeBytes, Id, Payload;

        public NdefRecord(short tnf, byte[] type, byte[] id, byte[] payload)
        {
            Tnf = tnf;
            TypeBytes = type ?? new byte[0];
            Id = id ?? new byte[0];
            Payload = payload ?? new byte[0];
        }

        public short Tnf { get; }
        public byte[] GetPayload() => (byte[])Payload.Clone();

        // The address an absolute-URI record carries (in its type field), else null.
        public Android.Net.Uri ToUri() => Tnf == TnfAbsoluteUri ? Android.Net.Uri.Parse(Encoding.ASCII.GetString(TypeBytes)) : null;

        // The MIME type of a MIME record, lower case, else null.
        public string ToMimeType() => Tnf == TnfMimeMedia ? Encoding.ASCII.GetString(TypeBytes).ToLowerInvariant() : null;
    }
}

namespace Android.Nfc.Tech
{
    public abstract class BasicTagTechnology : Java.Lang.Object
    {
        internal Tag Tag;
        internal bool Connected;

        /// <summary>
        /// Only sets a flag and never fails here; Android opens a radio link to the tag and throws
        /// an IOException if the tag has gone.
        /// </summary>
        public void Connect() => Connected = true;
        public void Close() => Connected = false;

        internal void CheckConnected()
        {
            if (!Connected) throw new Java.IO.IOException("Not connected");
        }
    }

    public class Ndef : BasicTagTechnology
    {
        public static Ndef Get(Tag tag) => tag.Formatted ? new Ndef { Tag = tag } : null;
        public bool IsWritable => Tag.Writable;
        /// <summary>
        /// A fixed size here, whereas Android reports the capacity of the tag actually touched.
        /// </summary>
        public int MaxSize => 888;
        public NdefMessage CachedNdefMessage => Tag.Message;

        public void WriteNdefMessage(NdefMessage msg)
        {
            CheckConnected();
            if (!Tag.Writable) throw new Java.IO.IOException("Tag is read-only");
            if (msg.ToByteArray().Length > MaxSize) throw new Java.IO.IOException("Message is too large for the tag");
            Tag.Message = msg;
        }
    }

    public class NdefFormatable : BasicTagTechnology
    {
        public static NdefFormatable Get(Tag tag) => tag.Formatted ? null : new NdefFormatable { Tag = tag };

        public void Format(NdefMessage firstMessage)
        {
            CheckConnected();
            if (Tag.Formatted) throw new Java.IO.IOException("Tag is already formatted");
            Tag.Formatted = true;
            Tag.Message = firstMessage;
        }
    }
}

namespace StandIn
{
    // The NFC tags of the device: make one, touch it to the phone, read what is on it.
    public static class NfcTags
    {
        // A tag with the given id; `formatted` false makes a blank tag that must be formatted before use.
        public static Tag NewTag(byte[] id, NdefMessage message = null, bool formatted = true, bool writable = true) =>
            new Tag(id, message, formatted || message != null, writable);

        public static NdefMessage Read(Tag tag) => tag.Message;

        // Android's tag dispatch: the activity holding foreground dispatch gets it (OnNewIntent); else the NDEF
        // message's first record (an address or a MIME type) goes to the activity whose [IntentFilter] takes it.
        // Returns where it went: "foreground MainActivity", "ndef NFCActivity" or "ignored".
        public static string Touch(Tag tag) => MainThread.Run(() =>
        {
            var first = tag.Message?.GetRecords().FirstOrDefault();
            var data = first?.ToUri();
            var mime = first?.ToMimeType();
            bool ndef = data != null || mime != null;
            var activity = NfcAdapter.ForegroundActivity;
            if (activity != null && !activity.IsFinishing)
            {
                var actions = (NfcAdapter.ForegroundFilters ?? new IntentFilter[0]).Select(f => f.Action).ToList();
                string action = NfcAdapter.ForegroundFilters == null ? NfcAdapter.ActionTagDiscovered
                    : ndef && actions.Contains(NfcAdapter.ActionNdefDiscovered) ? NfcAdapter.ActionNdefDiscovered
                    : actions.Contains(NfcAdapter.ActionTagDiscovered) ? NfcAdapter.ActionTagDiscovered : null;
                if (action != null)
                {
                    var intent = Fill(NfcAdapter.ForegroundIntent.Intent.Copy(), action, tag);
                    if (action == NfcAdapter.ActionNdefDiscovered) intent.SetDataAndType(data, mime);
                    Activities.Open(intent, intent.Component ?? activity.GetType(), null, -1);
                    return "foreground " + activity.GetType().Name;
                }
            }
            if (ndef)
            {
                var intent = Fill(new Intent(NfcAdapter.ActionNdefDiscovered), NfcAdapter.ActionNdefDiscovered, tag).SetDataAndType(data, mime);
                var type = Activities.Resolve(intent);
                if (type != null)
                {
                    Activities.Open(intent, type, null, -1);
                    return "ndef " + type.Name;
                }
            }
            var tagIntent = Fill(new Intent(), NfcAdapter.ActionTagDiscovered, tag);
            var tagType = Activities.Resolve(tagIntent);
            if (tagType == null) return "ignored";
            Activities.Open(tagIntent, tagType, null, -1);
            return "tag " + tagType.Name;
        });

        static Intent Fill(Intent intent, string action, Tag tag)
        {
            intent.SetAction(action).Put(NfcAdapter.ExtraTag, tag).Put(NfcAdapter.ExtraId, tag.GetId());
            if (tag.Message != null) intent.Put(NfcAdapter.ExtraNdefMessages, new IParcelable[] { tag.Message });
            return intent;
        }
    }
}
