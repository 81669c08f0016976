/*
 * Identifies a document by a string id and records its page count, both as data-contract members.
 */
using System;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public class Document
    {   
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public int PageCount { get; set; }
    }
}
