using RenbeRex.Global.Model;
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Classe che rapppresenta i datiTecnici di un determinato Impianto
    /// </summary>
    [DataContract]
    public class Impianto_DatiTecnici : ModelBase
    {
        /// <summary>
        /// Codice del record
        /// </summary>
        [DataMember]
        public String Codice
        {
            // Serialized via DataContractSerializer, so renaming this property changes the wire
            // name and breaks clients still using the old contract.
            get;
            set;
        }

        /// <summary>
        /// Data attivazione
        /// </summary>
        [DataMember]
        public DateTime? DataAccensione
        {
            // Nullable, so an installation with no recorded activation date travels as null rather
            // than as DateTime.MinValue.
            get;
            set;
        }

        /// <summary>
        /// Numero di Fermate
        /// </summary>
        [DataMember]
        public int NumeroFermate
        {
            // A plain int always travels, so a missing value is indistinguishable from zero.
            get;
            set;
        }

        /// <summary>
        /// Numero di Servizi
        /// </summary>
        [DataMember]
        public int NumeroServizi
        {
            get;
            set;
        }

        /// <summary>
        /// Portala in KG
        /// </summary>
        [DataMember]
        public Double PortataAlKG
        {
            // Double, so fractional capacities survive the round trip; the unit is fixed only by
            // the name and the comment above.
            get;
            set;
        }

        /// <summary>
        /// Capienza in Persone
        /// </summary>
        [DataMember]
        public int CapienzaPersone
        {
            get;
            set;
        }

        /// <summary>
        /// Corsa in Metri
        /// </summary>
        [DataMember]
        public Double CorsaMetri
        {
            get;
            set;
        }

        /// <summary>
        /// Velocità a Regime
        /// </summary>
        [DataMember]
        public Double VelocitaRegime
        {
            get;
            set;
        }

        /// <summary>
        /// Velocità di Livellamento
        /// </summary>
        [DataMember]
        public Double VelocitaLivellamento
        {
            get;
            set;
        }

        /// <summary>
        /// Numero accessi
        /// </summary>
        [DataMember]
        public int NumeroAccessi
        {
            get;
            set;
        }

        /// <summary>
        /// Posizione degli accessi (Valore costante)
        /// </summary>
        [DataMember]
        public EnPosizioneAccessi_Impianti PosizioneAccessi
        {
            // The enum value travels alongside its text description; any value a client sends must
            // be a member defined in EnPosizioneAccessi_Impianti, or deserialization fails.
            get;
            set;
        }

        /// <summary>
        /// Posizione accessi in descrizione
        /// </summary>
        [DataMember]
        public string PosizioneAccessi_Descrizione
        {
            // Kept as a separate member from the enum so clients can show text without mapping the
            // constant themselves; the two are not kept in sync by this class.
            get;
            set;
        }

        /// <summary>
        /// Posizione del Locale Macchina
        /// </summary>
        [DataMember]
        public string PosizioneLocale_Macchina
        {
            get;
            set;
        }

        /// <summary>
        /// Tipo di Reperibiltà (valore costante)
        /// </summary>
        [DataMember]
        public EnTipoReperibilita_Impianti TipoReperibilita
        {
            // Same pairing as PosizioneAccessi: the enum and the _Descrizione string are
            // independent members.
            get;
            set;
        }

        /// <summary>
        /// Tipo di Reperibiltà in descrizione
        /// </summary>
        [DataMember]
        public string TipoReperibilita_Descrizione
        {
            get;
            set;
        }

        /// <summary>
        /// Se è presente il teleassistenza
        /// </summary>
        [DataMember]
        public bool TelesoccorsoPresente
        {
            // A bool defaults to false when the member is absent from an incoming message.
            get;
            set;
        }

        /// <summary>
        /// Numero del Combinatore Telefonico
        /// </summary>
        [DataMember]
        public String NumeroCombinatoreTelefonico
        {
            // Stored as a string, so leading zeros and separators in the number are preserved.
            get;
            set;
        }

        /// <summary>
        /// Tipo della linea del Combinatore
        /// </summary>
        [DataMember]
        public EnTipoLineaCombinatoreTelefonico_Impianti TipoLineaCombinatoreTelefonico
        {
            // Deserializing an undefined EnTipoLineaCombinatoreTelefonico_Impianti value fails, so
            // both ends need the same enum definition.
            get;
            set;
        }

        /// <summary>
        /// Tipo della linea in descrizione
        /// </summary>
        [DataMember]
        public string TipoLineaCombinatoreTelefonico_Descrizione
        {
            get;
            set;
        }

        /// <summary>
        /// Modello del Combintore Telefonico
        /// </summary>
        [DataMember]
        public String ModelloCombinatoreTelefonico
        {
            get;
            set;
        }

        /// <summary>
        /// Note Combinatore Telefonico
        /// </summary>
        [DataMember]
        public String NoteCombinatoreTelefonico
        {
            get;
            set;
        }

    }
}
