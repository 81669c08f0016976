/*
 * Keeps received push notifications in SQLite until they are dealt with: SaveItem adds or updates
 * one, DeleteItem removes one by ID, and Get_Elenco_Notifiche lists them all. Every call runs
 * under one static lock.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenbeRex.GaltaZa.BL.Data
{
    /// <summary>
    /// Push notifications received and not yet opened or closed.
    /// </summary>
    public class AWM_Notify
    {
        SQLite.SQLiteConnection database;
        static object locker = new object();

        public AWM_Notify(SQLite.SQLiteConnection database)
        {
            this.database = database;

            database.CreateTable<Notifica>();
        }

        public int SaveItem(Notifica item)
        {
            DateTime dataDB = DateTime.Now;
            lock (locker)
            {
                item.DateLastUpdate = dataDB;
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

        public int DeleteItem(int id)
        {
            lock (locker)
            {
                // Returns the number of rows removed, 0 when no notification has that ID.
                return database.Delete<Notifica>(id);
            }
        }

        /// <summary>
        /// Every stored notification, newest first.
        /// </summary>
        internal List<Notifica> Get_Elenco_Notifiche()
        {
            lock (locker)
            {
                // Sorted by the notification's Data, not by DateLastUpdate, so saving one again
                // does not move it up the list.
                return database.Table<Notifica>().OrderByDescending(M => M.Data).ToList();
            }
        }
    }
}
