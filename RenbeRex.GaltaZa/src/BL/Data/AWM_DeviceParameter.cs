using RenbeRex.GaltaZa.Data.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenbeRex.GaltaZa.BL.Data
{
    /// <summary>
    /// The device's parameters, as last received from the server.
    /// </summary>
    public class AWM_DeviceParameter
    {
        SQLite.SQLiteConnection database;
        static object locker = new object();

        public AWM_DeviceParameter(SQLite.SQLiteConnection database)
        {
            this.database = database;

            database.CreateTable<DeviceParameter>();
        }

        public List<DeviceParameter> GetList()
        {
            lock (locker)
            {
                return database.Table<DeviceParameter>().ToList();
            }
        }

        /// <summary>
        /// Adds every parameter as a new row (the caller empties the table first); the Id that
        /// came from the server is replaced by the local one.
        /// </summary>
        internal void SaveItems(List<DeviceParameter> parameters)
        {
            DateTime dataDB = DateTime.Now;
            lock (locker)
            {
                foreach (DeviceParameter parameter in parameters)
                {
                    parameter.DateLastUpdate = dataDB;
                    database.Insert(parameter);
                }
            }
        }

        internal void DeleteAll()
        {
            lock (locker)
            {
                database.DeleteAll<DeviceParameter>();
            }
        }
    }
}
