using System;
using System.IO;
using RenbeRex.GaltaZa.BL.Data;
using SQLite;

[assembly: Xamarin.Forms.Dependency(typeof(RenbeRex.GaltaZa.Droid.SQLite_Android))]

namespace RenbeRex.GaltaZa.Droid
{
    /// <summary>
    /// The app's local database: one SQLite file in the app's personal folder.
    /// </summary>
    public class SQLite_Android : ISQLite
    {
        const string sqliteFilename = "GaltaZa.db3";

        static string DatabasePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), sqliteFilename); }
        }

        public SQLiteConnection GetConnection()
        {
            return new SQLiteConnection(DatabasePath);
        }

        /// <summary>
        /// Deletes the file and creates it again empty; connections opened before keep the old data.
        /// </summary>
        public void ResetDB()
        {
            File.Delete(DatabasePath);
            GetConnection().Close();
        }
    }
}
