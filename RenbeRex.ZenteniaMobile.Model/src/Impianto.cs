/*
 * Carries a plant's codes, address parts, coordinates, contract type, description and
 * manufacturing data as a data contract, on top of whatever ModelBase contributes.
 */
using System;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ZenteniaMobile.Model
{
   [Serializable]
   [DataContract]
    public class Impianto : ModelBase
    {
       [DataMember]
       public string Codice { get; set; }
       [DataMember]
       public string CodiceDescrittivo { get; set; }
       [DataMember]
       public string Indirizzo { get; set; }
       /// <summary>
       /// Stored as its own string; nothing here builds it from Indirizzo, Localita, Cap and Prov,
       /// so it can differ from them.
       /// </summary>
       [DataMember]
       public string IndirizzoCompleto { get; set; }
       [DataMember]
       public string Prov { get; set; }
       [DataMember]
       public string Localita { get; set; }
       [DataMember]
       public string Cap { get; set; }
       /// <summary>
       /// Coordinates are non-nullable doubles, so a plant with no position carries 0 and 0 rather
       /// than null.
       /// </summary>
       [DataMember]
       public double Longitude { get; set; }
       [DataMember]
       public double Latitude { get; set; }
       [DataMember]
       public string TipoContratto { get; set; }
       [DataMember]
       public string Descrizione { get; set; }
       [DataMember]
       public string Matricola { get; set; }
       [DataMember]
       public string CodFabbr { get; set; }

        /// <summary>
        /// Nullable, so unlike PresenzaDisabile an unknown stopped state stays null instead of
        /// defaulting to false.
        /// </summary>
        [DataMember]
       public Nullable<bool> ImpiantoFermo { get; set; }

       /// <summary>
       /// Boolean per verificare se l'impianto è adatto per i disabili (diversamente abili, carrozzine, ecc. )
       /// </summary>
       [DataMember]
       public bool PresenzaDisabile { get; set; }
    }
}
