/*
 * Saves errors to a local SQLite table, creating it on construction, so they are kept on the
 * device; calls are serialized by a static lock.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using System;

namespace RenbeRex.GaltaZa.BL.Data
{
    /// <summary>
    /// Errors that could not be sent to the server.
    /// </summary>
    public class AWM_Errori
    {
        SQLite.SQLiteConnection database;
        static object locker = new object();

        public AWM_Errori(SQLite.SQLiteConnection database)
        {
            this.database = database;

            database.CreateTable<ErrorLog>();
        }

        public int SaveItem(ErrorLog item)
        {
            DateTime dataDB = DateTime.Now;
            lock (locker)
            {
                item.DateLastUpdate = dataDB;
                // A zero ID inserts a new row; otherwise the row with that ID is updated, and that
                // ID is returned.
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
    }
}
