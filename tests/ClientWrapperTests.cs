using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Threading.Tasks;
using GaltaZa.Client.BL.Client;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.GaltaZa.MasterDetail;
using RenbeRex.Global.Model;
using SoapCore;
using Xunit;

namespace GaltaZa.Tests
{
    /// <summary>
    /// A Client_* wrapper talks SOAP to a contract hosted here and hands its callers what they read.
    /// </summary>
    public class ClientWrapperTests
    {
        /// <summary>
        /// The notification service over a list held in memory; every answer carries the code set
        /// in Code.
        /// </summary>
        class NotificationServices : INotificationServices
        {
            public List<Notify> Notifiche = new List<Notify>();
            public EnResultsType Code = EnResultsType.OK;

            public Results Get_List_Notify(string deviceId, string idRisorsaCollegata)
            {
                return new Results(Code) { DataResult = Notifiche.Where(M => M.idUtenteTo == idRisorsaCollegata).ToList() };
            }

            public Results Get_TotalNotify(string Utente)
            {
                return new Results(Code) { DataResult = Notifiche.Count(M => M.idUtenteTo == Utente && M.Letto != true) };
            }

            public Results Set_Notifica_Vista(int ID, DateTime Date, bool Letta)
            {
                Notify notifica = Notifiche.First(M => M.Id == ID);
                notifica.DateLastViewGritter = Date;
                notifica.Letto = Letta;
                return new Results(Code);
            }

            public Results Get_Sms() { throw new NotImplementedException(); }
            public Results Get_RegistrationId(string customerCode, string userId) { throw new NotImplementedException(); }
            public Results Get_Notify(int id) { throw new NotImplementedException(); }
            public Results Insert_Notify(string Tipo, string NotificationAction, string NotificationParams, string idUtenteFrom, string idUtenteTo) { throw new NotImplementedException(); }
        }

        [Fact]
        public async Task Client_Notifiche_ReturnsWhatTheServerHoldsForTheUser()
        {
            var service = new NotificationServices();
            service.Notifiche.Add(new Notify { Id = 1, idUtenteTo = "T01", TipoNotifica = EnTipoNotifica.Notifica_Chiamata_Creazione, Title = "Chiamata 12/2024", NotificationAction = "CHIAMATA", NotificationParams = "12" });
            service.Notifiche.Add(new Notify { Id = 2, idUtenteTo = "T01", TipoNotifica = EnTipoNotifica.VisitaManutenzione, Title = "Visita", Letto = true });
            service.Notifiche.Add(new Notify { Id = 3, idUtenteTo = "T02", TipoNotifica = EnTipoNotifica.Default, Title = "Altro tecnico" });

            var builder = WebApplication.CreateBuilder();
            builder.Services.AddSoapCore();
            builder.Services.AddSingleton<INotificationServices>(service);
            var server = builder.Build();
            server.Urls.Add("http://127.0.0.1:0");
            ((IApplicationBuilder)server).UseSoapEndpoint<INotificationServices>("/x/NotificationServices.svc", new SoapEncoderOptions(), SoapSerializer.DataContractSerializer);
            await server.StartAsync();

            Business previous = App.BL;
            try
            {
                // The wrapper reads the device and the logged-in user from App.BL, nothing else.
                App.BL = (Business)RuntimeHelpers.GetUninitializedObject(typeof(Business));
                App.BL.DeviceId = "device-1";
                App.BL.UtenteLoggato = new RenbeRex.GaltaZa.Data.DataModel.UserLogin { CodeUser = "T01" };

                var client = new Client_Notifiche(new BasicHttpBinding(), server.Urls.First() + "/x");

                Assert.Equal(1, client.Get_TotalNotify());
                List<Notify> lista = client.Get_List_Notify();
                Assert.Equal(new[] { 1, 2 }, lista.Select(M => M.Id).ToArray());
                Assert.Equal("Chiamata 12/2024", lista[0].Title);
                Assert.Equal("12", lista[0].NotificationParams);

                // A refused call leaves the caller with no count and an empty list.
                service.Code = EnResultsType.Error;
                Assert.Equal(0, client.Get_TotalNotify());
                Assert.Empty(client.Get_List_Notify());

                service.Code = EnResultsType.OK;
                client.Set_Nitifica_Vista(1, true);
                Assert.True(service.Notifiche[0].Letto);
                Assert.True(service.Notifiche[0].DateLastViewGritter.HasValue);
                Assert.Equal(0, client.Get_TotalNotify());
            }
            finally
            {
                App.BL = previous;
                await server.StopAsync();
            }
        }
    }
}
