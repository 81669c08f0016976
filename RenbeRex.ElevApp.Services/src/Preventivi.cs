/*
 * Describes response shapes for quotes and orders. An enum picks between the two, CredentialsList
 * carries chiave strings, and PreventiviList1 to 3 wrap ClientiPreventiviOrdini,
 * ImpiantiPreventiviOrdini and Preventivi rows. Each wrapper has errorMethod and a results list,
 * and the three numbered ones also carry total. Counts, prices and dates are strings, so callers
 * must parse them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// Explicit values 0 and 1 keep the integer form fixed if members are added or reordered.
    /// </summary>
    public enum EstrazionePreventiviOrdini
    {
        Preventivo = 0,
        Ordine = 1,
    }

    /// <summary>
    /// Carries no total, unlike the numbered lists below.
    /// </summary>
    [DataContract]
    public class CredentialsList
    {
        [DataMember]
        public string errorMethod { get; set; }

        [DataMember]
        public List<Credentials> results { get; set; }
    }

    public class Credentials
    {
        public string chiave { get; set; }
    }

    [DataContract]
    public class PreventiviList1
    {
        [DataMember]
        public string errorMethod { get; set; }

        [DataMember]
        public int total { get; set; }

        [DataMember]
        public List<ClientiPreventiviOrdini> results { get; set; }
    }

    public class ClientiPreventiviOrdini
    {
        public string ClCod { get; set; }
        public string Clienti { get; set; }
        public string Localita { get; set; }
        public string NumeroPreventivi { get; set; }
    }

    [DataContract]
    public class PreventiviList2
    {
        [DataMember]
        public string errorMethod { get; set; }

        [DataMember]
        public int total { get; set; }

        [DataMember]
        public List<ImpiantiPreventiviOrdini> results { get; set; }
    }

    public class ImpiantiPreventiviOrdini
    {
        public string ImCtr { get; set; }
        public string Impianti { get; set; }
        public string NumeroPreventivi { get; set; }        
        public string Localita { get; set; }
        public string Provincia { get; set; }
    }

    [DataContract]
    public class PreventiviList3
    {
        [DataMember]
        public string errorMethod { get; set; }

        [DataMember]
        public int total { get; set; }

        [DataMember]
        public List<Preventivi> results { get; set; }
    }

    /// <summary>
    /// Holds PrezzoNetto, PrezzoUnitario, Sconto, Quantita and PrezzoTotale as separate strings;
    /// nothing here computes one from the others, so they are only as consistent as the code that
    /// fills them.
    /// </summary>
    public class Preventivi
    {
        public string NumeroOfferta { get; set; }
        public string TipoEDescrizioneTipoDocumento { get; set; }
        public string DataDocumento { get; set; }
        public string Lavori { get; set; }
        public string PrezzoNetto { get; set; }    
        public string PrezzoUnitario { get; set; }
        public string Sconto { get; set; }
        public string Quantita { get; set; }        
        public string PrezzoTotale { get; set; }
        public string Numero { get; set; }
        public string AmministratoreRichiedente { get; set; }
        public string Altro { get; set; }
    }
}
