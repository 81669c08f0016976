/*
 * Describes one component of a job. It links a component id and a job id, and carries a sequence
 * number, descriptions for the offer and the invoice, notes, and a family and code.
 */
using System;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class Lavoro_Componenti
    {
        [System.Runtime.Serialization.DataMemberAttribute]
        public string IDComponente { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string IDCommessa { get; set; }

        /// <summary>
        /// This is the position within the job. The class neither assigns nor checks it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public Int32 Sequenza { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string DescrizioneSintetica { get; set; }

        /// <summary>
        /// The offer, summary and invoice descriptions are separate fields. None is copied from
        /// another here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string DescrizioneSuOfferta { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Note { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string FamigliaComponente { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string CodiceComponente { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string DescrizioneSuFattura { get; set; }
    }
}
