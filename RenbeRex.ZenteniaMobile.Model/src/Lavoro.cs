/*
 * Describes one work item through a description with substitutions, five LvDol strings, numeric Lv
 * fields, a FamigliaLavoro, notes and a plant code, all serialized as DataMembers.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
   [Serializable]
   [DataContract]
    public class Lavoro
    {
       [DataMember]
       public string DescrizioneSinteticaConSostituzioni { get; set; }
       [DataMember]
       public string LvDol1 { get; set; }
       [DataMember]
       public string LvDol2 { get; set; }
       [DataMember]
       public string LvDol3 { get; set; }
       [DataMember]
       public string LvDol4 { get; set; }
       [DataMember]
       public string LvDol5 { get; set; }
       [DataMember]
       public double LvAst { get; set; }
       /// <summary>
       /// The only non-primitive member; serializing a Lavoro fails unless the data contract
       /// serializer can also serialize FamigliaLavoro.
       /// </summary>
       [DataMember]
       public FamigliaLavoro Famiglia { get; set; }
       [DataMember]
       public string Note { get; set; }
       [DataMember]
       public int LvNRig { get; set; }
       [DataMember]
       public int LvProg { get; set; }
       [DataMember]
       public int LvDatL { get; set; }
       [DataMember]
       public string CodiceImpianto { get; set; }
    }
}
