/*
 * Base data contract carrying only a customer code and a company code, with no payload or
 * validation list as ModelBase has.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.Global.Model
{
    [DataContract]
    [Serializable]
  public  class ModelEntityBase
    {
      public ModelEntityBase() { }

      [DataMember]
      public int CustomerCode { get; set; }


      [DataMember]
      public string CompanyCode { get; set; }
    }
}
