using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenbeRex.GaltaZa.BL.Data
{
    /// <summary>
    /// Work families kept for offline use, one row per Code.
    /// </summary>
    public class AWM_FamiglieLavori
    {
        SQLite.SQLiteConnection database;
        static object locker = new object();

        public AWM_FamiglieLavori(SQLite.SQLiteConnection database)
        {
            this.database = database;

            database.CreateTable<FamigliaLavoro>();
        }

        /// <summary>
        /// Downloads are incremental: a family already stored under the same Code is updated. A
        /// null list (failed download) saves nothing.
        /// </summary>
        internal void SaveItems(List<FamigliaLavoro> famiglie)
        {
            if (famiglie == null)
                return;

            DateTime dataDB = DateTime.Now;
            lock (locker)
            {
                foreach (FamigliaLavoro famiglia in famiglie)
                {
                    famiglia.DateLastUpdate = dataDB;
                    FamigliaLavoro itemSaved = database.Table<FamigliaLavoro>().FirstOrDefault(x => x.Code == famiglia.Code);
                    if (itemSaved != null)
                    {
                        famiglia.ID = itemSaved.ID;
                        database.Update(famiglia);
                    }
                    else
                    {
                        database.Insert(famiglia);
                    }
                }
            }
        }

        /// <summary>
        /// The stored families whose description or code contains filter (any case), by
        /// description; all of them when filter is empty. The store holds one list, so typeSearch,
        /// tipo and lastDate do not narrow it.
        /// </summary>
        internal List<FamigliaLavoro> Get_Elenco_Lavori(string typeSearch, string filter, EnTipo_InterventiLavori tipo, DateTime? lastDate)
        {
            lock (locker)
            {
                if (string.IsNullOrEmpty(filter))
                    return database.Table<FamigliaLavoro>().OrderBy(M => M.Descrizione).ToList();

                string testo = filter.ToLower();
                return database.Table<FamigliaLavoro>().Where(M => M.Descrizione.ToLower().Contains(testo) || M.Code.ToLower().Contains(testo)).OrderBy(M => M.Descrizione).ToList();
            }
        }

        internal DateTime? LastDate()
        {
            lock (locker)
            {
                return database.Table<FamigliaLavoro>().Select(i => i).Max(M => M.DateLastUpdate);
            }
        }

        internal void DeleteAll()
        {
            lock (locker)
            {
                database.DeleteAll<FamigliaLavoro>();
            }
        }
    }
}
