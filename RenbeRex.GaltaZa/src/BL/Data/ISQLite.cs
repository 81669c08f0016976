using SQLite;

namespace RenbeRex.GaltaZa.BL.Data
{

    /// <summary>
    /// Interfaccia del servizio db del database
    /// </summary>
    public interface ISQLite
    {
        /// <summary>
        /// Ritorna la Connessione del Database
        /// </summary>
        /// <returns></returns>
        SQLiteConnection GetConnection();       
        /// <summary>
        /// Implemented per platform. Its effect on the existing data depends on the implementation.
        /// </summary>
        void ResetDB();
    }
}
