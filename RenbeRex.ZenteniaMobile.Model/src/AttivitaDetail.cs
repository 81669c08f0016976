/*
 * Carries one activity entry: a start date, a description, notes and two identifiers, all marked
 * DataMember on top of what ModelBase provides.
 */
using System;


namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class AttivitaDetail : RenbeRex.Global.Model.ModelBase
    {
        /// <summary>
        /// This date is not nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public System.DateTime DataInizio { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string DescrizioneAttivita { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Id { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string IdAttivita { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Note { get; set; }
    }
}
