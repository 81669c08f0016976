/*
 * Stores call list items in one SQLite table over a shared connection. Every read and write is
 * taken under one static lock, so all instances in the process serialise their access. SaveItems
 * stamps a whole batch with a single time, and LastDate returns the newest stamp for a user, which
 * tells when that user's calls were last saved.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenbeRex.GaltaZa.BL.Data
{
    /// <summary>
    /// Call list kept for offline use. A call is identified by Chiamata_Anno and Chiamata_Numero,
    /// and belongs to the user in Chiamata_IDRisorsaAssegnata.
    /// </summary>
    public class AWM_Chiamate
    {
        SQLite.SQLiteConnection database;
        static object locker = new object();

        public AWM_Chiamate(SQLite.SQLiteConnection database)
        {
            this.database = database;

            // Creates the Lista_Chiamate_Item table if absent, so the other methods can query it
            // straight after construction.
            database.CreateTable<Lista_Chiamate_Item>();
        }

        public Lista_Chiamate_Item GetItem(int anno, int numero)
        {
            lock (locker)
            {
                return database.Table<Lista_Chiamate_Item>().FirstOrDefault(x => x.Chiamata_Anno == anno && x.Chiamata_Numero == numero);
            }
        }

        internal void SaveItems(List<Lista_Chiamate_Item> chiamate)
        {
            // Taken once, before the loop, so every item of one call gets the same DateLastUpdate.
            DateTime dataDB = DateTime.Now;
            lock (locker)
            {
                foreach (Lista_Chiamate_Item chiamata in chiamate)
                {
                    chiamata.DateLastUpdate = dataDB;
                    // Only a non-zero ID updates a row. An item with ID 0 is inserted as a new
                    // row, with no lookup by year and number as AWM_ChiamateDetail.SaveItem does.
                    if (chiamata.ID != 0)
                    {
                        database.Update(chiamata);
                    }
                    else
                    {
                        database.Insert(chiamata);
                    }
                }
            }
        }

        internal List<Lista_Chiamate_Item> Get_Elenco_Chiamate(string user)
        {
            lock (locker)
            {
                return database.Table<Lista_Chiamate_Item>().Where(M => M.Chiamata_IDRisorsaAssegnata == user).ToList();
            }
        }

        internal DateTime? LastDate(string user)
        {
            lock (locker)
            {
                // The rows are loaded before Max runs. With no rows for the user, Max over the
                // nullable dates yields null.
                return database.Table<Lista_Chiamate_Item>().Where(M => M.Chiamata_IDRisorsaAssegnata == user).ToList().Max(M => M.DateLastUpdate);
            }
        }

        internal void DeleteAll()
        {
            lock (locker)
            {
                // Removes the calls of every user, not only the current one.
                database.DeleteAll<Lista_Chiamate_Item>();
            }
        }
    }
}
