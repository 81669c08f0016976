/*
 * Stores one error entry as a row keyed by DataModelBase's ID; DataLog is a separate nullable
 * timestamp.
 */
using System;

namespace RenbeRex.GaltaZa.BL.DataModel
{
    public class ErrorLog : DataModelBase
    {
        public DateTime? DataLog { get; set; }
        public string ErrorMessage { get; set; }
        public string StackTrace { get; set; }
        public string Ditta { get; set; }
        public string UserName { get; set; }

    }
}
