/*
 * Carries a destination number and message text as the two data-contract members.
 */
using System;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public class SMS
    {
        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public string MessageText { get; set; }

    }
}
