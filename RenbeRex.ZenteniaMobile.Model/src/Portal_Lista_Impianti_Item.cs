/*
 * Carries one entry of the short impianti list as a data contract, adding ModelBase members. It
 * holds codes, description, address, notes, key holder, contract state and type, and map
 * coordinates. The enum ContrattoStato and the text ContrattoStatoDescrizione are separate values.
 */
using RenbeRex.Global.Model;
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public class Portal_Lista_Impianti_Item : ModelBase
    {
        [DataMember]
        public String Codice { get; set; }

        [DataMember]
        public String CodiceDescrittivo { get; set; }

        [DataMember]
        public String Descrizione { get; set; }

        [DataMember]
        public String IndirizzoCompleto { get; set; }

        [DataMember]
        public String NoteAmministratore { get; set; }

        [DataMember]
        public String NoteImpianto { get; set; }

        [DataMember]
        public String PossessoreChiavi { get; set; }

        [DataMember]
        public EnStatoContrattoImpianto ContrattoStato { get; set; }

        [DataMember]
        public String ContrattoTipo { get; set; }

        /// <summary>
        /// Descrizione dello stato
        /// </summary>
        [DataMember]
        public String ContrattoStatoDescrizione { get; set; }

        /// <summary>
        /// Coordinates default to 0.0 when unset, which is also a valid position, so 0, 0 cannot be
        /// told from a missing location.
        /// </summary>
        [DataMember]
        public Double Latitudine { get; set; }

        [DataMember]
        public Double Longitudine { get; set; }

    }
}
