using System.Runtime.CompilerServices;
using SQLite;
using Xamarin.Forms;

// The tests reach the table classes' internal members.
[assembly: InternalsVisibleTo("GaltaZa.Tests")]

namespace RenbeRex.GaltaZa.BL.Data
{
    /// <summary>
    /// The local database. One connection, taken from the platform's ISQLite, is shared by every
    /// table class; each table is created by its class's constructor.
    /// </summary>
    public class AWM_DataBase
    {
        SQLiteConnection database;

        public AWM_DataBase()
        {
            database = DependencyService.Get<ISQLite>().GetConnection();

            LettureIdriche_Zone = new AWM_LettureIdriche_Zone(database);
            LettureIdriche_Condomini = new AWM_LettureIdriche_Condomini(database);
            LettureIdriche_Contatori = new AWM_LettureIdriche_Contatori(database);
            LettureIdriche_ParametriCalcolo = new AWM_LettureIdriche_ParametriCalcolo(database);
            VisiteManutenzione = new AWM_VisiteManutenzione(database);
            VisiteManutenzione_Giro = new AWM_VisiteManutenzione_Giro(database);
            Chiamate = new AWM_Chiamate(database);
            ChiamateDetail = new AWM_ChiamateDetail(database);
            FamiglieLavori = new AWM_FamiglieLavori(database);
            Dictionary = new AWM_Dictionary(database);
            Errori = new AWM_Errori(database);
            Notify = new AWM_Notify(database);
            User = new AWM_User(database);
            Ditte = new AWM_Ditte(database);
            MobileSettings = new AWM_MobileSettings(database);
            DeviceParameter = new AWM_DeviceParameter(database);
            Lista_Impianto_Item = new AWM_Lista_Impianto_Item(database);
        }

        public AWM_LettureIdriche_Zone LettureIdriche_Zone { get; set; }
        public AWM_LettureIdriche_Condomini LettureIdriche_Condomini { get; set; }
        public AWM_LettureIdriche_Contatori LettureIdriche_Contatori { get; set; }
        public AWM_LettureIdriche_ParametriCalcolo LettureIdriche_ParametriCalcolo { get; set; }
        public AWM_VisiteManutenzione VisiteManutenzione { get; set; }
        public AWM_VisiteManutenzione_Giro VisiteManutenzione_Giro { get; set; }
        public AWM_Chiamate Chiamate { get; set; }
        public AWM_ChiamateDetail ChiamateDetail { get; set; }
        public AWM_FamiglieLavori FamiglieLavori { get; set; }
        public AWM_Dictionary Dictionary { get; set; }
        public AWM_Errori Errori { get; set; }
        public AWM_Notify Notify { get; set; }
        public AWM_User User { get; set; }
        public AWM_Ditte Ditte { get; set; }
        public AWM_MobileSettings MobileSettings { get; set; }
        public AWM_DeviceParameter DeviceParameter { get; set; }
        public AWM_Lista_Impianto_Item Lista_Impianto_Item { get; set; }

        /// <summary>
        /// Empties the data downloaded for offline use: calls, call details, maintenance visits,
        /// the round, work families and plants. The saved login, company, settings, labels,
        /// notifications, error log and water-meter readings stay.
        /// </summary>
        public void ClearDb()
        {
            Chiamate.DeleteAll();
            ChiamateDetail.DeleteAll();
            VisiteManutenzione.DeleteAll();
            VisiteManutenzione_Giro.DeleteAll();
            FamiglieLavori.DeleteAll();
            Lista_Impianto_Item.DeleteAll();
        }

        /// <summary>
        /// Empties the saved login (user, modules, companies, company settings), so that the user
        /// who logs in next replaces it.
        /// </summary>
        public void ClearDbLogin()
        {
            User.DeleteAll();
        }
    }
}
