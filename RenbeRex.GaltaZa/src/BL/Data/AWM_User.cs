using RenbeRex.GaltaZa.Data.DataModel;
using System;
using System.Linq;

namespace RenbeRex.GaltaZa.BL.Data
{
    /// <summary>
    /// The saved login: one user row, with its enabled modules, its companies and its company
    /// settings in their own tables, so that an offline login gets the whole user back.
    /// </summary>
    public class AWM_User
    {
        SQLite.SQLiteConnection database;
        static object locker = new object();

        /// <summary>
        /// The saved user's companies, kept apart from the single company row of AWM_Ditte.
        /// </summary>
        public class UserLogin_Ditta : Ditta
        {
        }

        public AWM_User(SQLite.SQLiteConnection database)
        {
            this.database = database;

            database.CreateTable<UserLogin>();
            database.CreateTable<Modulo>();
            database.CreateTable<UserLogin_Ditta>();
            database.CreateTable<Config>();
        }

        /// <summary>
        /// Returns the saved user with its modules, companies and settings, or null.
        /// </summary>
        public UserLogin GetUser()
        {
            lock (locker)
            {
                UserLogin user = database.Table<UserLogin>().FirstOrDefault();
                if (user != null)
                {
                    user.ModuliAbilitati = database.Table<Modulo>().ToList();
                    user.ListCompany = database.Table<UserLogin_Ditta>().ToList().Select(M => new Ditta { ID = M.ID, DateLastUpdate = M.DateLastUpdate, RagioneSociale = M.RagioneSociale, Codice = M.Codice, Nome = M.Nome, NomeZenteniaWeb = M.NomeZenteniaWeb }).ToList();
                    user.ParametriDitta = database.Table<Config>().ToList();
                }
                return user;
            }
        }

        /// <summary>
        /// Saves the user and replaces the stored modules, companies and settings with its lists.
        /// </summary>
        public int SaveItem(UserLogin item)
        {
            DateTime dataDB = DateTime.Now;
            lock (locker)
            {
                item.DateLastUpdate = dataDB;
                if (item.ID != 0)
                {
                    database.Update(item);
                }
                else
                {
                    database.Insert(item);
                }

                database.DeleteAll<Modulo>();
                database.DeleteAll<UserLogin_Ditta>();
                database.DeleteAll<Config>();
                if (item.ModuliAbilitati != null)
                    database.InsertAll(item.ModuliAbilitati);
                if (item.ListCompany != null)
                {
                    foreach (Ditta ditta in item.ListCompany)
                        database.Insert(ditta, typeof(UserLogin_Ditta));
                }
                if (item.ParametriDitta != null)
                    database.InsertAll(item.ParametriDitta);
                return item.ID;
            }
        }

        /// <summary>
        /// Sets the saved user's language; does nothing when no user is saved.
        /// </summary>
        public void Set_LanguageId(int idLanguage)
        {
            lock (locker)
            {
                UserLogin user = database.Table<UserLogin>().FirstOrDefault();
                if (user != null)
                {
                    user.IdLanguage = idLanguage;
                    database.Update(user);
                }
            }
        }

        internal void DeleteAll()
        {
            lock (locker)
            {
                database.DeleteAll<UserLogin>();
                database.DeleteAll<Modulo>();
                database.DeleteAll<UserLogin_Ditta>();
                database.DeleteAll<Config>();
            }
        }
    }
}
