// Stand-in for the company's WCF server (RenbeRex.GaltaZa.WCF), which cannot be had.
// A small working replacement written from the callers: it hosts the 18 service contracts of 006
// that have a 005 proxy, SOAP 1.1 as BasicHttpBinding speaks it, DataContractSerializer, at
// <any base path>/<Name>Services.svc, and does the operations' work over its own Store, loaded
// from a seed JSON file (seed.json beside this file). Operations nothing calls yet throw
// NotImplementedException, which reaches the app as a SOAP fault naming the operation.
//   dotnet run --project stubs/ElevAppServer -- --port 5080 [--data seed.json]
// Tests: using var server = ElevAppServer.Server.Start(0, null); server.BaseUrl; server.Store.
using System;
using System.Linq;
using System.Net;
using System.ServiceModel;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using SoapCore;

namespace ElevAppServer
{
    public sealed class Server : IDisposable
    {
        public Store Store { get; }
        /// <summary>The port really bound (the one asked for, or the free one picked for 0).</summary>
        public int Port { get; }
        /// <summary>A base URL for the app; any path before /&lt;Name&gt;Services.svc is accepted.</summary>
        public string BaseUrl => $"http://127.0.0.1:{Port}/RenbeRex.GaltaZa.WCF/ElevAppServer";
        public static string DefaultSeedPath => System.IO.Path.Combine(AppContext.BaseDirectory, "seed.json");

        readonly WebApplication app;

        Server(WebApplication app, Store store, int port)
        {
            this.app = app;
            Store = store;
            Port = port;
        }

        /// <summary>The service classes of this assembly, one per hosted contract.</summary>
        public static Type[] ServiceTypes => typeof(Server).Assembly.GetTypes()
            .Where(t => t.IsClass && t.GetInterfaces().Any(i => i.IsDefined(typeof(ServiceContractAttribute), false))).ToArray();

        /// <summary>Starts serving on 127.0.0.1:port (0 = any free port) with the data of seedPath (null = seed.json).</summary>
        public static Server Start(int port, string seedPath)
        {
            var store = Store.Load(seedPath ?? DefaultSeedPath);
            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.WebHost.UseKestrel(k => k.Listen(IPAddress.Loopback, port));
            builder.Services.AddSingleton(store);
            builder.Services.AddSoapCore();
            builder.Services.AddSoapExceptionTransformer(Fault);
            foreach (var type in ServiceTypes) builder.Services.AddSingleton(type);
            var app = builder.Build();

            // The app's base URL is configurable: serve ".../XServices.svc" under any base path.
            app.Use((context, next) =>
            {
                var path = context.Request.Path.Value ?? "";
                int slash = path.LastIndexOf('/');
                if (slash > 0 && path.EndsWith(".svc", StringComparison.OrdinalIgnoreCase)) context.Request.Path = path.Substring(slash);
                return next();
            });
            foreach (var type in ServiceTypes)
            {
                var contract = type.GetInterfaces().First(i => i.IsDefined(typeof(ServiceContractAttribute), false));
                ((IApplicationBuilder)app).UseSoapEndpoint(type, options =>
                {
                    options.Path = "/" + contract.Name.Substring(1) + ".svc";
                    options.CaseInsensitivePath = true;
                    options.SoapSerializer = SoapSerializer.DataContractSerializer;
                    options.EncoderOptions = new[] { new SoapEncoderOptions() }; // SOAP 1.1, no addressing
                });
            }
            app.Start();
            var address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            return new Server(app, store, new Uri(address).Port);
        }

        static string Fault(Exception e)
        {
            if (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string text = e is NotImplementedException
                ? $"{e.TargetSite?.DeclaringType?.Name}.{e.TargetSite?.Name} is not implemented by the replacement server"
                : e.GetType().Name + ": " + e.Message;
            Console.Error.WriteLine("ElevAppServer: " + text);
            return text;
        }

        public void WaitForShutdown() => app.WaitForShutdown();

        public void Dispose()
        {
            app.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)app).Dispose();
        }

        public static int Main(string[] args)
        {
            int port = 5080;
            string data = null;
            for (int i = 0; i < args.Length; i += 2)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[i + 1]);
                else if (args[i] == "--data" && i + 1 < args.Length) data = args[i + 1];
                else { Console.Error.WriteLine("usage: ElevAppServer [--port N] [--data seed.json]"); return 2; }
            }
            using var server = Start(port, data);
            Console.WriteLine($"ElevAppServer: serving {server.BaseUrl} (any base path on http://127.0.0.1:{server.Port}/ works); data from {data ?? DefaultSeedPath}; Ctrl+C stops");
            server.WaitForShutdown();
            return 0;
        }
    }
}
