/*
 * Reads and writes meter-reading rows in a local SQLite-net table, each call under this class's
 * static lock. Meters are found by row ID, by their string Codice, or by Codice together with the
 * integer CodiceCondominio that ties them to a building. IsSaved marks a meter as read: the list
 * method can keep only read or only unread meters, GetLetture returns the read ones of a zone, and
 * the two count methods give a building's total and read meters. Saves stamp DateLastUpdate and
 * insert or update by ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.GaltaZa.BL.DataModel;
using SQLite;


namespace RenbeRex.GaltaZa.BL.Data
{
    public class AWM_LettureIdriche_Contatori
    {
        /// <summary>
        /// Shared by all instances of this class; it does not block callers of the building, zone
        /// or parameter classes.
        /// </summary>
        static object locker = new object();
        SQLiteConnection database;
        public AWM_LettureIdriche_Contatori(SQLiteConnection database)
        {
            this.database = database;
            database.CreateTable<LettureIdriche_Contatore>();
        }

        public int Count()
        {
            lock (locker)
            {
                return (database.Table<LettureIdriche_Contatore>().Select(i => i).Count());
            }
        }

        public LettureIdriche_Contatore GetItem(int id)
        {
            lock (locker)
            {
                return database.Table<LettureIdriche_Contatore>().FirstOrDefault(x => x.ID == id);
            }
        }

        public LettureIdriche_Contatore GetContatore(string Codice)
        {
            lock (locker)
            {
                return database.Table<LettureIdriche_Contatore>().FirstOrDefault(x => x.Codice == Codice);
            }
        }

        /// <summary>
        /// Matches both the meter code and the building code, so it returns that meter's row in
        /// that building, or null.
        /// </summary>
        public LettureIdriche_Contatore GetContatoreCondominio(string CodiceContatore, int codCondominio)
        {
            lock (locker)
            {
                return database.Table<LettureIdriche_Contatore>().FirstOrDefault(x => x.Codice == CodiceContatore && x.CodiceCondominio == codCondominio);
            }
        }


        internal void DeleteAll()
        {
            lock (locker)
            {
                database.DeleteAll<LettureIdriche_Contatore>();
            }
        }


        public int DeleteItem(int id)
        {
            lock (locker)
            {
                return database.Delete<LettureIdriche_Contatore>(id);
            }
        }


        /// <summary>
        /// ID 0 inserts and returns Insert's result, the number of rows added in SQLite-net; a
        /// nonzero ID updates and returns that ID.
        /// </summary>
        public int SaveItem(LettureIdriche_Contatore item)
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

        internal void SaveItems(List<LettureIdriche_Contatore> items)
        {
            // One timestamp for the whole batch; items are written one at a time with no
            // transaction, so an exception leaves the earlier items written.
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
        /// Same query as GetContatore.
        /// </summary>
        internal LettureIdriche_Contatore GetItem(string code)
        {
            lock (locker)
            {
                return database.Table<LettureIdriche_Contatore>().FirstOrDefault(x => x.Codice == code);
            }
        }

        internal List<LettureIdriche_Contatore> Get_Elenco_Contatori(int codCondominio, string filter, bool? EscludiContatoriLetti, bool? EscludiContatoriNonLetti)
        {
            lock (locker)
            {
                // Loads every meter of the building first; the optional filters below then run in
                // memory on that list.
                var elenco = database.Table<LettureIdriche_Contatore>().Where(i => i.CodiceCondominio == codCondominio).ToList(); ;

                // A null flag counts as false. If both flags are true, the second filter drops
                // every row the first kept, so the list comes back empty.
                if (EscludiContatoriLetti.HasValue && EscludiContatoriLetti.Value)
                    elenco = elenco.Where(M => !M.IsSaved).ToList();
                if (EscludiContatoriNonLetti.HasValue && EscludiContatoriNonLetti.Value)
                    elenco = elenco.Where(M => M.IsSaved).ToList();
                // The trimmed filter must appear, in any letter case, in Codice or RagioneSociale;
                // a null field never matches. For example, "12" matches Codice "A120".
                if (!string.IsNullOrWhiteSpace(filter))
                    elenco = elenco.Where(M => (M.Codice != null && M.Codice.IndexOf(filter.Trim(), StringComparison.OrdinalIgnoreCase) >= 0)
                        || (M.RagioneSociale != null && M.RagioneSociale.IndexOf(filter.Trim(), StringComparison.OrdinalIgnoreCase) >= 0)).ToList();

                return elenco;
            }
        }

        internal DateTime? LastDate(int codCondominio)
        {
            lock (locker)
            {
                return database.Table<LettureIdriche_Contatore>().Select(i => i).Where(M => M.CodiceCondominio == codCondominio).Max(M => M.DateLastUpdate);
            }
        }

        internal List<LettureIdriche_Contatore> GetLetture(string codiceZona)
        {
            lock (locker)
            {
                return database.Table<LettureIdriche_Contatore>().Select(i => i).Where(M => M.CodiceZona == codiceZona && M.IsSaved).ToList();
            }
        }

        /// <summary>
        /// Paired with Get_ContatoriLettiCount this gives progress: 10 meters with 7 read leaves 3
        /// to read.
        /// </summary>
        internal int Get_ContatoriCount(int codiceCondominio)
        {
            lock (locker)
            {
                return database.Table<LettureIdriche_Contatore>().Where(i => i.CodiceCondominio == codiceCondominio).Count();
            }
        }

        internal int Get_ContatoriLettiCount(int codiceCondominio)
        {
            lock (locker)
            {
                return database.Table<LettureIdriche_Contatore>().Where(i => i.CodiceCondominio == codiceCondominio && i.IsSaved).Count();
            }
        }


    }


}
