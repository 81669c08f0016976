/*
 * Defines two row types on DataModelBase. Impianto is the full record that ChiamataDetail holds
 * only in memory. Lista_Impianto_Item is a lighter shape that has Matr instead of Matricola, has
 * no coordinates, and adds ClienteRagioneSociale and Stato.
 */
namespace RenbeRex.GaltaZa.BL.DataModel
{
    public class Impianto : DataModelBase
    {
        public Impianto()
        {
        }



        public string Cap { get; set; }
        public string CodFabbr { get; set; }
        public string Codice { get; set; }
        public string CodiceDescrittivo { get; set; }
        public string Descrizione { get; set; }
        public string Indirizzo { get; set; }
        public string IndirizzoCompleto { get; set; }
        /// <summary>
        /// Nullable, so a missing position (null) is distinct from 0, which is a real coordinate.
        /// </summary>
        public double? Latitude { get; set; }
        public string Localita { get; set; }
        public double? Longitude { get; set; }
        public string Matricola { get; set; }
        public string Prov { get; set; }

        /// <summary>
        /// Tipo Di contratto impostato sull'impianto Es: Servizio, Installaizone
        /// </summary>
        public string TipoContratto { get; set; }

        /// <summary>
        /// Nullable here, unlike the bool ImpiantoFermo on ChiamataDetail, so null is a third state
        /// that must be handled when copying between them.
        /// </summary>
        public bool? ImpiantoFermo { get; set; }
        /// <summary>
        /// Indica che a seguito dell'installazione, l'impianto è diventato un impianto per disabili
        /// </summary> 
        public bool PresenzaDisabile { get; set; }

    }


    public class Lista_Impianto_Item : DataModelBase
    {
        public Lista_Impianto_Item()
        {

        }

        public string Codice { get; set; }
        public string Indirizzo { get; set; }
        public string IndirizzoCompleto { get; set; }
        public string Prov { get; set; }
        public string Localita { get; set; }
        public string Cap { get; set; }
        public string Matr { get; set; }
        public string CodiceDescrittivo { get; set; }
        public string ClienteRagioneSociale { get; set; }
        /// <summary>
        /// Plain int, so a row never assigned a Stato reads as 0.
        /// </summary>
        public int Stato { get; set; }

    }
}
