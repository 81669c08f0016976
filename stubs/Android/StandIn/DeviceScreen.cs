// Stand-in for what a phone's screen shows besides the Forms page: alerts, action sheets, Android dialogs,
// progress dialogs, pickers, notifications and the outside apps (camera, gallery, barcode scanner), each
// as a Prompt that the device program prints and answers; plus a short log of toasts, speech and intents
// handed to other apps. Host side (namespace StandIn), thread-safe.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace StandIn
{
    public static class DeviceScreen
    {
        public class Prompt
        {
            readonly TaskCompletionSource<string> answer = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            public string Kind { get; internal set; }
            public string Title { get; internal set; }
            public string Message { get; internal set; }
            public IList<string> Options { get; internal set; }
            public bool NeedsAnswer { get; internal set; }
            // Completes with the answer, or with null when the prompt is dismissed without one.
            public Task<string> Answered => answer.Task;
            internal Action Back;
            internal void Complete(string value) => answer.TrySetResult(value);
            public override string ToString() =>
                Kind + ": " + Title + (string.IsNullOrEmpty(Message) ? "" : " | " + Message) + (Options.Count > 0 ? " [" + string.Join(" / ", Options) + "]" : "");
        }

        static readonly object gate = new object();
        static readonly List<Prompt> prompts = new List<Prompt>();
        static readonly List<string> log = new List<string>();
        static IReadOnlyList<Page> pages = new Page[0];

        public static event Action Changed;

        public static IReadOnlyList<Prompt> Prompts { get { lock (gate) return prompts.ToArray(); } }

        // Recent toasts, speech and intents given to other apps, oldest first (the last 100).
        public static IReadOnlyList<string> Log { get { lock (gate) return log.ToArray(); } }

        // The Forms pages on screen, outermost first (e.g. MasterDetailPage, NavigationPage, ContentPage); the
        // last one is the page on top. Kept by the Forms platform stand-in on the UI thread.
        public static IReadOnlyList<Page> Pages { get { lock (gate) return pages; } internal set { lock (gate) pages = value; } }

        public static Task<string> Ask(string kind, string title, string message, params string[] options) =>
            Add(kind, title, message, true, options).Answered;

        public static Prompt Show(string kind, string title, string message) => Add(kind, title, message, false);

        public static void Dismiss(Prompt prompt)
        {
            if (prompt != null && Remove(prompt)) prompt.Complete(null);
        }

        public static bool Answer(Prompt prompt, string answer)
        {
            if (!Remove(prompt)) return false;
            prompt.Complete(answer);
            return true;
        }

        // Everything off the screen (prompts dismissed, log emptied).
        internal static void Clear()
        {
            foreach (var prompt in Prompts) Dismiss(prompt);
            lock (gate) log.Clear();
        }

        public static void Write(string line)
        {
            lock (gate)
            {
                log.Add(line);
                if (log.Count > 100) log.RemoveAt(0);
            }
            Changed?.Invoke();
        }

        internal static Prompt Add(string kind, string title, string message, bool needsAnswer, params string[] options)
        {
            var prompt = new Prompt
            {
                Kind = kind, Title = title ?? "", Message = message ?? "", NeedsAnswer = needsAnswer,
                Options = (options ?? new string[0]).Where(o => o != null).ToList().AsReadOnly()
            };
            lock (gate) prompts.Add(prompt);
            Changed?.Invoke();
            return prompt;
        }

        static bool Remove(Prompt prompt)
        {
            bool removed;
            lock (gate) removed = prompts.Remove(prompt);
            if (removed) Changed?.Invoke();
            return removed;
        }
    }
}
