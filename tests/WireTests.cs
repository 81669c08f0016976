using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using RenbeRex.ElevApp.Model;
using RenbeRex.ElevApp.Services.Model;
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
            var https = new UsersClient("https://127.0.0.1:1/svc", new ServiceCredential());
            Assert.IsType<BasicHttpsBinding>(https.Binding);
            Assert.Equal(BasicHttpsSecurityMode.Transport, ((BasicHttpsBinding)https.Binding).Security.Mode);

            var http = new UsersClient("http://127.0.0.1:1/svc", new ServiceCredential());
            Assert.IsType<BasicHttpBinding>(http.Binding);
            Assert.Equal(BasicHttpSecurityMode.None, ((BasicHttpBinding)http.Binding).Security.Mode);
            Assert.EndsWith("/svc/UsersServices.svc", http.Endpoint.Uri.ToString());
        }

        [Fact]
        public void ClientBase_RefusesUserOverPlainHttp()
        {
            Assert.ThrowsAny<ArgumentException>(() => new UsersClient("http://127.0.0.1:1/svc", new ServiceCredential { User = "tecnico", Password = "x" }));
        }

        [Fact]
        public void ServiceCredential_TestAddressRewrite()
        {
            var credential = new ServiceCredential { UrlWcf = "https://host/ElevApp/Services" };
            Assert.Equal("https://host/ElevApp/Services", credential.UrlWcf);
            credential.IsTest = true;
            Assert.Equal("HTTPS://HOST/TEST/ELEVAPP/SERVICES/", credential.UrlWcf);
        }

        [Fact]
        public void Results_CarryingAModel_SurvivesSerialization()
        {
            var login = new UserLogin { Username = "tecnico", CompanyCode = "01" };
            login.ModuliAbilitati = new System.Collections.Generic.List<Modulo> { new Modulo { Codice = "10049", Valore = "1" } };
            var sent = new Results(EnResultsType.Corretto, "ok") { DataResult = login };

            var serializer = new DataContractSerializer(typeof(Results));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, sent);
            stream.Position = 0;
            var received = (Results)serializer.ReadObject(stream);

            Assert.Equal(EnResultsType.Success, received.ResultCode);
            Assert.Equal("ok", received.MessageResult);
            var user = Assert.IsType<UserLogin>(received.DataResult);
            Assert.Equal("tecnico", user.Username);
            Assert.Equal("10049", user.ModuliAbilitati[0].Codice);
        }
    }
}
