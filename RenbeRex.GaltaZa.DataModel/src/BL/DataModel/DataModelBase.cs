using RenbeRex.Global.Model;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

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

        /// <summary>
        /// ModelBase's Data and validation, kept out of the table (sqlite-net cannot store them)
        /// and out of serialization (ModelBase already carries them).
        /// </summary>
        [SQLite.Ignore, IgnoreDataMember]
        public new object Data { get { return base.Data; } set { base.Data = value; } }
        [SQLite.Ignore, IgnoreDataMember]
        public new List<Validation> validation { get { return base.validation; } set { base.validation = value; } }
    }
}
