/*
 * Stores Lista_VisitaManutenzione_Giro_Item rows in their own SQLite table via sqlite-net, with
 * the same read, save, delete and clear operations as the non-Giro visit store. A static lock
 * private to this class wraps each database call. It serializes access among instances of this
 * class only and does not block the other visit table. The save paths set DateLastUpdate to local
 * time before writing, and LastDate then returns it as the table's newest stamp.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using RenbeRex.GaltaZa.BL.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenbeRex.GaltaZa.BL.Data
{
public class AWM_VisiteManutenzione_Giro
    {
        SQLite.SQLiteConnection database;
        /// <summary>
        /// One lock per class, not per instance, so two objects on different connections still wait
        /// for each other.
        /// </summary>
        static object locker = new object();

        public AWM_VisiteManutenzione_Giro(SQLite.SQLiteConnection database)
        {
            this.database = database;

            database.CreateTable<Lista_VisitaManutenzione_Giro_Item>();
        }

        public int Count()
        {
            lock (locker)
            {
                return database.Table<Lista_VisitaManutenzione_Giro_Item>().Select(i => i).Count();
            }
        }

        public Lista_VisitaManutenzione_Giro_Item GetItem(int id)
        {
            lock (locker)
            {
                return database.Table<Lista_VisitaManutenzione_Giro_Item>().FirstOrDefault(x => x.ID == id);
            }
        }

        public int SaveItem(Lista_VisitaManutenzione_Giro_Item item)
        {
            // Read before taking the lock, so the stamp records when the call started, not when it
            // got the lock.
            DateTime dataDB = DateTime.Now;
            lock (locker)
            {
                item.DateLastUpdate = dataDB;
                if (item.ID != 0)
                {
                    database.Update(item);
                    return item.ID;
                }
                else
                {
                    // New rows return whatever sqlite-net's Insert returns, while updates return
                    // the item's existing ID.
                    return database.Insert(item);
                }
            }
        }

        public int DeleteItem(int id)
        {
            lock (locker)
            {
                return database.Delete<Lista_VisitaManutenzione_Giro_Item>(id);
            }
        }

        internal void SaveItems(List<Lista_VisitaManutenzione_Giro_Item> visite)
        {
            DateTime dataDB = DateTime.Now;
            lock (locker)
            {
                foreach (Lista_VisitaManutenzione_Giro_Item visita in visite)
                {
                    visita.DateLastUpdate = dataDB;
                    if (visita.ID != 0)
                    {
                        database.Update(visita);
                    }
                    else
                    {
                        database.Insert(visita);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first row whose IdRiga and Impianto_Codice both match, or null if none do.
        /// </summary>
        internal Lista_VisitaManutenzione_Giro_Item Get_VisitaProgrammata(string IdRiga, string codImpianto)
        {
            lock (locker)
            {
                return database.Table<Lista_VisitaManutenzione_Giro_Item>().Select(i => i).Where(M => M.IdRiga == IdRiga && M.Impianto_Codice == codImpianto).FirstOrDefault();
            }
        }

        internal List<Lista_VisitaManutenzione_Giro_Item> Get_Elenco_Visite()
        {
            lock (locker)
            {
                return database.Table<Lista_VisitaManutenzione_Giro_Item>().Select(i => i).ToList();
            }
        }

        internal DateTime? LastDate()
        {
            lock (locker)
            {
                // Highest DateLastUpdate over all rows, which is the stamp left by the latest save
                // through SaveItem or SaveItems.
                return database.Table<Lista_VisitaManutenzione_Giro_Item>().Select(i => i).Max(M => M.DateLastUpdate);
            }
        }

        internal void DeleteAll()
        {
            lock (locker)
            {
                database.DeleteAll<Lista_VisitaManutenzione_Giro_Item>();
            }
        }

        /// <summary>
        /// Overload that returns every row for one Impianto_Codice, as a list that is empty when
        /// there are none.
        /// </summary>
        internal List<Lista_VisitaManutenzione_Giro_Item> Get_VisitaProgrammata(string codImpianto)
        {
            lock (locker)
            {
                return database.Table<Lista_VisitaManutenzione_Giro_Item>().Select(i => i).Where(M => M.Impianto_Codice == codImpianto).ToList();
            }
        }
    }
}
