/*
 * Describes one user account as a data contract: a string id, nullable category, state and
 * language ids, name, surname, email, username, password, and the dates the account was created
 * and changed. Each property is a DataMember, so a serialized Utente carries all of them.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.Global.Model
{
    [DataContract]
    [Serializable]
        public class Utente
        {
            [DataMember]
            public string Id { get; set; }
            [DataMember]
            public int? IdCategory { get; set; }
            [DataMember]
            public int? idState { get; set; }
            [DataMember]
            public int? IdLanguage { get; set; }
            [DataMember]
            public string Name { get; set; }
            [DataMember]
            public string Surname { get; set; }
            [DataMember]
            public string Email { get; set; }
            [DataMember]
            public string Username { get; set; }
            /// <summary>
            /// A DataMember like the rest, so it is written whenever a Utente is serialized.
            /// </summary>
            [DataMember]
            public string Password { get; set; }
            [DataMember]
            public DateTime? DateCreated { get; set; }
            [DataMember]
            public DateTime? DateModified { get; set; }
        }
}
