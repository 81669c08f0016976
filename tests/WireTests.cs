/*
 * Tests of how the client and shared models appear on the wire. They check that the WCF client
 * picks its binding and security mode from the address scheme and refuses a named user over plain
 * http. They also check that DataContractSerializer writes enum members by name, and writes the
 * Validation model's Text but not its Code. No test opens a connection.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text;
using RenbeRex.ElevApp.Model;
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
            // Port 1 is never contacted, because the test only inspects the binding that the
            // constructor built.
            var https = new UsersClient("https://127.0.0.1:1/svc", new ServiceCredential());
            Assert.IsType<BasicHttpsBinding>(https.Binding);
            Assert.Equal(BasicHttpsSecurityMode.Transport, ((BasicHttpsBinding)https.Binding).Security.Mode);

            var http = new UsersClient("http://127.0.0.1:1/svc", new ServiceCredential());
            Assert.IsType<BasicHttpBinding>(http.Binding);
            Assert.Equal(BasicHttpSecurityMode.None, ((BasicHttpBinding)http.Binding).Security.Mode);
            // The endpoint is the given base address with the service file appended, so it ends in
            // /svc/UsersServices.svc.
            Assert.EndsWith("/svc/UsersServices.svc", http.Endpoint.Uri.ToString());
        }

        [Fact]
        public void ClientBase_RefusesUserOverPlainHttp()
        {
            // ThrowsAny passes for ArgumentException or any subclass, so the exact exception type
            // is not fixed.
            Assert.ThrowsAny<ArgumentException>(() => new UsersClient("http://127.0.0.1:1/svc", new ServiceCredential { User = "tecnico", Password = "x" }));
        }

        // The app finds a device parameter by its function's name, and the server keeps the name it is sent.
        [Theory]
        [InlineData(EnDeviceParameterFuncion.Magazzino, "Magazzino")]
        [InlineData(EnDeviceParameterFuncion.Generico, "Generico")]
        public void DeviceParameterFunction_HasItsOwnName_InTheAppAndOnTheWire(EnDeviceParameterFuncion function, string name)
        {
            var stream = new MemoryStream();
            new DataContractSerializer(typeof(EnDeviceParameterFuncion)).WriteObject(stream, function);
            Assert.Equal(name, function.ToString());
            // The serializer writes the enum value as element text, so the name appears between
            // '>' and '<'.
            Assert.Contains(">" + name + "<", Encoding.UTF8.GetString(stream.ToArray()));
        }

        // The shared models go on the wire by their data members' names.
        [Fact]
        public void SharedModel_IsADataContract_ItsMembersSentByName()
        {
            var stream = new MemoryStream();
            new DataContractSerializer(typeof(Validation)).WriteObject(stream, new Validation { Text = "Lettura non valida", Code = "L1", ValidateType = EnValidateType.Alert });
            var xml = Encoding.UTF8.GetString(stream.ToArray());
            Assert.Contains("<Text>Lettura non valida</Text>", xml);
            // The absence of the Code value shows that Code is not serialized as a data member.
            Assert.DoesNotContain("L1", xml);
        }
    }
}
