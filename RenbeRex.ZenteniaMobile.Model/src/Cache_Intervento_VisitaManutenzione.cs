/*
 * Wraps a maintenance visit item for caching and pairs it with identifiers, device and user data,
 * timestamps and a visit state. The KnownType attributes add the item type and a list of it to the
 * serializer's known types, so serialized graphs that contain them can be read back.
 */
using RenbeRex.Global.Model;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]    
    [KnownType(typeof(List<Lista_VisitaManutenzione_Item>))]
    [KnownType(typeof(Lista_VisitaManutenzione_Item))]
    public class Cache_Intervento_VisitaManutenzione
    {
        /// <summary>
        /// This is a public field, not a property. DataMember applies to fields as well, so it is
        /// serialized like the properties.
        /// </summary>
        [DataMember]
        public string idRiga;

        [DataMember]
        public int id { get; set; }

        [DataMember]
        public string codImpianto { get; set; }

        ///<summary>codice della tipologia visita </summary>
        [DataMember]
        public string tipo { get; set; }

        ///<summary>data visita</summary>
        [DataMember]
        public int data { get; set; }

        ///<summary>codice editta</summary>
        [DataMember]
        public string codiceditta { get; set; }

        ///<summary>codice amministratore</summary>
        [DataMember]
        public Nullable<int> codicecliente { get; set; }

        ///<summary>id device</summary>
        [DataMember]
        public string deviceId { get; set; }        

        ///<summary>Data di modifica</summary>
        [DataMember]
        public Nullable<DateTime> dateModify { get; set; }

        ///<summary>Data creazione</summary>
        [DataMember]
        public Nullable<DateTime> dateCreated { get; set; }

        ///<summary>Id dello user</summary>
        [DataMember]
        public string userId { get; set; }        

        ///<summary>Stato della visita</summary>
        [DataMember]
        public EnStatoVisitaManutenzione StatoVisita { get; set; }


        /// <summary>
        /// This is the wrapped maintenance item, and it stays null until assigned. When present,
        /// its own DataMember members are written nested inside this object.
        /// </summary>
        [DataMember]
        public Lista_VisitaManutenzione_Item Intervento { get; set; }
        
    }
}
