/*
 * Carries one activity list entry as a code and a description, both strings that stay null until
 * set.
 */
using RenbeRex.Global.Model;
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Lista_Attivita_Item : ModelBase
    {

        #region Prop

        [DataMember]
        public String Descrizione
        {
            get;
            set;
        }

        [DataMember]
        public string Codice
        {
            get;
            set;
        }

        #endregion

    }
}
