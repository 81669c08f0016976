/*
 * Keeps the calculation parameters as a single row in a local SQLite-net table, read with
 * GetParametri and written with SaveItem, which reuses the stored row's ID so that a second row is
 * not added.
 */
using System;
using System.Linq;
using RenbeRex.GaltaZa.BL.DataModel;
using SQLite;


namespace RenbeRex.GaltaZa.BL.Data
{
    public class AWM_LettureIdriche_ParametriCalcolo
    {
        static object locker = new object();
        SQLiteConnection database;
        public AWM_LettureIdriche_ParametriCalcolo(SQLiteConnection database)
        {
            this.database = database;
            database.CreateTable<LettureIdriche_ParametriCalcolo>();
        }

       

        public LettureIdriche_ParametriCalcolo GetParametri()
        {
            lock (locker)
            {
                // Returns the first row, or null when the table is empty.
                return database.Table<LettureIdriche_ParametriCalcolo>().FirstOrDefault();
            }
        }


        /// <summary>
        /// After this, the next SaveItem with ID 0 finds no row and inserts a new one.
        /// </summary>
        internal void DeleteAll()
        {
            lock (locker)
            {
                database.DeleteAll<LettureIdriche_ParametriCalcolo>();
            }
        }


        public int DeleteItem(int id)
        {
            lock (locker)
            {
                return database.Delete<LettureIdriche_ParametriCalcolo>(id);
            }
        }

       

        internal DateTime? LastDate()
        {
            lock (locker)
            {
                return database.Table<LettureIdriche_ParametriCalcolo>().Select(i => i).Max(M => M.DateLastUpdate);
            }
        }

        /// <summary>
        /// ID 0 replaces the stored row, if there is one, so the table keeps a single row. The
        /// insert path returns the SQLite-net row count, not the new ID.
        /// </summary>
        public int SaveItem(LettureIdriche_ParametriCalcolo item)
        {
            var d = DateTime.Now;
            lock (locker)
            {
                item.DateLastUpdate = d;
                // For example, with a stored row of ID 5, an item with ID 0 takes ID 5 and updates
                // that row; on an empty table the lookup gives 0 and the item is inserted. The
                // caller's item keeps the ID assigned here.
                if (item.ID == 0)
                    item.ID = database.Table<LettureIdriche_ParametriCalcolo>().Select(i => i.ID).FirstOrDefault();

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

     
    }


}
