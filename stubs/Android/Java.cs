// Stand-in for Mono.Android's Java.* bindings (Java.Lang, Java.IO, Java.Util) and the namespaces that the
// app only imports (Java.Nio, Java.Security.Acl): the root Java object, the exception chain, files and the
// default locale, with the members the app calls.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose() { }
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public void PrintStackTrace() => Console.Error.WriteLine(this);
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public string AbsolutePath { get; }
        public override string ToString() => AbsolutePath;
    }

    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message) { }
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        readonly string language;
        Locale(string language) { this.language = language; }

        // The phone's language: StandIn.Phone.Language ("it" unless GALTAZA_LANGUAGE says otherwise).
        public static Locale Default => new Locale(StandIn.Phone.Language);

        // Android names a language in the language of the given locale; only Italian and English are known here.
        public string GetDisplayLanguage(Locale inLocale)
        {
            bool it = inLocale.language == "it";
            switch (language)
            {
                case "it": return it ? "italiano" : "Italian";
                case "en": return it ? "inglese" : "English";
                default: return language;
            }
        }
    }
}

namespace Java.Nio { internal class Placeholder { } }
namespace Java.Security.Acl { internal class Placeholder { } }
