/*
 * Describes an order row for a list: code, state, client and administrator, work type and list,
 * installation address, prices, discount, quantity, document date and offer data. Values are
 * stored as given, and the class computes no total from price, discount and quantity.
 */
using RenbeRex.Global.Model;
using System;


namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Classe in grado di descrivere un ordine in Tecnica
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class Portal_Zentenia_Lista_Ordine_Item : RenbeRex.Global.Model.ModelBase
    {
        /// <summary>
        /// This is an empty public constructor. DataContractSerializer does not call constructors
        /// when reading, so any setup added here would run only for objects built in code.
        /// </summary>
        public Portal_Zentenia_Lista_Ordine_Item()
        {
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Codice { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Stato { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Cliente { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Amministratore { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Lavori_Tipologia { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Impianto_Indirizzo { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Lavori_Lista { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public double PrezzoNetto { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public double PrezzoUnitario { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public double Sconto { get; set; }

        /// <summary>
        /// The quantity is an int while the prices are doubles, so fractional quantities cannot be
        /// held.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public int Quantita { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public double PrezzoTotale { get; set; }

        /// <summary>
        /// This date is not nullable, so an unset value is DateTime.MinValue.
        /// Documento_Data_ToString is a separate string that does not update when this changes.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public DateTime Documento_Data { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Documento_Data_ToString { get; set; }

        /// <summary>
        /// Offerta_Numero is text while Numero below is an int. They are independent members.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Offerta_Numero { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int Numero { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Offerta_Tipo { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Fatturazione_Stato { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Documento_DescrizioneTipo { get; set; }

        /// <summary>
        /// Locality and province complete the installation address given in Impianto_Indirizzo.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Impianto_Localita { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string Impianto_Provincia { get; set; }
    }   

}
