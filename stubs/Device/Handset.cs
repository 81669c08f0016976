// The phone of the device program (Program.cs), as a class that the program and the tests drive alike:
// it starts the app as Android does (StandIn.Activities.Launch of MainActivity, in a new process each
// time), shows the page on top and the phone's prompts as plain text, and takes the user's touches and
// the phone's events (NFC tags, scans, photos, signatures, pushes). Elements that take a command are
// numbered on the screen; a command names an element by its number or its text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Android.Nfc;
using StandIn;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GaltaZa.Device
{
    public class Handset
    {
        sealed class Item
        {
            public int Number;
            public string Label = "";
            public List<string> Texts = new List<string>();
            public Action Tap;
            public Action<string> Type;
        }

        static readonly List<Exception> errors = new List<Exception>();
        static Handset() { MainThread.Error += e => { lock (errors) errors.Add(e); }; }

        readonly List<Item> items = new List<Item>();
        readonly Dictionary<string, Tag> tags = new Dictionary<string, Tag>();
        IReadOnlyList<string> logShown = new string[0];
        string lastLabel = "";
        int messageId;

        // serverUrl: the app's server (GALTAZA_URL); dataDir: the app's files folder (StandIn.Phone.Personal).
        // A new phone has its network on and knows no location yet.
        public Handset(string serverUrl = null, string dataDir = null)
        {
            Phone.Online = true;
            Phone.Location = null;
            if (serverUrl != null) Environment.SetEnvironmentVariable("GALTAZA_URL", serverUrl);
            if (dataDir != null) Phone.Personal = dataDir;
        }

        // Exceptions the app let through on its UI thread since Start.
        public IReadOnlyList<Exception> Errors { get { lock (errors) return errors.ToArray(); } }

        // The app starts in a new process, as after the launcher's tap on its icon.
        public void Start()
        {
            Activities.KillProcess();
            lock (errors) errors.Clear();
            tags.Clear();
            logShown = new string[0];
            Activities.Launch(typeof(RenbeRex.GaltaZa.Droid.MainActivity));
            Settle();
        }

        // Waits until the app has nothing left to do for a moment (at most a minute).
        public void Settle() => MainThread.WaitIdle(TimeSpan.FromMilliseconds(250), TimeSpan.FromMinutes(1));

        // Waits for the time given, then until the app settles.
        public void Wait(TimeSpan time)
        {
            Thread.Sleep(time);
            Settle();
        }

        // True once the screen shows the text (case-insensitive); false if the time runs out first.
        public bool WaitFor(string text, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (true)
            {
                Settle();
                if (Screen().IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0) return true;
                if (DateTime.UtcNow > end) return false;
                Thread.Sleep(100);
            }
        }

        // The screen as text: the page on top (its title, toolbar, content, the side menu when open), the
        // phone's prompts, and what was logged since the last look.
        public string Screen()
        {
            var text = new StringBuilder();
            MainThread.Run(() => Render(text));
            foreach (var prompt in DeviceScreen.Prompts)
                text.AppendLine((prompt.NeedsAnswer ? "?? " : "!! ") + prompt);
            var log = DeviceScreen.Log;
            int from = log.Count >= logShown.Count && log.Take(logShown.Count).SequenceEqual(logShown) ? logShown.Count : 0;
            foreach (var line in log.Skip(from)) text.AppendLine("log: " + line);
            logShown = log;
            return text.ToString();
        }

        // Taps the element with this number or text: a button, toolbar or menu item, list row, switch, or
        // anything with a tap gesture (a label inside one taps it).
        public void Tap(string target)
        {
            MainThread.Run(() => Find(target, i => i.Tap != null, "nothing to tap").Tap());
            Settle();
        }

        // Types into the entry (editor, search bar, picker, stepper) with this number, label or placeholder, as the
        // keyboard does: the text replaces what was there, then Done (Completed, search).
        public void Type(string target, string text)
        {
            MainThread.Run(() => Find(target, i => i.Type != null, "no field").Type(text));
            Settle();
        }

        // Answers the oldest prompt waiting for an answer with one of its options (its text or number) or,
        // for a prompt without options (a picker, a scan, a file), with the text itself.
        public void Answer(string option)
        {
            var prompts = DeviceScreen.Prompts;
            var prompt = prompts.FirstOrDefault(p => p.NeedsAnswer)
                ?? prompts.FirstOrDefault(p => p.Options.Any(o => Same(o, option)))
                ?? throw new InvalidOperationException("no prompt waits for an answer");
            var chosen = prompt.Options.FirstOrDefault(o => Same(o, option));
            if (chosen == null && int.TryParse(option, out int n) && n >= 1 && n <= prompt.Options.Count) chosen = prompt.Options[n - 1];
            DeviceScreen.Answer(prompt, chosen ?? option);
            Settle();
        }

        public void Back()
        {
            Activities.Back();
            Settle();
        }

        // The phone's network switch: off, the app finds no active network (StandIn.Phone.Online).
        public void Network(bool on)
        {
            Phone.Online = on;
            Settle();
        }

        // Where the phone is: the last location Google Play services give the app.
        public void Location(double latitude, double longitude)
        {
            Phone.Location = new Android.Locations.Location { Latitude = latitude, Longitude = longitude };
            Settle();
        }

        // Opens or closes the side menu.
        public void Menu()
        {
            MainThread.Run(() =>
            {
                var flyout = DeviceScreen.Pages.OfType<FlyoutPage>().LastOrDefault() ?? throw new InvalidOperationException("this page has no menu");
                flyout.IsPresented = !flyout.IsPresented;
            });
            Settle();
        }

        // Touches an NFC tag to the phone. kind "url" or "mime" writes a new tag with that payload (an
        // address, or the app's MIME record with that text); without it, the tag of that id touched
        // before (with what the app wrote on it), else a blank one. Returns where Android sent it.
        public string Nfc(string idHex, string kind = null, string payload = null)
        {
            string id = idHex.ToUpperInvariant();
            if (kind != null || !tags.ContainsKey(id))
            {
                NdefMessage message = null;
                if (kind == "url") message = new NdefMessage(new[] { new NdefRecord(NdefRecord.TnfAbsoluteUri, Encoding.ASCII.GetBytes(payload), new byte[0], new byte[0]) });
                else if (kind == "mime") message = new NdefMessage(new[] { new NdefRecord(NdefRecord.TnfMimeMedia, Encoding.ASCII.GetBytes(RenbeRex.GaltaZa.Droid.NFCActivity.ViewApeMimeType), new byte[0], Encoding.ASCII.GetBytes(payload)) });
                else if (kind != null) throw new ArgumentException("an NFC tag is url or mime");
                tags[id] = NfcTags.NewTag(Enumerable.Range(0, id.Length / 2).Select(i => Convert.ToByte(id.Substring(2 * i, 2), 16)).ToArray(), message);
            }
            var where = NfcTags.Touch(tags[id]);
            Settle();
            return where;
        }

        // What the tag of that id holds now (null for a blank one).
        public NdefMessage NfcContent(string idHex) => tags.TryGetValue(idHex.ToUpperInvariant(), out var tag) ? NfcTags.Read(tag) : null;

        public void Barcode(string code) => Give("barcode", code);
        public void Photo(string file) => Give("camera", file, "gallery");
        public void Signature(string file) => Give("signature", file);

        // A push message as the company's server sends it; "ACTION/PARAMETERS" in parameters sets the action.
        public void Push(string title, string message, string parameters = "")
        {
            string action = "NOTIFICATION";
            int slash = (parameters ?? "").IndexOf('/');
            if (slash >= 0) { action = parameters.Substring(0, slash); parameters = parameters.Substring(slash + 1); }
            Activities.Push(new Dictionary<string, string> { ["title"] = title, ["message"] = message, ["parameters"] = parameters ?? "", ["action"] = action, ["messageid"] = (++messageId).ToString() }).Wait();
            Settle();
        }

        void Give(string kind, string value, string otherKind = null)
        {
            var prompt = DeviceScreen.Prompts.FirstOrDefault(p => p.Kind == kind || p.Kind == otherKind) ?? throw new InvalidOperationException("the app asks for no " + kind);
            DeviceScreen.Answer(prompt, value);
            Settle();
        }

        static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

        Item Find(string target, Func<Item, bool> can, string none)
        {
            var list = new StringBuilder();
            Render(list);
            var able = items.Where(can).ToList();
            if (int.TryParse(target, out int n)) return able.FirstOrDefault(i => i.Number == n) ?? throw new ArgumentException(none + " numbered " + n);
            return able.FirstOrDefault(i => i.Texts.Any(t => Same(t, target)) || Same(i.Label, target))
                ?? able.FirstOrDefault(i => i.Texts.Concat(new[] { i.Label }).Any(t => t != null && t.IndexOf(target.Trim(), StringComparison.OrdinalIgnoreCase) >= 0))
                ?? throw new ArgumentException(none + " called " + target);
        }

        void Render(StringBuilder text)
        {
            items.Clear();
            lastLabel = "";
            var pages = DeviceScreen.Pages;
            if (Activities.Stack.Count == 0) { text.AppendLine("(the app is closed: the phone's home screen)"); return; }
            if (pages.Count == 0) { text.AppendLine("(nothing on the screen)"); return; }
            var top = pages[pages.Count - 1];
            bool modal = Application.Current?.MainPage?.Navigation.ModalStack.Count > 0;
            text.AppendLine("== " + top.GetType().Name + (string.IsNullOrEmpty(top.Title) ? "" : ": " + top.Title) + (modal ? " (modal)" : "") + " ==");
            foreach (var tool in pages.SelectMany(p => p.ToolbarItems).Distinct())
                Add(text, "toolbar: " + tool.Text + (tool.IconImageSource is FileImageSource icon ? " [" + icon.File + "]" : ""), new[] { tool.Text }, () => ((IMenuItemController)tool).Activate());
            Walk(top, text, "");
            var menu = pages.OfType<FlyoutPage>().LastOrDefault();
            if (menu == null) return;
            if (!menu.IsPresented) { text.AppendLine("(menu closed)"); return; }
            text.AppendLine("-- menu --");
            Walk(menu.Flyout, text, "  ");
        }

        void Walk(Element element, StringBuilder text, string indent)
        {
            if (element == null || element is VisualElement v && !v.IsVisible) return;
            switch (element)
            {
                case Label label:
                    var words = LabelText(label);
                    if (string.IsNullOrWhiteSpace(words)) return;
                    var link = label.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                    if (link != null) { Add(text, indent + "[" + words + "]", new[] { words }, () => link.SendTapped(label)); return; }
                    text.AppendLine(indent + words);
                    lastLabel = words;
                    return;
                case Button button:
                    // A button with only an icon is named by the icon's file.
                    var name = string.IsNullOrEmpty(button.Text) && button.ImageSource is FileImageSource face ? face.File : button.Text;
                    Add(text, indent + "(" + name + ")", new[] { name }, () => ((IButtonController)button).SendClicked());
                    return;
                case Entry entry:
                    Field(text, indent, entry.Placeholder, entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? new string('*', entry.Text.Length) : entry.Text, s => { entry.Text = s; entry.SendCompleted(); });
                    return;
                case Editor editor:
                    Field(text, indent, editor.Placeholder, editor.Text, s => { editor.Text = s; editor.SendCompleted(); });
                    return;
                case SearchBar search:
                    Field(text, indent, search.Placeholder, search.Text, s => { search.Text = s; search.OnSearchButtonPressed(); });
                    return;
                case Picker picker:
                    Field(text, indent, picker.Title, picker.SelectedItem == null ? null : picker.ItemDisplayBinding == null ? picker.SelectedItem.ToString() : picker.Items[picker.SelectedIndex],
                        s => picker.SelectedIndex = picker.Items.ToList().FindIndex(o => Same(o, s)));
                    return;
                case DatePicker date:
                    Field(text, indent, "date", date.Date.ToString("yyyy-MM-dd"), s => date.Date = DateTime.Parse(s, CultureInfo.InvariantCulture));
                    return;
                case TimePicker time:
                    Field(text, indent, "time", time.Time.ToString(@"hh\:mm"), s => time.Time = TimeSpan.Parse(s, CultureInfo.InvariantCulture));
                    return;
                case Stepper stepper:
                    Field(text, indent, "stepper", stepper.Value.ToString(CultureInfo.InvariantCulture), s => stepper.Value = double.Parse(s, CultureInfo.InvariantCulture));
                    return;
                case Switch toggle:
                    Add(text, indent + lastLabel + " <" + (toggle.IsToggled ? "on" : "off") + ">", new[] { lastLabel }, () => toggle.IsToggled = !toggle.IsToggled);
                    return;
                case CheckBox check:
                    Add(text, indent + lastLabel + " <" + (check.IsChecked ? "x" : " ") + ">", new[] { lastLabel }, () => check.IsChecked = !check.IsChecked);
                    return;
                case ActivityIndicator busy:
                    if (busy.IsRunning) text.AppendLine(indent + "(loading)");
                    return;
                case ListView list:
                    Rows(list, text, indent);
                    return;
            }
            var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            // A tappable layout that holds controls of its own (a popup's backdrop) shows its controls.
            if (tap != null && !((IElementController)element).LogicalChildren.Any(Interactive))
            {
                var texts = Texts(element).ToList();
                if (texts.Count == 0 && element is Image image) texts.Add("image " + (image.Source as FileImageSource)?.File);
                // An icon without words is named by the label before it too (a search field's magnifier).
                var icon = Add(text, indent + "[" + string.Join(" | ", texts) + "]", texts, () => tap.SendTapped((View)element));
                if (element is Image) icon.Label = lastLabel;
                return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren) Walk(child, text, indent);
        }

        void Rows(ListView list, StringBuilder text, string indent)
        {
            var rows = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (!list.IsGroupingEnabled)
            {
                for (int i = 0; i < rows.Count; i++) Row(list, rows[i], text, indent, i, -1);
                return;
            }
            for (int g = 0; g < rows.Count; g++)
            {
                var group = rows.GetGroup(g);
                var header = group.HeaderContent == null ? "" : string.Join(" | ", CellTexts(group.HeaderContent));
                if (header != "") text.AppendLine(indent + "-- " + header + " --");
                for (int i = 0; i < group.Count; i++) Row(list, group[i], text, indent, g, i);
            }
        }

        void Row(ListView list, Cell cell, StringBuilder text, string indent, int index, int inGroup)
        {
            var texts = CellTexts(cell).ToList();
            Add(text, indent + "row: " + string.Join(" | ", texts), texts, () =>
            {
                if (inGroup < 0) list.NotifyRowTapped(index, cell);
                else list.NotifyRowTapped(index, inGroup, cell);
            });
            // An icon of the row with a tap of its own (a row's edit icon) is tappable too.
            foreach (var icon in Descendants((cell as ViewCell)?.View).OfType<Image>().Where(i => i.IsVisible && i.GestureRecognizers.OfType<TapGestureRecognizer>().Any()))
                Add(text, indent + "  [image " + (icon.Source as FileImageSource)?.File + "]", new[] { "image " + (icon.Source as FileImageSource)?.File },
                    () => icon.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(icon));
        }

        static IEnumerable<Element> Descendants(Element element) => element == null ? new Element[0]
            : new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Descendants));

        void Field(StringBuilder text, string indent, string placeholder, string value, Action<string> type)
        {
            var item = Add(text, indent + (lastLabel == "" ? "" : lastLabel + ": ") + "\"" + value + "\"" + (string.IsNullOrEmpty(placeholder) ? "" : " (" + placeholder + ")"),
                new[] { placeholder }, null);
            item.Label = lastLabel;
            item.Type = type;
        }

        Item Add(StringBuilder text, string line, IEnumerable<string> texts, Action tap)
        {
            var item = new Item { Number = items.Count + 1, Tap = tap };
            item.Texts.AddRange(texts.Where(t => !string.IsNullOrWhiteSpace(t)));
            items.Add(item);
            var shown = line.TrimStart();
            text.AppendLine(line.Substring(0, line.Length - shown.Length) + "[" + item.Number + "] " + shown);
            return item;
        }

        static bool Interactive(Element element) =>
            element is Button || element is InputView || element is ListView || element is Switch || element is CheckBox || element is Picker
            || element is DatePicker || element is TimePicker || (element as View)?.GestureRecognizers.Count > 0
            || ((IElementController)element).LogicalChildren.Any(Interactive);

        static string LabelText(Label label) => label.FormattedText != null ? label.FormattedText.ToString() : label.Text;

        static IEnumerable<string> CellTexts(Cell cell)
        {
            switch (cell)
            {
                case TextCell t: return new[] { t.Text, t.Detail }.Where(s => !string.IsNullOrWhiteSpace(s));
                case EntryCell e: return new[] { e.Label, e.Text }.Where(s => !string.IsNullOrWhiteSpace(s));
                case SwitchCell s: return new[] { s.Text, s.On ? "on" : "off" };
                case ViewCell v: return Texts(v.View);
                default: return new string[0];
            }
        }

        // The words an element shows (labels, buttons, entries), in order.
        static IEnumerable<string> Texts(Element element)
        {
            if (element == null || element is VisualElement v && !v.IsVisible) yield break;
            string own = element is Label l ? LabelText(l) : element is Button b ? b.Text : element is InputView i ? (element as Entry)?.Text ?? (element as Editor)?.Text : null;
            if (!string.IsNullOrWhiteSpace(own)) yield return own.Trim();
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var t in Texts(child)) yield return t;
        }
    }
}
