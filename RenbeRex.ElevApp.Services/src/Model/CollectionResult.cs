/*
 * Pairs an arbitrary object with either a numeric index or a flag. Each constructor sets one of
 * the two and leaves the other at its default, 0 or false.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ElevApp.Services.Model
{
    [Serializable]
    [DataContract]
    public class CollectionResult
    {
        [DataMember]
        public int DataIndex { get; set; }

        /// <summary>
        /// Typed as object, so the serializer must be able to handle whatever runtime type is
        /// stored here.
        /// </summary>
        [DataMember]
        public object Data { get; set; }

        [DataMember]
        public bool OtherData { get; set; }

        public CollectionResult(int dataIndex, object data)
        {
            this.DataIndex = dataIndex;
            this.Data = data;
        }

        public CollectionResult(bool otherData, object data)
        {
            this.OtherData = otherData;
            this.Data = data;
        }
    }
}
