/*
 * One resource's work record on a mounting order activity: a code, the activity description, the
 * resource, start and end flags, and a start date with display strings for start and end.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;
    using RenbeRex.Global.Model;

    [Serializable]
    [DataContract()]
    public class MountingOrder_ResourceWork : ModelBase
    {
        #region PROPERTIES

        [DataMember()]
        public string Code { get; set; }
        [DataMember()]
        public string ActivityDescription { get; set; }
        [DataMember()]
        public string Resource { get; set; }
        [DataMember()]
        public bool IsStart { get; set; }

        [DataMember()]
        public string DateStart_ToString { get; set; }
        /// <summary>
        /// The end time exists only as a string; there is no DateTime counterpart as there is for
        /// the start.
        /// </summary>
        [DataMember()]
        public string DateEnd_ToString { get; set; }

        [DataMember()]
        public bool EndActivity { get; set; }

        [DataMember()]
        public DateTime DateStart { get; set; }

        #endregion
    }
}
