/*
 * Carries a user's login record for data-contract serialization. It holds the username and
 * password, description, class, case-sensitivity flag, enum-typed control and state values, and
 * password and user validity dates in DateTime and int forms.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using RenbeRex.Global.Model;

using RenbeRex.AppMag.Model;


namespace RenbeRex.ElevApp.Model
{
    [Serializable]
    [DataContract]
    public class UserLogin_Pgm
    {
        [DataMember]
        public string Password { get; set; }  
        [DataMember]
        public string Username { get; set; }
        /// <summary>
        /// A public field rather than a property, and the data-contract serializer handles both
        /// alike when marked DataMember.
        /// </summary>
        [DataMember]
        public string Descrizione;
        [DataMember]
       public string Classe { get; set; }
        [DataMember]
       public bool PasswordCaseSensitive { get; set; }
        [DataMember]
        public EnTipoAbilitazioneControllo TipoAbilitazioneControllo { get; set; }       
        [DataMember]
        public EnStatoUtente Stato { get; set; }
        [DataMember]
        public EnStatoPassword StatoPassword { get; set; }
        /// <summary>
        /// The DateTime and int forms of each date are separate members, and nothing here converts
        /// between them.
        /// </summary>
        [DataMember]
        public DateTime? DataValiditàPassword { get; set; }
        [DataMember]
        public int? DataValiditàPassword_int { get; set; }
        [DataMember]
        public int? DataValiditàUtente_int { get; set; }
        [DataMember]
        public DateTime? DataValidazioneUtente { get; set; }
        [DataMember]
        public byte? TipoScadenzaPassword { get; set; } 
    }
}
