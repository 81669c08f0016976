/*
 * Carries a company's identifying strings as a data contract; all five properties are DataMembers,
 * so each is serialized and any of them may arrive null.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
   [Serializable]
   [DataContract]
    public class Ditta
    {
       [DataMember]
       public string RagioneSociale { get; set; }
       [DataMember]
       public string Codice { get; set; }
       [DataMember]
       public string Nome { get; set; }

       [DataMember]
       public string NomeZenteniaWeb { get; set; }

       [DataMember]
       public string DittaId { get; set; }
    }
}
