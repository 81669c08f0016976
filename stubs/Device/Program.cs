// Stand-in for the phone: its screen, its touch and Android's start of the app. It starts the app as
// Android does (MainActivity, through the Android stand-in's activity manager), prints the page on top
// and the phone's prompts as plain text, and reads the user's commands (see Help); the work is done by
// Handset, which the tests drive the same way.
//   dotnet run --project stubs/Device [-- --server [seed.json]]
// --server starts the replacement server (stubs/ElevAppServer) in this process on a free port and points
// the app at it (GALTAZA_URL); without it the app uses GALTAZA_URL or its own address.
using System;
using System.Collections.Generic;
using System.Text;
using StandIn;

namespace GaltaZa.Device
{
    public static class Program
    {
        const string Help = @"commands:
  tap <text or number>           a button, toolbar or menu item, list row, switch, tappable text
  type <field> <text>            into the entry (or stepper) with that number, label or placeholder
  answer <option>                the oldest prompt (alert, action sheet, dialog, picker, scan...)
  back                           the back key
  menu                           opens or closes the side menu
  nfc <id-hex> [url|mime <payload>]  touches an NFC tag (a blank or known one, or a new url/mime tag)
  barcode <code>                 what the scanner reads
  photo <file>                   the photo the camera takes (or the picture picked)
  signature <file>               the signature drawn (an image file); then answer the signer's name
  push <title> <message> [ACTION/parameters]  a push message from the server
  network off|on                 the phone's network switch (off: the app finds no network)
  location <latitude> <longitude>  where the phone is (its last known location)
  wait [seconds]                 lets time pass (1 s), then shows the screen
  help, quit
Quote text with spaces: type Utente ""mario rossi"".";

        public static int Main(string[] args)
        {
            ElevAppServer.Server server = null;
            if (args.Length > 0 && args[0] == "--server")
            {
                server = ElevAppServer.Server.Start(0, args.Length > 1 ? args[1] : null);
                Environment.SetEnvironmentVariable("GALTAZA_URL", server.BaseUrl);
                Console.WriteLine("server: " + server.BaseUrl);
            }
            MainThread.Error += e => Console.Error.WriteLine("app error: " + e.GetType().Name + ": " + e.Message);
            Console.WriteLine(Help);
            var phone = new Handset();
            phone.Start();
            Console.Write(phone.Screen());
            while (true)
            {
                Console.Write("> ");
                var line = Console.ReadLine();
                if (line == null) break;
                var words = Split(line);
                if (words.Count == 0) continue;
                // rest joins the split words with single spaces, so quotes are gone and runs of
                // spaces shrink to one: tap "  Nuovo  intervento" taps "Nuovo intervento".
                string command = words[0].ToLowerInvariant(), rest = words.Count > 1 ? string.Join(" ", words.GetRange(1, words.Count - 1)) : "";
                try
                {
                    switch (command)
                    {
                        case "quit": case "exit": server?.Dispose(); return 0;
                        case "help": Console.WriteLine(Help); continue;
                        case "tap": phone.Tap(rest); break;
                        case "type": phone.Type(words[1], words.Count > 2 ? string.Join(" ", words.GetRange(2, words.Count - 2)) : ""); break;
                        case "answer": phone.Answer(rest); break;
                        case "back": phone.Back(); break;
                        case "menu": phone.Menu(); break;
                        case "nfc": Console.WriteLine("tag: " + phone.Nfc(words[1], words.Count > 2 ? words[2] : null, words.Count > 3 ? string.Join(" ", words.GetRange(3, words.Count - 3)) : null)); break;
                        case "barcode": phone.Barcode(rest); break;
                        case "photo": phone.Photo(rest); break;
                        case "signature": phone.Signature(rest); break;
                        case "push": phone.Push(words[1], words[2], words.Count > 3 ? words[3] : ""); break;
                        case "location": phone.Location(double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture), double.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture)); break;
                        case "network": if (rest != "on" && rest != "off") throw new ArgumentException("network on or network off"); phone.Network(rest == "on"); break;
                        case "wait": phone.Wait(TimeSpan.FromSeconds(words.Count > 1 ? double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) : 1)); break;
                        default: Console.WriteLine("unknown command: " + command + " (help lists them)"); continue;
                    }
                }
                catch (Exception e)
                {
                    // Errors from a bad command or a missing element print only their message, and
                    // any other exception prints in full; either way the screen is not shown
                    // again.
                    Console.WriteLine(e is ArgumentException || e is InvalidOperationException || e is FormatException ? e.Message : e.ToString());
                    continue;
                }
                Console.Write(phone.Screen());
            }
            server?.Dispose();
            return 0;
        }

        // Words separated by spaces; "double quotes" keep spaces inside one.
        static List<string> Split(string line)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in line)
            {
                // A quote only switches quoting and marks a word as started, so "" alone gives an
                // empty word (type 3 "" empties a field), and a"b c" gives the single word ab c.
                if (c == '"') { quoted = !quoted; any = true; }
                else if (c == ' ' && !quoted) { if (any) words.Add(word.ToString()); word.Clear(); any = false; }
                else { word.Append(c); any = true; }
            }
            if (any) words.Add(word.ToString());
            return words;
        }
    }
}
