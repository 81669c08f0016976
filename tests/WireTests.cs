using System;
using System.ServiceModel;
using RenbeRex.Global.Model;
using RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile;
using Xunit;

namespace GaltaZa.Tests
{
    public class WireTests
    {
        [Fact]
        public void ClientBase_ChoosesBindingFromScheme()
        {
            // Only construction is tested; no call reaches this address.
            var https = new UsersClient("https://127.0.0.1:1/svc", new ServiceCredential());
            Assert.IsType<BasicHttpsBinding>(https.Binding);
            Assert.Equal(BasicHttpsSecurityMode.Transport, ((BasicHttpsBinding)https.Binding).Security.Mode);

            var http = new UsersClient("http://127.0.0.1:1/svc", new ServiceCredential());
            Assert.IsType<BasicHttpBinding>(http.Binding);
            Assert.Equal(BasicHttpSecurityMode.None, ((BasicHttpBinding)http.Binding).Security.Mode);
            // The client appends the service file name to the given base address.
            Assert.EndsWith("/svc/UsersServices.svc", http.Endpoint.Uri.ToString());
        }

        [Fact]
        public void ClientBase_RefusesUserOverPlainHttp()
        {
            // A user and password over plain http must be rejected when the client is built, with
            // ArgumentException or a subtype.
            Assert.ThrowsAny<ArgumentException>(() => new UsersClient("http://127.0.0.1:1/svc", new ServiceCredential { User = "tecnico", Password = "x" }));
        }
    }
}
