using RenbeRex.Global.Model;
using System;

namespace RenbeRex.GaltaZa.BL.DataModel
{
    /// <summary>
    /// Base for entities that only need a key and a sync timestamp, without deriving from
    /// ModelBase.
    /// </summary>
    public class DataEntityBase
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int ID { get; set; }
        public DateTime? DateLastUpdate { get; set; }
    }
    /// <summary>
    /// Same key and timestamp columns as DataEntityBase, plus whatever ModelBase adds.
    /// </summary>
    public class DataModelBase : ModelBase
    {
        [SQLite.AutoIncrement, SQLite.PrimaryKey]
        public int ID { get; set; }
        public DateTime? DateLastUpdate { get; set; }

    }
}
