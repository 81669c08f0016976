/*
 * Tests the local cache through AWM_DataBase and its table classes on a real SQLite file kept in a
 * fresh temporary folder for each test. The constructor's order matters: first the files folder is
 * set, then Phone.Prepare runs, then DependencyService is started and ISQLite is registered, and
 * only then is AWM_DataBase built. The tests save through the table classes and check the results
 * with the same classes' queries, or with row counts over the connection from SQLite_Android.
 * Together they fix the rules of each table: which key turns a save into an update, which tables
 * are emptied and refilled on refresh, how the filters match, where LastDate watermarks are kept,
 * and what ClearDb and ClearDbLogin remove.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using RenbeRex.GaltaZa.BL.Data;
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using RenbeRex.GaltaZa.Data.DataModel;
using RenbeRex.GaltaZa.Droid;
using RenbeRex.ZenteniaMobile.Model;
using SQLite;
using StandIn;
using Xamarin.Forms;
using Xunit;
using ChiamataDetail = RenbeRex.GaltaZa.BL.DataModel.ChiamataDetail;
using Config = RenbeRex.GaltaZa.Data.DataModel.Config;
using DeviceParameter = RenbeRex.GaltaZa.Data.DataModel.DeviceParameter;
using DictionaryLabel = RenbeRex.GaltaZa.BL.DataModel.DictionaryLabel;
using Ditta = RenbeRex.GaltaZa.Data.DataModel.Ditta;
using FamigliaLavoro = RenbeRex.GaltaZa.BL.DataModel.FamigliaLavoro;
using LettureIdriche_Condominio = RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Condominio;
using LettureIdriche_Contatore = RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Contatore;
using LettureIdriche_ParametriCalcolo = RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_ParametriCalcolo;
using LettureIdriche_Zona = RenbeRex.GaltaZa.BL.DataModel.LettureIdriche_Zona;
using Lista_Chiamate_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_Chiamate_Item;
using Lista_Impianto_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_Impianto_Item;
using Lista_VisitaManutenzione_Item = RenbeRex.GaltaZa.BL.DataModel.Lista_VisitaManutenzione_Item;
using MobileSettings = RenbeRex.GaltaZa.Data.DataModel.MobileSettings;
using Modulo = RenbeRex.GaltaZa.Data.DataModel.Modulo;
using UserLogin = RenbeRex.GaltaZa.Data.DataModel.UserLogin;

namespace GaltaZa.Tests
{
    /// <summary>
    /// The local cache (AWM_DataBase and its table classes) over the Android head's SQLite_Android, with the
    /// phone's files folder a temporary one.
    /// </summary>
    public class LocalDataTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps each test instance's database file apart from the others.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "galtaza-data-" + Guid.NewGuid().ToString("N"));
        readonly SQLiteConnection connection;
        readonly AWM_DataBase db;

        public LocalDataTests()
        {
            // SQLite_Android keeps GaltaZa.db3 in the phone's files folder; the classes run one after another
            // (xunit.runner.json), and each phone the device tests start sets its own folder again.
            Phone.Personal = folder;
            // Prepare runs after Personal is set, so it uses this test's folder.
            Phone.Prepare();
            // Without Forms.Init, DependencyService has no platform to list the assemblies from:
            // it is started here on the loaded ones (a no-op once it has started).
            typeof(DependencyService).GetMethod("Initialize", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(Assembly[]) }, null)
                .Invoke(null, new object[] { AppDomain.CurrentDomain.GetAssemblies() });
            var sqlite = new SQLite_Android();
            // The SQLite_Android instance is registered before AWM_DataBase is built.
            DependencyService.RegisterSingleton<ISQLite>(sqlite);
            db = new AWM_DataBase();
            // This connection serves Rows<T> and the direct reads in the tests.
            connection = sqlite.GetConnection();
        }

        public void Dispose()
        {
            // The connection is closed before the folder is deleted; a failed delete is ignored.
            connection.Dispose();
            try { Directory.Delete(folder, true); } catch { }
        }

        int Rows<T>() where T : new()
        {
            // Counts every row of the table, with no user or company filter.
            return connection.Table<T>().Count();
        }

        [Fact]
        public void Chiamate_SavedForTheirUser_AndUpdatedThroughTheSavedID()
        {
            // Three calls in one batch, two assigned to T1 and one to T2; the first one carries a
            // post-it.
            db.Chiamate.SaveItems(new List<Lista_Chiamate_Item>
            {
                new Lista_Chiamate_Item { Chiamata_Anno = 2024, Chiamata_Numero = 1, Chiamata_IDRisorsaAssegnata = "T1", PostIt = new List<PostIt_Detail> { new PostIt_Detail() } },
                new Lista_Chiamate_Item { Chiamata_Anno = 2024, Chiamata_Numero = 2, Chiamata_IDRisorsaAssegnata = "T1" },
                new Lista_Chiamate_Item { Chiamata_Anno = 2024, Chiamata_Numero = 3, Chiamata_IDRisorsaAssegnata = "T2" },
            });

            // The list is filtered by the assigned resource. The numbers are sorted because the
            // test does not depend on the list's order.
            Assert.Equal(new[] { 1, 2 }, db.Chiamate.Get_Elenco_Chiamate("T1").Select(M => M.Chiamata_Numero).OrderBy(M => M));
            Assert.NotNull(db.Chiamate.LastDate("T1"));
            // A user with no saved calls has no watermark.
            Assert.Null(db.Chiamate.LastDate("T9"));

            var again = new Lista_Chiamate_Item { Chiamata_Anno = 2024, Chiamata_Numero = 2, Chiamata_IDRisorsaAssegnata = "T1", Cliente_NomeCompleto = "Rossi" };
            // Copying the stored ID onto the new object makes SaveItems update that row: the count
            // stays 3 and the new client name is read back.
            again.ID = db.Chiamate.GetItem(2024, 2).ID;
            db.Chiamate.SaveItems(new List<Lista_Chiamate_Item> { again });
            Assert.Equal(3, Rows<Lista_Chiamate_Item>());
            Assert.Equal("Rossi", db.Chiamate.GetItem(2024, 2).Cliente_NomeCompleto);

            // After DeleteAll, the T1 list is empty.
            db.Chiamate.DeleteAll();
            Assert.Empty(db.Chiamate.Get_Elenco_Chiamate("T1"));
        }

        [Fact]
        public void ChiamateDetail_OneRowPerCall_KeepsPlantStatesAndSignature()
        {
            var detail = new ChiamataDetail { CompanyCode = "01", Anno = 2024, Progressivo = 5, StatoChiamata = EnStatoChiamata.Iniziata };
            detail.Impianto.Codice = "IMP1";
            // The first save stores the call as started; the second save below overwrites it.
            db.ChiamateDetail.SaveItem(detail);
            // A fresh copy of the same call (ID 0, as after a server call) replaces the row.
            var fresh = new ChiamataDetail { CompanyCode = "01", Anno = 2024, Progressivo = 5, StatoChiamata = EnStatoChiamata.Terminata, DescrizioneChiusura = "fatto" };
            fresh.Impianto.Codice = "IMP1";
            // This copy has ID 0 yet still replaces the row, so the one row per call is matched by
            // company, year and number.
            db.ChiamateDetail.SaveItem(fresh);
            // The signature is saved by the same three keys, on the row that is already there.
            db.ChiamateDetail.SaveFirma("01", 2024, 5, "Bianchi", new byte[] { 1, 2, 3 });

            Assert.Equal(1, Rows<ChiamataDetail>());
            var saved = db.ChiamateDetail.GetItem("01", 2024, 5);
            Assert.Equal("fatto", saved.DescrizioneChiusura);
            // CodiceImpianto is filled from Impianto.Codice, and Impianto.Codice is rebuilt on
            // reading.
            Assert.Equal("IMP1", saved.CodiceImpianto);
            Assert.Equal("IMP1", saved.Impianto.Codice);
            // IdStatoChiamata holds the enum value as an int.
            Assert.Equal((int)EnStatoChiamata.Terminata, saved.IdStatoChiamata);
            Assert.Equal("Bianchi", saved.Firmatario);
            // The signature is kept as Base64 text; Firma turns it back into the same three bytes.
            Assert.Equal(Convert.ToBase64String(new byte[] { 1, 2, 3 }), saved.FirmaBase64);
            Assert.Equal(new byte[] { 1, 2, 3 }, saved.Firma);
            Assert.NotNull(db.ChiamateDetail.LastDate("01", 2024, 5));
            // Same year and number under another company finds nothing.
            Assert.Null(db.ChiamateDetail.GetItem("02", 2024, 5));
        }

        [Fact]
        public void FamiglieLavori_DownloadUpdatesByCode_AndFilters()
        {
            db.FamiglieLavori.SaveItems(new List<FamigliaLavoro> { new FamigliaLavoro { Code = "P", Descrizione = "Porte" }, new FamigliaLavoro { Code = "F", Descrizione = "Funi" } });
            // A save with an existing Code updates that family's description instead of adding a
            // row.
            db.FamiglieLavori.SaveItems(new List<FamigliaLavoro> { new FamigliaLavoro { Code = "P", Descrizione = "Porte automatiche" } });
            // A null list is accepted and changes nothing.
            db.FamiglieLavori.SaveItems(null);

            Assert.Equal(2, Rows<FamigliaLavoro>());
            // Empty filters return every family, ordered by description.
            Assert.Equal(new[] { "Funi", "Porte automatiche" }, db.FamiglieLavori.Get_Elenco_Lavori("", "", EnTipo_InterventiLavori.LavoriEseguiti_Chiamate, null).Select(M => M.Descrizione));
            // "AUTO" matches "Porte automatiche", so the text filter ignores case.
            Assert.Equal("P", Assert.Single(db.FamiglieLavori.Get_Elenco_Lavori("", "AUTO", EnTipo_InterventiLavori.LavoriEseguiti_Chiamate, null)).Code);
            Assert.NotNull(db.FamiglieLavori.LastDate());
        }

        [Fact]
        public void Dictionary_DownloadUpdatesLabels_PerLanguage()
        {
            db.Dictionary.SaveItems(new List<DictionaryLabel>
            {
                new DictionaryLabel { idLanguage = 1, page_name = "LoginPage", control_name = "lblUser", text = "Utente" },
                new DictionaryLabel { idLanguage = 2, page_name = "LoginPage", control_name = "lblUser", text = "User" },
            });
            // Labels are keyed by language, page and control. This save updates only the language
            // 1 label, and the language 2 one stays "User".
            db.Dictionary.SaveItems(new List<DictionaryLabel> { new DictionaryLabel { idLanguage = 1, page_name = "LoginPage", control_name = "lblUser", text = "Nome utente" } });

            Assert.Equal("Nome utente", Assert.Single(db.Dictionary.GetItems(1)).text);
            Assert.Equal("User", Assert.Single(db.Dictionary.GetItems(2)).text);
            Assert.NotNull(db.Dictionary.LastDate(2));
            // A language with no labels has no watermark.
            Assert.Null(db.Dictionary.LastDate(3));
        }

        [Fact]
        public void Errori_And_Notify_SaveReadDelete()
        {
            db.Errori.SaveItem(new ErrorLog { DataLog = DateTime.Now, ErrorMessage = "timeout", UserName = "tecnico" });
            Assert.Equal("timeout", connection.Table<ErrorLog>().Single().ErrorMessage);

            // Saved oldest first; the list below must still return the newest first.
            db.Notify.SaveItem(new Notifica { Data = new DateTime(2024, 1, 1), Title = "vecchia" });
            db.Notify.SaveItem(new Notifica { Data = new DateTime(2024, 2, 1), Title = "nuova", NotificationString = "CHIAMATA|01|2024|5" });
            var notifiche = db.Notify.Get_Elenco_Notifiche();
            Assert.Equal(new[] { "nuova", "vecchia" }, notifiche.Select(M => M.Title));
            // The notification string survives the round trip.
            Assert.Equal("CHIAMATA|01|2024|5", notifiche[0].NotificationString);

            // Deleting by the listed ID removes only that notification.
            db.Notify.DeleteItem(notifiche[0].ID);
            Assert.Equal("vecchia", Assert.Single(db.Notify.Get_Elenco_Notifiche()).Title);
        }

        [Fact]
        public void User_SavedWithModulesCompaniesAndSettings_ForOfflineLogin()
        {
            var user = new UserLogin
            {
                Username = "tecnico", Password = "pw", Ditta = "01", IdLanguage = 1, SavePassword = true,
                ModuliAbilitati = new List<Modulo> { new Modulo { Codice = "10049", Tipo = (EnModulo)10049, Valore = "1" }, new Modulo { Codice = "1226" } },
                ListCompany = new List<Ditta> { new Ditta { Codice = "01", Nome = "Sede" }, new Ditta { Codice = "02", Nome = "Filiale" } },
                ParametriDitta = new List<Config> { new Config { name = "X", value = "1", ditta = "01" } },
            };
            // The user is saved together with its modules, its company list and its company
            // parameters.
            db.User.SaveItem(user);
            // The device's single company row is replaced on every online login; the user's list stays.
            db.Ditte.DeleteAll();
            db.Ditte.SaveItem(new Ditta { Codice = "01", Nome = "Sede" });
            // Changes the language on the saved user, from 1 to 2.
            db.User.Set_LanguageId(2);

            var saved = db.User.GetUser();
            Assert.Equal("pw", saved.Password);
            Assert.Equal(2, saved.IdLanguage);
            // A module type with no named enum member is kept as its number, 10049.
            Assert.Equal((EnModulo)10049, saved.ModuliAbilitati.Single(M => M.Codice == "10049").Tipo);
            Assert.Equal(2, saved.ModuliAbilitati.Count);
            // The company list comes back in the order it was saved.
            Assert.Equal(new[] { "01", "02" }, saved.ListCompany.Select(M => M.Codice));
            Assert.Equal("1", Assert.Single(saved.ParametriDitta).value);

            // The next login clears the saved one and replaces it.
            db.ClearDbLogin();
            Assert.Null(db.User.GetUser());
            db.User.SaveItem(new UserLogin { Username = "altro", ListCompany = new List<Ditta> { new Ditta { Codice = "03" } } });
            saved = db.User.GetUser();
            Assert.Equal("altro", saved.Username);
            // A user saved without modules reads back an empty list, not null.
            Assert.Empty(saved.ModuliAbilitati);
            Assert.Equal("03", Assert.Single(saved.ListCompany).Codice);
            Assert.Equal(1, Rows<UserLogin>());
            // The device's company row saved earlier survives ClearDbLogin.
            Assert.Equal("01", db.Ditte.GetItem().Codice);
        }

        [Fact]
        public void Ditte_MobileSettings_DeviceParameter_ReplacedOnRefresh()
        {
            // Refresh pattern: DeleteAll and then SaveItem leaves one row holding the latest
            // values.
            db.Ditte.SaveItem(new Ditta { Codice = "01" });
            db.Ditte.DeleteAll();
            db.Ditte.SaveItem(new Ditta { Codice = "02", Nome = "Nuova" });
            Assert.Equal("Nuova", db.Ditte.GetItem().Nome);
            Assert.Equal(1, Rows<Ditta>());

            db.MobileSettings.SaveItem(new MobileSettings { OrdinamentoVisite = "A" });
            db.MobileSettings.DeleteAll();
            db.MobileSettings.SaveItem(new MobileSettings { OrdinamentoVisite = "B", NonConsentireCreazioneChiamate = true });
            Assert.True(db.MobileSettings.GetItem().NonConsentireCreazioneChiamate);
            Assert.Equal(1, Rows<MobileSettings>());

            // The Ids come from the server and may repeat: every parameter is kept.
            db.DeviceParameter.SaveItems(new List<DeviceParameter> { new DeviceParameter { Id = 7, Name = "UsaCache", Value = "1" } });
            db.DeviceParameter.DeleteAll();
            db.DeviceParameter.SaveItems(new List<DeviceParameter> { new DeviceParameter { Id = 7, Name = "UsaCache", Value = "-1" }, new DeviceParameter { Id = 7, Name = "OFFLINE", Value = "1" } });
            // Both parameters with Id 7 are kept, and they come back in the order they were saved.
            Assert.Equal(new[] { "UsaCache=-1", "OFFLINE=1" }, db.DeviceParameter.GetList().Select(M => M.Name + "=" + M.Value));
        }

        [Fact]
        public void Lista_Impianto_Item_DownloadUpdatesByCompanyAndCode_AndSearches()
        {
            db.Lista_Impianto_Item.SaveItems(new List<Lista_Impianto_Item>
            {
                new Lista_Impianto_Item { CompanyCode = "01", Codice = "A1", IndirizzoCompleto = "Via Roma 1", Localita = "Torino" },
                new Lista_Impianto_Item { CompanyCode = "01", Codice = "A2", IndirizzoCompleto = "Via Po 2", ClienteRagioneSociale = "Condominio Roma" },
                new Lista_Impianto_Item { CompanyCode = "02", Codice = "A1", IndirizzoCompleto = "Corso Milano 3" },
            });
            // The key is company plus code. 01/A1 is updated to "Via Roma 10", while 02/A1 stays a
            // separate row, so the count stays 3.
            db.Lista_Impianto_Item.SaveItems(new List<Lista_Impianto_Item> { new Lista_Impianto_Item { CompanyCode = "01", Codice = "A1", IndirizzoCompleto = "Via Roma 10" } });

            Assert.Equal(3, Rows<Lista_Impianto_Item>());
            // "ROMA" matches the address of A1 and the client name of A2 ("Condominio Roma") but
            // not "Corso Milano 3". Company filter "0" returns rows of both companies.
            Assert.Equal(new[] { "Via Roma 10", "Via Po 2" }, db.Lista_Impianto_Item.Get_ElencoImpianti("0", "ROMA", 0, 0).Select(M => M.IndirizzoCompleto));
            Assert.Equal(3, db.Lista_Impianto_Item.Get_ElencoImpianti("0", "", 0, 0).Count);
            // These counts fit the last two arguments being a skip and a take, with a take of 0
            // giving every row: 3 rows with skip 1 give 2.
            Assert.Equal(2, db.Lista_Impianto_Item.Get_ElencoImpianti("0", null, 1, 100).Count);
            Assert.Single(db.Lista_Impianto_Item.Get_ElencoImpianti("0", "", 0, 1));
            Assert.NotNull(db.Lista_Impianto_Item.LastDate());
        }

        [Fact]
        public void VisiteManutenzione_And_Giro_SaveFindAndDelete()
        {
            db.VisiteManutenzione.SaveItems(new List<Lista_VisitaManutenzione_Item> { new Lista_VisitaManutenzione_Item { IdRiga = "R1", Impianto_Codice = "IMP1", PostIt = new List<PostIt_Detail>() } });
            // The scheduled visit is found by row id and elevator code.
            Assert.Equal("R1", db.VisiteManutenzione.Get_VisitaProgrammata("R1", "IMP1").IdRiga);

            db.VisiteManutenzione_Giro.SaveItems(new List<Lista_VisitaManutenzione_Giro_Item> { new Lista_VisitaManutenzione_Giro_Item { IdRiga = "R1", Impianto_Codice = "IMP1" } });
            var giro = db.VisiteManutenzione_Giro.Get_VisitaProgrammata("R1", "IMP1");
            giro.IdRiga = "R2";
            // Saving the object read back, with its ID, updates the row rather than adding a
            // second one for the elevator.
            db.VisiteManutenzione_Giro.SaveItem(giro);
            Assert.Equal("R2", Assert.Single(db.VisiteManutenzione_Giro.Get_VisitaProgrammata("IMP1")).IdRiga);
            Assert.NotNull(db.VisiteManutenzione_Giro.LastDate());
            // Deleting by ID leaves the round list empty.
            db.VisiteManutenzione_Giro.DeleteItem(giro.ID);
            Assert.Empty(db.VisiteManutenzione_Giro.Get_Elenco_Visite());
        }

        [Fact]
        public void LettureIdriche_OneParameterRow_NullFilters_AndWatermarkPerBuilding()
        {
            // The download saves the parameters once per zone, each time as a new object.
            db.LettureIdriche_ParametriCalcolo.SaveItem(new LettureIdriche_ParametriCalcolo { QuotaFissaAcqua = 10 });
            // The second save replaces the parameters: one row holding the latest value, 12.
            db.LettureIdriche_ParametriCalcolo.SaveItem(new LettureIdriche_ParametriCalcolo { QuotaFissaAcqua = 12 });
            Assert.Equal(1, Rows<LettureIdriche_ParametriCalcolo>());
            Assert.Equal(12, db.LettureIdriche_ParametriCalcolo.GetParametri().QuotaFissaAcqua);

            db.LettureIdriche_Zone.SaveItems(new List<LettureIdriche_Zona> { new LettureIdriche_Zona { Codice = "Z1", Descrizione = "Centro" }, new LettureIdriche_Zona { Codice = "Z2", Descrizione = "Periferia" } });
            // A null filter returns every zone; "PERI" picks Periferia only.
            Assert.Equal(2, db.LettureIdriche_Zone.Get_Elenco_Zone(null).Count);
            Assert.Equal("Z2", Assert.Single(db.LettureIdriche_Zone.Get_Elenco_Zone("PERI")).Codice);

            db.LettureIdriche_Condomini.SaveItems(new List<LettureIdriche_Condominio> { new LettureIdriche_Condominio { Codice = 1, Zona = "Z1", RagioneSociale = "Belvedere" }, new LettureIdriche_Condominio { Codice = 2, Zona = "Z1", RagioneSociale = "Aurora" } });
            Assert.Equal(2, db.LettureIdriche_Condomini.Get_Elenco_Condomini("", "Z1").Count);
            // "aur" in lower case matches "Aurora" within zone Z1.
            Assert.Equal(2, Assert.Single(db.LettureIdriche_Condomini.Get_Elenco_Condomini("aur", "Z1")).Codice);

            db.LettureIdriche_Contatori.SaveItems(new List<LettureIdriche_Contatore> { new LettureIdriche_Contatore { Codice = "01", CodiceCondominio = 1, CodiceZona = "Z1" } });
            // Meter watermarks are kept per building: building 1 has one, building 2 has none.
            Assert.NotNull(db.LettureIdriche_Contatori.LastDate(1));
            Assert.Null(db.LettureIdriche_Contatori.LastDate(2));
            Assert.Equal(1, db.LettureIdriche_Contatori.Get_ContatoriCount(1));
        }

        [Fact]
        public void ClearDb_EmptiesDownloadedData_KeepsLoginSettingsAndReadings()
        {
            db.Chiamate.SaveItems(new List<Lista_Chiamate_Item> { new Lista_Chiamate_Item { Chiamata_Anno = 2024, Chiamata_Numero = 1 } });
            db.ChiamateDetail.SaveItem(new ChiamataDetail { CompanyCode = "01", Anno = 2024, Progressivo = 1 });
            db.VisiteManutenzione.SaveItems(new List<Lista_VisitaManutenzione_Item> { new Lista_VisitaManutenzione_Item { IdRiga = "R1" } });
            db.VisiteManutenzione_Giro.SaveItems(new List<Lista_VisitaManutenzione_Giro_Item> { new Lista_VisitaManutenzione_Giro_Item { IdRiga = "R1" } });
            db.FamiglieLavori.SaveItems(new List<FamigliaLavoro> { new FamigliaLavoro { Code = "P" } });
            db.Lista_Impianto_Item.SaveItems(new List<Lista_Impianto_Item> { new Lista_Impianto_Item { Codice = "A1" } });
            db.User.SaveItem(new UserLogin { Username = "tecnico" });
            db.Ditte.SaveItem(new Ditta { Codice = "01" });
            db.Dictionary.SaveItems(new List<DictionaryLabel> { new DictionaryLabel { idLanguage = 1, text = "x" } });
            // This meter reading is marked IsSaved.
            db.LettureIdriche_Contatori.SaveItem(new LettureIdriche_Contatore { Codice = "01", IsSaved = true });

            // ClearDb empties the downloaded tables.
            db.ClearDb();

            Assert.Equal(0, Rows<Lista_Chiamate_Item>() + Rows<ChiamataDetail>() + Rows<Lista_VisitaManutenzione_Item>() + Rows<Lista_VisitaManutenzione_Giro_Item>()
                + Rows<FamigliaLavoro>() + Rows<Lista_Impianto_Item>());
            // The user, the company row, the labels and the saved meter reading survive ClearDb.
            Assert.NotNull(db.User.GetUser());
            Assert.NotNull(db.Ditte.GetItem());
            Assert.Single(db.Dictionary.GetItems(1));
            Assert.Equal(1, db.LettureIdriche_Contatori.Count());
        }
    }
}
