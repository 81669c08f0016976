/*
 * Holds an email template: subject, body, recipients, sender title and language, plus nullable
 * type, html flag, dates and an integer active field. It has no DataContract or Serializable
 * attribute, unlike most types beside it.
 */
using System;

namespace RenbeRex.ZenteniaMobile.Model
{
    public class EmailTemplate
    {
        public int Id { get; set; }
        public Nullable<int> languageId { get; set; }
        public string code { get; set; }
        public string body { get; set; }
        public Nullable<int> type { get; set; }
        public string subject { get; set; }
        public Nullable<bool> html { get; set; }
        public Nullable<System.DateTime> dateInsert { get; set; }
        public Nullable<System.DateTime> dateModify { get; set; }
        public Nullable<int> active { get; set; }
        public string name { get; set; }
        public string cc { get; set; }
        public string dest { get; set; }
        public string ccn { get; set; }
        public string senderTitle { get; set; }
    }
}
