/*
 * Holds one text label as a data contract, keyed by code and language id and tied to an
 * application, page and control, with the date it last changed.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.Global.Model
{
    [DataContract]
   public class DictionaryLabel
    {
        [DataMember]
        public string code { get; set; }


        [DataMember]
        public int? idLanguage { get; set; }


        [DataMember]
        public string text { get; set; }


        [DataMember]
        public string applicazion_name { get; set; }


        [DataMember]
        public string page_name { get; set; }

        [DataMember]
        public string control_name { get; set; }
      
        [DataMember]
        public DateTime? dateUpdate { get; set; }
    }

   /// <summary>
   /// Has no DataContract attribute, so the data contract serializer handles it as a plain type and
   /// writes its public properties by name; Validation.labels holds a list of these.
   /// </summary>
   public class DictionaryTagValue
   {
       public string name { get; set; }
       public string value { get; set; }
   }
}
