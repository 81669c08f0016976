/*
 * Carries one resource as a data contract: login data, string Id, photo bytes, and lists of emails
 * and phones beside a default phone. It links to its responsible and backup resources both by id
 * string and by nested Portal_Risorsa object.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Portal_Risorsa
    {
        [DataMember]
        public String Descrizione { get; set; }

        [DataMember]
        public String PasswordPalmare { get; set; } 

        [DataMember]
        public String LoginPalmare { get; set; }

        [DataMember]
        public String Id { get; set; } 

        [DataMember]
        public List<string> Email { get; set; }

        [DataMember]
        public List<string> Telefono { get; set; }

        [DataMember]
        public String TelefonoPredefinito { get; set; } 

        [DataMember]
        public String IdRisorsa_Backup { get; set; }

        [DataMember]
        public String IdRisorsa_Responsabile { get; set; }

        /// <summary>
        /// The nested objects are the same type; without IsReference on the DataContract,
        /// DataContractSerializer cannot write a cycle, so a resource that reaches itself through
        /// these links fails to serialize.
        /// </summary>
        [DataMember]
        public Portal_Risorsa Risorsa_Responsabile { get; set; } 

        [DataMember]
        public Portal_Risorsa Risorsa_Backup { get; set; } 
        
        [DataMember]
        public byte[] Photo { get; set; } 

    }
}
