/*
 * Carries a resource's identity, handheld login, contacts, supervisor id, photo and reference site
 * as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
   [Serializable]
   [DataContract]
    public class Risorsa
   {
       [DataMember]
       public string Descrizione { get; set; }

       [DataMember]
       public string PasswordPalmare { get; set; }

       [DataMember]
       public string LoginPalmare { get; set; }


       [DataMember]
       public string Id { get; set; }

       [DataMember]
       public string Email { get; set; }

       [DataMember]
       public string Telefono { get; set; }

       [DataMember]
       public string IdRisorsa_Responsabile { get; set; }    

       /// <summary>
       /// Photo travels as raw bytes inside the contract and may be null.
       /// </summary>
       [DataMember]
       public byte[] Photo { get; set; }

       /// <summary>
       /// Latitude and Longitude lack DataMember, so under data contract serialization they are not
       /// sent and read 0 on the receiving side.
       /// </summary>
       public double Latitude { get; set; }

       public double Longitude { get; set; }

       [DataMember]
       public string SedeRiferimento_IdKey { get; set; }

       [DataMember]
       public string SedeRiferimento_Descrizione { get; set; }
   }
}
