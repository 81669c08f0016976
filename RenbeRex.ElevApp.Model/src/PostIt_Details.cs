/*
 * A short note with an id, a full text and a shorter Text field; the two texts are set separately.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract()]
    public class PostIt_Details
    {
        /// <summary>
        /// Empty constructor, not called by DataContractSerializer.
        /// </summary>
        public PostIt_Details()
        {

        }

        #region PROPERTIES

        [DataMember()]
        public string Id { get; set; }
        [DataMember()]
        public string FullText { get; set; }
        [DataMember()]
        public string Text { get; set; }        

        #endregion
    }
}
