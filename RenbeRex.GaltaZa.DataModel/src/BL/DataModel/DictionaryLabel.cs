/*
 * Stores one text entry as its own sqlite-net row, declaring the auto-increment key and
 * DateLastUpdate itself rather than inheriting DataModelBase; idLanguage may be null.
 */
using System;

namespace RenbeRex.GaltaZa.BL.DataModel
{
    public class DictionaryLabel
    {
        [SQLite.AutoIncrement]
        [SQLite.PrimaryKey]
        public int ID { get; set; }
        public DateTime? DateLastUpdate { get; set; }

        public string code { get; set; }
        public int? idLanguage { get; set; }
        public string text { get; set; }
        public string applicazion_name { get; set; }
        public string page_name { get; set; }
        public string control_name { get; set; }
    }
}
