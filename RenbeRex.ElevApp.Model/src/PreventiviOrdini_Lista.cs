/*
 * Lists the works of one estimate or order document for a system: the system's code and
 * description, document number, date and type, its state, and a list of Lavoro_Componenti works.
 */
namespace RenbeRex.ElevApp.Model
{
    using System;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using RenbeRex.ZenteniaMobile.Model;

    [Serializable]
    [DataContract()]
    public class PreventiviOrdini_Lista
    {
        public PreventiviOrdini_Lista()
        {
            // Starts Lavori as an empty list so callers can add at once; DataContractSerializer
            // skips constructors, so a payload without Lavori leaves it null.
            this.Lavori = new List<Lavoro_Componenti>();
        }

        /// <summary>
        /// These four are public fields without DataMember, so they are left out of the data
        /// contract and keep their defaults after deserialization.
        /// </summary>
        public bool IsPreventivi;
        public bool IsOrdini;
        public string IdCodiceComponente;
        public bool IsEvasa;

        #region PROPERTIES

        [DataMember()]
        public string Descrizione_Impianto { get; set; }
        [DataMember()]
        public string Codice_Impianto { get; set; }        
        [DataMember()]
        public int NumeroDocumento { get; set; }
        [DataMember()]
        public DateTime DataDocumento { get; set; }
        [DataMember()]
        public string Documento_Descrizione { get; set; }
        [DataMember()]
        public string NumeroTipoDocumento { get; set; }
        [DataMember()]
        public List<Lavoro_Componenti> Lavori { get; set; }
        [DataMember()]
        public EnStatoPreventiviOrdini EnStatoPreventiviOrdini { get; set; }                
       
        #endregion
    }
}
