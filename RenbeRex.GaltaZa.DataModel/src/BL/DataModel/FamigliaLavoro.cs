/*
 * A standalone row with its own auto-increment key, held by Lavoro and Lavoro_Prescritto only
 * through their ignored Famiglia property.
 */
using System;

namespace RenbeRex.GaltaZa.BL.DataModel
{
    public class FamigliaLavoro
    {

        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int ID { get; set; }
        public DateTime? DateLastUpdate { get; set; }
        public string Descrizione { get; set; }
        public string Code { get; set; }
        public string CodeFamiglia { get; set; }

    }
}
