using RenbeRex.GaltaZa.BL.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenbeRex.GaltaZa.BL.Data
{
    /// <summary>
    /// Plant list kept for offline search, one row per company and plant code.
    /// </summary>
    public class AWM_Lista_Impianto_Item
    {
        SQLite.SQLiteConnection database;
        static object locker = new object();

        public AWM_Lista_Impianto_Item(SQLite.SQLiteConnection database)
        {
            this.database = database;

            database.CreateTable<Lista_Impianto_Item>();
        }

        /// <summary>
        /// Downloads are incremental: a plant already stored with the same company and code is
        /// updated.
        /// </summary>
        internal void SaveItems(List<Lista_Impianto_Item> impianti)
        {
            DateTime dataDB = DateTime.Now;
            lock (locker)
            {
                foreach (Lista_Impianto_Item impianto in impianti)
                {
                    impianto.DateLastUpdate = dataDB;
                    Lista_Impianto_Item itemSaved = database.Table<Lista_Impianto_Item>().FirstOrDefault(x => x.CompanyCode == impianto.CompanyCode && x.Codice == impianto.Codice);
                    if (itemSaved != null)
                    {
                        impianto.ID = itemSaved.ID;
                        database.Update(impianto);
                    }
                    else
                    {
                        database.Insert(impianto);
                    }
                }
            }
        }

        /// <summary>
        /// The stored plants whose code, address, town, serial number, descriptive code or
        /// customer contains search (any case), by code, skipping index rows and returning at
        /// most top (all when top is 0). typeSearch is not used: every field is searched.
        /// </summary>
        internal List<Lista_Impianto_Item> Get_ElencoImpianti(string typeSearch, string search, int index, int top)
        {
            lock (locker)
            {
                var elenco = database.Table<Lista_Impianto_Item>();
                if (!string.IsNullOrEmpty(search))
                {
                    string testo = search.ToLower();
                    elenco = elenco.Where(M => M.Codice.ToLower().Contains(testo) || M.Indirizzo.ToLower().Contains(testo) || M.IndirizzoCompleto.ToLower().Contains(testo)
                        || M.Localita.ToLower().Contains(testo) || M.Matr.ToLower().Contains(testo) || M.CodiceDescrittivo.ToLower().Contains(testo) || M.ClienteRagioneSociale.ToLower().Contains(testo));
                }
                elenco = elenco.OrderBy(M => M.Codice).Skip(index);
                if (top > 0)
                    elenco = elenco.Take(top);
                return elenco.ToList();
            }
        }

        internal DateTime? LastDate()
        {
            lock (locker)
            {
                return database.Table<Lista_Impianto_Item>().Select(i => i).Max(M => M.DateLastUpdate);
            }
        }

        internal void DeleteAll()
        {
            lock (locker)
            {
                database.DeleteAll<Lista_Impianto_Item>();
            }
        }
    }
}
