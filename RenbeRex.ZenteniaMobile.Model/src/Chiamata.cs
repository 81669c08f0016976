/*
 * Service call summary exchanged as a WCF data contract: the call's year and progressive number,
 * the linked plant, administrator and resource, the works performed and the signer's captured
 * signature.
 */
using System;
using System.Collections.Generic;
using RenbeRex.Global.Model;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Chiamata:ModelBase
    {
        [DataMember]
        public Int32 Progressivo { get; set; }

        [DataMember]
        public Int32 Anno { get; set; }

        [DataMember]
        public String NoteRifiuto { get; set; }

        [DataMember]
        public Amministratore Amministratore { get; set; }

        [DataMember]
        public Impianto Impianto { get; set; }

        [DataMember]
        public Risorsa Risorsa { get; set; }

        [DataMember]
        public String DescrizioneAperturaCompleta { get; set; }

        [DataMember]
        public String DescrizioneAperturaBreve { get; set; }

        [DataMember]
        public List<Lavoro> LavoriEseguiti { get; set; }

        [DataMember]
        public String Firmatario { get; set; }

        [DataMember]
        public String Richiedente_Nome { get; set; }

        /// <summary>
        /// Raw signature bytes; the constructor does not create them, so they stay null until set.
        /// </summary>
        [DataMember]
        public Byte[] Firma { get; set; }

        /// <summary>
        /// Creates the nested objects and the work list so a call built in code can be filled
        /// without null checks. DataContractSerializer does not run this constructor, so after
        /// deserialization these members hold only what the payload supplies and can be null.
        /// </summary>
        public Chiamata()
        {
            this.Impianto = new Impianto();
            this.Amministratore = new Amministratore();
            this.LavoriEseguiti = new List<Lavoro>();
            Risorsa = new Risorsa();
        }
    }
}
