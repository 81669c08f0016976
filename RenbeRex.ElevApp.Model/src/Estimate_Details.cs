/*
 * One estimate or order line: code, number, type, description, text, amount with its display
 * string, document type and state, and a date held only as a string.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract()]
    public class Estimate_Details
    {
        /// <summary>
        /// Empty constructor; DataContractSerializer does not call it when deserializing.
        /// </summary>
        public Estimate_Details()
        {

        }

        #region PROPERTIES

        [DataMember()]
        public string Code { get; set; }
        [DataMember()]
        public int Number { get; set; }
        [DataMember()]
        public string DataToString { get; set; }
        [DataMember()]
        public int Type { get; set; }
        [DataMember()]
        public string Description { get; set; }
        [DataMember()]
        public string Text { get; set; }
        [DataMember()]
        public double Amount { get; set; }
        [DataMember()]
        public string AmountToString { get; set; }
        [DataMember()]
        public string TypeDoc { get; set; }
        /// <summary>
        /// State is a label and CodeState an integer code; they are set separately and not kept in
        /// step here.
        /// </summary>
        [DataMember()]
        public string State { get; set; }
        [DataMember()]
        public int CodeState { get; set; }

        #endregion
    }
}
