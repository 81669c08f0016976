/*
 * Reads and writes zone rows in a local SQLite-net table, each call under this class's static
 * lock. Zones are found by row ID or by their string Codice, listed by a Descrizione filter or by
 * the DaInviareAdQuaneLix flag, and saved by inserting when ID is 0 and updating otherwise. Saves
 * stamp DateLastUpdate, and LastDate returns the latest stamp over all zones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.GaltaZa.BL.DataModel;
using SQLite;

namespace RenbeRex.GaltaZa.BL.Data
{
    public class AWM_LettureIdriche_Zone
    {
        
        /// <summary>
        /// Shared by all instances of this class, and separate from the locks of the building,
        /// meter and parameter classes.
        /// </summary>
        static object locker = new object();
        SQLiteConnection database;
        public AWM_LettureIdriche_Zone(SQLiteConnection database)
        {
            this.database = database;
            database.CreateTable<LettureIdriche_Zona>();
        }

        public int Count()
        {
            lock(locker)
            {
                return (database.Table<LettureIdriche_Zona>().Select(i => i).Count());
            }
        }

        public LettureIdriche_Zona GetItem(int id)
        {
            lock (locker)
            {
                return database.Table<LettureIdriche_Zona>().FirstOrDefault(x => x.ID == id);
            }
        }

        public LettureIdriche_Zona GetZona(string Codice)
        {
            lock (locker)
            {
                return database.Table<LettureIdriche_Zona>().FirstOrDefault(x => x.Codice == Codice);
            }
        }

        internal void DeleteAll()
        {
            lock (locker)
            {
                database.DeleteAll<LettureIdriche_Zona>();
            }
        }


        public int DeleteItem(int id)
        {
            lock (locker)
            {
                return database.Delete<LettureIdriche_Zona>(id);
            }
        }

        /// <summary>
        /// The insert branch returns Insert's result, the SQLite-net count of rows added, not the
        /// new ID; an update returns the item's own ID.
        /// </summary>
        public int SaveItem(LettureIdriche_Zona item)
        {
            var d = DateTime.Now;
            lock (locker)
            {
                item.DateLastUpdate = d;
                
                if (item.ID != 0)
                {
                    database.Update(item);
                    return item.ID;
                }
                else
                {
                    return database.Insert(item);
                }
            }
        }

        internal void SaveItems(List<LettureIdriche_Zona> items)
        {
            // All items get the same timestamp; each is written on its own, so a failure part way
            // leaves the earlier items saved.
            var d = DateTime.Now;
            lock (locker)
            {
                foreach (var item in items)
                {
                    item.DateLastUpdate = d;
                    if (item.ID != 0)
                    {
                        database.Update(item);
                    }
                    else
                    {
                        database.Insert(item);
                    }
                }
            }
        }

        /// <summary>
        /// Same query as GetZona: the first zone with that Codice, or null.
        /// </summary>
        internal LettureIdriche_Zona GetItem(string code)
        {
            lock (locker)
            {
                return database.Table<LettureIdriche_Zona>().FirstOrDefault(x => x.Codice == code);
            }
        }

        internal List<LettureIdriche_Zona> Get_Elenco_Zone(string filter)
        {
            lock (locker)
            {
                // Case-insensitive substring match on Descrizione, returned unsorted. A null filter
                // matches every zone.
                return database.Table<LettureIdriche_Zona>().Select(i => i).Where(M => M.Descrizione.ToLower().Contains((filter ?? "").ToLower())).ToList();
            }
        }
        internal List<LettureIdriche_Zona> Get_Elenco_Zone_Da_Inviare_QuaneLix()
        {
            lock (locker)
            {
                // Returns only the zones whose DaInviareAdQuaneLix flag is true.
                return database.Table<LettureIdriche_Zona>().Select(i => i).Where(M => M.DaInviareAdQuaneLix).ToList();
            }
        }

        internal DateTime? LastDate()
        {
            lock (locker)
            {
                // Covers every zone, unlike the LastDate methods of the building and meter
                // classes, which are limited to one zona or one building.
                return database.Table<LettureIdriche_Zona>().Select(i => i).Max(M => M.DateLastUpdate);
            }
        }
    }
        

}
