/*
 * One activity step of a mounting order: a code, a description, and an End flag.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract()]
    public class MountingOrder_Activity
    {
        #region PROPERTIES

        [DataMember()]
        public string Code { get; set; }
        [DataMember()]
        public string Description { get; set; }
        [DataMember()]
        public bool End { get; set; }

        #endregion
    }
}
