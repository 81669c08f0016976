/*
 * Reads and writes building rows in a local SQLite-net table, each call under this class's lock.
 * Buildings are found by row ID or by their integer Codice, listed by zona, and saved by updating
 * when ID is set and inserting when it is 0. The pending list also reads the meter table, linking
 * a meter's CodiceCondominio to a building's Codice. Every save stamps DateLastUpdate, and
 * LastDate returns the latest stamp in a zona.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.GaltaZa.BL.DataModel;
using SQLite;

namespace RenbeRex.GaltaZa.BL.Data
{
    public class AWM_LettureIdriche_Condomini
    {
        /// <summary>
        /// Static, so all instances of this class wait on one lock; the meter, zone and parameter
        /// classes each hold their own, so calls on them are not blocked by this one.
        /// </summary>
        static object locker = new object();
        SQLiteConnection database;
        public AWM_LettureIdriche_Condomini(SQLiteConnection database)
        {
            this.database = database;
            // Creates the building table if it is missing, so the queries below can run on a new
            // database.
            database.CreateTable<LettureIdriche_Condominio>();
        }

        public int Count()
        {
            lock (locker)
            {
                return (database.Table<LettureIdriche_Condominio>().Select(i => i).Count());
            }
        }

        public LettureIdriche_Condominio GetItem(int id)
        {
            lock (locker)
            {
                return database.Table<LettureIdriche_Condominio>().FirstOrDefault(x => x.ID == id);
            }
        }

        public LettureIdriche_Condominio GetCondominio(int Codice)
        {
            lock (locker)
            {
                return database.Table<LettureIdriche_Condominio>().FirstOrDefault(x => x.Codice == Codice);
            }
        }


        internal void DeleteAll()
        {
            lock (locker)
            {
                database.DeleteAll<LettureIdriche_Condominio>();
            }
        }


        public int DeleteItem(int id)
        {
            lock (locker)
            {
                return database.Delete<LettureIdriche_Condominio>(id);
            }
        }


        /// <summary>
        /// ID 0 inserts and returns what Insert returns, which in SQLite-net is the number of rows
        /// added; any other ID updates that row and returns the ID.
        /// </summary>
        public int SaveItem(LettureIdriche_Condominio item)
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

        internal void SaveItems(List<LettureIdriche_Condominio> items)
        {
            // One timestamp for the whole list, so every item in a batch gets the same
            // DateLastUpdate. Items are written one at a time with no transaction, so an exception
            // part way leaves the earlier items saved.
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
        /// Same lookup as GetCondominio: the first row whose Codice matches, or null.
        /// </summary>
        internal LettureIdriche_Condominio GetItem_code(int code)
        {
            lock (locker)
            {
                return database.Table<LettureIdriche_Condominio>().FirstOrDefault(x => x.Codice == code);
            }
        }



        internal List<LettureIdriche_Condominio> Get_Elenco_CondominiNonCompletati(string zona)
        {
            List<LettureIdriche_Condominio> Condominii = new List<LettureIdriche_Condominio>();
            // Holds only this class's lock, even while it reads the meter table.
            lock (locker)
            {
                // A building counts as pending when it has no meters, or when any of its meter rows
                // is not saved. This runs one extra query per building.
                var condomini = database.Table<LettureIdriche_Condominio>().Where(condomini => condomini.Zona == zona).ToList();
                foreach(var l in condomini)
                {
                    var contatoriLetti = database.Table<LettureIdriche_Contatore>().Where(contatoriLetti => l.Codice == contatoriLetti.CodiceCondominio).ToList();
                    // For example, a building whose meters are all saved is left out, while one
                    // with two of three saved is listed.
                    if (contatoriLetti.Count > 0)
                    {
                        if (contatoriLetti.Any(c => !c.IsSaved))
                            Condominii.Add(l);
                    }
                    else
                        Condominii.Add(l);
                }
                // Buildings are collected in table order and sorted by Codice only at the end.
                return Condominii.OrderBy(M => M.Codice).ToList();
            }
        }

        internal List<LettureIdriche_Condominio> Get_Elenco_Condomini(string filter, string zona)
        {
            lock (locker)
            {
                // Keeps the buildings in the given zona whose RagioneSociale contains filter in
                // any letter case, sorted by Codice.
                return database.Table<LettureIdriche_Condominio>().Select(i => i).Where(M => M.Zona == zona && M.RagioneSociale.ToLower().Contains(filter.ToLower())).ToList().OrderBy(M => M.Codice).ToList();
            }
        }

        internal DateTime? LastDate(string codiceZona)
        {
            lock (locker)
            {
                return database.Table<LettureIdriche_Condominio>().Select(i => i).Where(M => M.Zona == codiceZona).Max(M => M.DateLastUpdate);
            }
        }
    }
}
