/*
 * Stores translated labels in SQLite and reads them back by language. SaveItems upserts a
 * downloaded batch keyed on language, page and control, stamping every row with one time, so
 * LastDate can report when a language was last refreshed and GetItems returns that language's
 * whole set. All access goes through one static lock shared by every instance of this class.
 */
using RenbeRex.GaltaZa.BL.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenbeRex.GaltaZa.BL.Data
{
    /// <summary>
    /// Translated labels, one row per language, page and control (the key the labels are looked
    /// up by).
    /// </summary>
    public class AWM_Dictionary
    {
        SQLite.SQLiteConnection database;
        static object locker = new object();

        public AWM_Dictionary(SQLite.SQLiteConnection database)
        {
            this.database = database;

            database.CreateTable<DictionaryLabel>();
        }

        /// <summary>
        /// Downloads are incremental: a label already stored for the same language, page and
        /// control is updated.
        /// </summary>
        internal void SaveItems(List<DictionaryLabel> labels)
        {
            // Taken once, so every label of the batch carries the same DateLastUpdate.
            DateTime dataDB = DateTime.Now;
            lock (locker)
            {
                foreach (DictionaryLabel label in labels)
                {
                    label.DateLastUpdate = dataDB;
                    DictionaryLabel itemSaved = database.Table<DictionaryLabel>().FirstOrDefault(x => x.idLanguage == label.idLanguage && x.page_name == label.page_name && x.control_name == label.control_name);
                    if (itemSaved != null)
                    {
                        // Copying the stored ID makes Update rewrite that row; a key repeated
                        // within one batch is inserted first and then updated, so its last entry
                        // wins.
                        label.ID = itemSaved.ID;
                        database.Update(label);
                    }
                    else
                    {
                        database.Insert(label);
                    }
                }
            }
        }

        internal List<DictionaryLabel> GetItems(int idLanguage)
        {
            lock (locker)
            {
                return database.Table<DictionaryLabel>().Where(M => M.idLanguage == idLanguage).ToList();
            }
        }

        internal DateTime? LastDate(int idLanguage)
        {
            lock (locker)
            {
                return database.Table<DictionaryLabel>().Where(M => M.idLanguage == idLanguage).ToList().Max(M => M.DateLastUpdate);
            }
        }
    }
}
