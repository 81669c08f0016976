/*
 * Models a prescribed work item on top of ModelBase. It holds a summary description, five text
 * fields and one numeric field, a family, notes, and numbers for the row, the sequence and the
 * creation date. Every member carries DataMember, so each one is part of the serialized contract.
 */
using RenbeRex.Global.Model;
using System;



namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Classe Model che descrive un lavoro prestritto
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract]

    public class Lavoro_Prescritto: RenbeRex.Global.Model.ModelBase
    {
        /// <summary>
        /// Holds the description with its substitutions already applied. This class does not
        /// perform them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string DescrizioneSinteticaConSostituzioni { get; set; }

        /// <summary>
        /// The five LvDol fields are independent strings. Nothing here combines or orders them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string LvDol1 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string LvDol2 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string LvDol3 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string LvDol4 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string LvDol5 { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public double LvAst { get; set; }

        /// <summary>
        /// The family is a nested object that stays null unless set. When present, it is serialized
        /// with its own contract.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public FamigliaLavoro Famiglia { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Note { get; set; }

        /// <summary>
        /// Numero di riga del lavoro prescritto
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public int LvNRig { get; set; }

        /// <summary>
        /// Lavoro prescritto
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public int LvProg { get; set; }

        /// <summary>
        /// Data di creazione a sistema
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public int LvDatL { get; set; }
    }
}
