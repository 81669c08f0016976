/*
 * Holds one entry made of an Id, the texts FullText, Text and SubText, its author and its creation
 * time, all as data members. DateCreated is a non-nullable DateTime, so an unset value reads as
 * DateTime.MinValue, not null.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{

    [Serializable]
    [DataContract]
    public class PostIt_Detail
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public String FullText { get; set; }

        [DataMember]
        public String Text { get; set; }

        [DataMember]
        public String SubText { get; set; }

        [DataMember]
        public String CreatedBy { get; set; }

        [DataMember]
        public DateTime DateCreated { get; set; }

    }
}
