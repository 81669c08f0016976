/*
 * Holds the company's mobile settings in SQLite: GetItem returns the first row or null, SaveItem
 * writes one, and DeleteAll empties the table. The key here is Id, not ID as in the other stores,
 * and a static lock serializes access.
 */
using RenbeRex.GaltaZa.Data.DataModel;
using System;
using System.Linq;

namespace RenbeRex.GaltaZa.BL.Data
{
    /// <summary>
    /// The company's mobile settings, as last received from the server: a single row.
    /// </summary>
    public class AWM_MobileSettings
    {
        SQLite.SQLiteConnection database;
        static object locker = new object();

        public AWM_MobileSettings(SQLite.SQLiteConnection database)
        {
            this.database = database;

            database.CreateTable<MobileSettings>();
        }

        public MobileSettings GetItem()
        {
            lock (locker)
            {
                return database.Table<MobileSettings>().FirstOrDefault();
            }
        }

        public int SaveItem(MobileSettings item)
        {
            // Read before taking the lock, so the stamp records when SaveItem was called, not when
            // the lock was obtained.
            DateTime dataDB = DateTime.Now;
            lock (locker)
            {
                item.DateLastUpdate = dataDB;
                if (item.Id != 0)
                {
                    database.Update(item);
                }
                else
                {
                    database.Insert(item);
                }
                return item.Id;
            }
        }

        internal void DeleteAll()
        {
            lock (locker)
            {
                database.DeleteAll<MobileSettings>();
            }
        }
    }
}
