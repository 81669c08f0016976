/*
 * Work family lookup entry: a description, a Code and a separate CodeFamiglia, all strings
 * exchanged as data contract members.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract()]
    public class FamigliaLavoro
    {
        [DataMember()]
        public String Descrizione { get; set; }

        [DataMember()]
        public String Code { get; set; }

        [DataMember()]
        public String CodeFamiglia { get; set; }
    }
}
