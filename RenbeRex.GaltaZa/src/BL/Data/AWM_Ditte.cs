/*
 * Keeps the device's company as a row in SQLite: GetItem reads the first row, or null when the
 * table is empty, SaveItem inserts or updates it, and DeleteAll clears the table; a static lock
 * serializes these calls across instances.
 */
using RenbeRex.GaltaZa.Data.DataModel;
using System;
using System.Linq;

namespace RenbeRex.GaltaZa.BL.Data
{
    /// <summary>
    /// The company of the device, as last received from the server: a single row.
    /// </summary>
    public class AWM_Ditte
    {
        SQLite.SQLiteConnection database;
        static object locker = new object();

        public AWM_Ditte(SQLite.SQLiteConnection database)
        {
            this.database = database;

            database.CreateTable<Ditta>();
        }

        public Ditta GetItem()
        {
            lock (locker)
            {
                return database.Table<Ditta>().FirstOrDefault();
            }
        }

        public int SaveItem(Ditta item)
        {
            DateTime dataDB = DateTime.Now;
            lock (locker)
            {
                item.DateLastUpdate = dataDB;
                // An ID of 0 marks an item never stored, so it is inserted; any other ID updates
                // the row with that key.
                if (item.ID != 0)
                {
                    database.Update(item);
                }
                else
                {
                    database.Insert(item);
                }
                return item.ID;
            }
        }

        internal void DeleteAll()
        {
            lock (locker)
            {
                database.DeleteAll<Ditta>();
            }
        }
    }
}
