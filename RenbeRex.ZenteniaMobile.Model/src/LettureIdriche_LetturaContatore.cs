/*
 * Stores one meter reading with its month, value and date.
 */
using RenbeRex.Global.Model;
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class LettureIdriche_LetturaContatore : ModelBase
    {
        /// <summary>
        /// No property has [DataMember], so under [DataContract] DataContractSerializer writes none
        /// of them.
        /// </summary>
        public int Mese { get; set; }
        public double Lettura { get; set; }
        public DateTime DataLettura { get; set; }
        public DateTime? DateModified { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
