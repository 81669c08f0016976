using System;

namespace RenbeRex.GaltaZa.BL.DataModel
{ 
  /// <summary>
  /// Condominium for water-meter readings. CodiceCondominio on a meter refers to Codice here.
  /// </summary>
  public  class LettureIdriche_Condominio:DataModelBase
    {

        public int Codice { get; set; }

        public string RagioneSociale { get; set; }

        public string Indirizzo { get; set; }

        /// <summary>
        /// Held as an int, so a leading zero in a postal code is lost.
        /// </summary>
        public int Cap { get; set; }

        public string Localita { get; set; }

        public string Telefono { get; set; }

        public string Cellulare { get; set; }

        public string AmministratoreInterno { get; set; }

        public string AmministratoreInternoTelefono { get; set; }

        public string AmministratoreInternoCellulare { get; set; }

        public string Zona { get; set; }

        public string Provincia { get; set; }

        public bool? Merli { get; set; } 
     

        /// <summary>
        /// Defaults to 0 when not populated.
        /// </summary>
        public double Fido { get; set; }

        public DateTime? DateModified { get; set; }
        public DateTime? DateCreated { get; set; }

        public bool IsLocal { get; set; } //serve per capire se è stato popolato da sql (quindi no da azienda web semplificato) o è stato creato localmnete mediante inserimento
    }
}
