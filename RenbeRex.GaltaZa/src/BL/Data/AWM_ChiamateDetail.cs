using RenbeRex.GaltaZa.BL.DataModel;
using System;
using System.Linq;

namespace RenbeRex.GaltaZa.BL.Data
{
    /// <summary>
    /// Call details kept for offline use, one row per company, year and number. The plant code,
    /// the signature and the two states are stored in their scalar columns (CodiceImpianto,
    /// FirmaBase64, IdStatoChiamata, IdStatoChiamataRisorsa).
    /// </summary>
    public class AWM_ChiamateDetail
    {
        SQLite.SQLiteConnection database;
        static object locker = new object();

        public AWM_ChiamateDetail(SQLite.SQLiteConnection database)
        {
            this.database = database;

            database.CreateTable<ChiamataDetail>();
        }

        /// <summary>
        /// Returns the stored detail with its plant code and signature put back, or null.
        /// </summary>
        public ChiamataDetail GetItem(string ditta, int anno, int numero)
        {
            lock (locker)
            {
                ChiamataDetail item = database.Table<ChiamataDetail>().FirstOrDefault(x => x.CompanyCode == ditta && x.Anno == anno && x.Progressivo == numero);
                if (item != null)
                {
                    item.Impianto.Codice = item.CodiceImpianto;
                    if (item.FirmaBase64 != null)
                        item.Firma = Convert.FromBase64String(item.FirmaBase64);
                }
                return item;
            }
        }

        /// <summary>
        /// A detail with ID 0 replaces the stored row of the same call, if there is one.
        /// </summary>
        public int SaveItem(ChiamataDetail item)
        {
            DateTime dataDB = DateTime.Now;
            lock (locker)
            {
                item.DateLastUpdate = dataDB;
                if (item.Impianto != null)
                    item.CodiceImpianto = item.Impianto.Codice;
                if (item.Firma != null)
                    item.FirmaBase64 = Convert.ToBase64String(item.Firma);
                item.IdStatoChiamata = (int)item.StatoChiamata;
                item.IdStatoChiamataRisorsa = (int)item.StatoChiamataRisorsa;

                if (item.ID == 0)
                {
                    ChiamataDetail itemSaved = database.Table<ChiamataDetail>().FirstOrDefault(x => x.CompanyCode == item.CompanyCode && x.Anno == item.Anno && x.Progressivo == item.Progressivo);
                    if (itemSaved != null)
                        item.ID = itemSaved.ID;
                }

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

        /// <summary>
        /// Stores the signer and the signature on the call's stored detail; does nothing when the
        /// call is not stored.
        /// </summary>
        internal void SaveFirma(string ditta, int anno, int numero, string firmatario, byte[] firma)
        {
            lock (locker)
            {
                ChiamataDetail item = GetItem(ditta, anno, numero);
                if (item != null)
                {
                    item.Firmatario = firmatario;
                    item.Firma = firma;
                    SaveItem(item);
                }
            }
        }

        internal DateTime? LastDate(string ditta, int anno, int numero)
        {
            lock (locker)
            {
                return database.Table<ChiamataDetail>().Where(x => x.CompanyCode == ditta && x.Anno == anno && x.Progressivo == numero).ToList().Max(M => M.DateLastUpdate);
            }
        }

        internal void DeleteAll()
        {
            lock (locker)
            {
                database.DeleteAll<ChiamataDetail>();
            }
        }
    }
}
