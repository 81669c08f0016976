/*
 * Describes one fee or charge entry for a plant as a data contract. The amount and the percentage
 * each come as a double plus a separately stored display string, and the start date is text only.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Portal_Impianto_DatiCanoneOnere_Detail
    {
        [DataMember]
        public double ImportoOnere { get; set; }

        [DataMember]
        public string ImportoOnere_ToString { get; set; }

        [DataMember]
        public double OnereInPercentuale { get; set; }

        [DataMember]
        public string OnereInPercentuale_ToString { get; set; }

        /// <summary>
        /// DataDecorrenza is a string, so no date parsing or validation happens on this type.
        /// </summary>
        [DataMember]
        public string DataDecorrenza { get; set; }
    }
}
