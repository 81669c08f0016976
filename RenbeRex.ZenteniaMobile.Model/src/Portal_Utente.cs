/*
 * Carries one portal user as a data contract with ModelBase members: credentials, user type, a
 * string Id and a list of source ids, plus description, contact and address fields.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Portal_Utente : ModelBase
    {
        [DataMember]
        public String Password { get; set; }

        [DataMember]
        public String Username { get; set; }

        /// <summary>
        /// The enum TipoUtente and the Byte Tipo below are separate values; nothing here derives
        /// one from the other.
        /// </summary>
        [DataMember]
        public EnPortal_TipoUtente TipoUtente { get; set; }

        [DataMember]
        public String Id { get; set; }

        [DataMember]
        public List<String> IdSourceUtente { get; set; }

        [DataMember]
        public String Descrizione { get; set; }

        [DataMember]
        public Byte Tipo { get; set; }

        [DataMember]
        public String Email { get; set; }

        [DataMember]
        public String Indirizzo { get; set; }

        [DataMember]
        public String Cap { get; set; }

        [DataMember]
        public String Localita { get; set; } 

        [DataMember]
        public String Provincia { get; set; }

        [DataMember]
        public String TelFax { get; set; } 

        [DataMember]
        public String Tel { get; set; }

        /// <summary>
        /// Typed as Object, so its runtime value must be a type the serializer knows, such as a
        /// primitive, or a declared known type.
        /// </summary>
        [DataMember]
        public Object Code { get; set; } 

    }
}
