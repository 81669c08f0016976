/*
 * Notification record linking sender and recipient users, with a nullable read flag whose null is
 * a third state distinct from false, and a non-nullable IdTipo that defaults to 0.
 */
using System;

namespace RenbeRex.GaltaZa.BL.DataModel
{
    public class Notifica : DataModelBase
    {
        public Nullable<Int32> ExternalType { get; set; }
        public String ExternalId { get; set; }
        public String idUtenteTo { get; set; }
        public String idUtenteFrom { get; set; }
        public Nullable<DateTime> Data { get; set; }
        public Nullable<Boolean> Letto { get; set; }
        public Int32 IdTipo { get; set; }
        public String Text { get; set; }
        public String Title { get; set; }
        public String NotificationString { get; set; }
    }
}
