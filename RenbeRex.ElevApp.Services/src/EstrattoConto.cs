/*
 * Describes statement-of-account payloads in three stages, plus an enum naming three extraction
 * kinds. Every wrapper carries errorMethod and total beside its rows; the second stage adds a
 * Cliente value and the third a second list, results2. All balances travel as strings, so callers
 * must parse them before doing any arithmetic.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// Values are set explicitly to 0, 1 and 2, so their integer form does not shift if members are
    /// reordered.
    /// </summary>
    public enum EstrazioneEstrattoConto
    {
        Clienti = 0,
        ClientiPartite = 1,
        PartiteDettaglio = 2,
    }

    [DataContract]
    public class GetClsEstrattoContoListPrimoStep
    {
        [DataMember]
        public string errorMethod { get; set; }

        [DataMember]
        public int total { get; set; }

        [DataMember]
        public string SaldoTotale { get; set; }

        [DataMember]
        public List<ClsEstrattoContoPrimoStep> results { get; set; }        
    }

    public class ClsEstrattoContoPrimoStep
    {
        public string Cliente { get; set; }
        public string SaldoCliente { get; set; }
        /// <summary>
        /// ClCod is a string here, whereas EleClienti.ClCod is an int, so values moved between the
        /// two need conversion.
        /// </summary>
        public string ClCod { get; set; }
    }


    [DataContract]
    public class GetClsEstrattoContoListSecondoStep
    {
        [DataMember]
        public string errorMethod { get; set; }

        [DataMember]
        public int total { get; set; }

        [DataMember]
        public string Cliente { get; set; }

        [DataMember]
        public List<ClsEstrattoContoSecondoStep> results { get; set; }        
    }

    public class ClsEstrattoContoSecondoStep
    {
        public string Cliente { get; set; }
        public string Causale { get; set; }
        public string Partita { get; set; }
        public string SaldoPartita { get; set; }        
        public string McDRif { get; set; }
        public string McNRif { get; set; }
    }


    [DataContract]
    public class GetClsEstrattoContoListTerzoStep
    {
        [DataMember]
        public string errorMethod { get; set; }

        [DataMember]
        public int total { get; set; }

        [DataMember]
        public List<ClsEstrattoContoTerzoStep> results { get; set; }

        /// <summary>
        /// A second row list sent alongside results; both row types expose RigaTabella, and
        /// ClsEstrattoContoTerzoStepScadenze holds nothing else.
        /// </summary>
        [DataMember]
        public List<ClsEstrattoContoTerzoStepScadenze> results2 { get; set; }
    }

    public class ClsEstrattoContoTerzoStep
    {
        public string Cliente { get; set; }
        public string Partita { get; set; }
        public string SaldoPartita { get; set; }
        public string SaldoCliente { get; set; }

        public string RigaTabella { get; set; }
    }

    public class ClsEstrattoContoTerzoStepScadenze
    {
        public string RigaTabella { get; set; }
    }
}
