/*
 * Defines three response shapes for installation lists, from a short row through an initial row to
 * a wide detail row. Each wrapper is a data contract with errorMethod, total and results. Each row
 * class has no attributes, so all of its public read/write properties are serialized. Every field,
 * including the ones that look like dates and amounts, is a string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RenbeRex.ElevApp.Services
{    
    [DataContract]
    public class GetClsImpiantiList
    {
        [DataMember]
        public string errorMethod { get; set; }

        [DataMember]
        public int total { get; set; }

        [DataMember]
        public List<ClsImpianti> results { get; set; }
    }

    /// <summary>
    /// The plainest row of the three, with five string fields.
    /// </summary>
    public class ClsImpianti
    {
        public string ImCtr { get; set; }
        public string ImInd { get; set; }
        public string LiLoc { get; set; }
        public string LiProv { get; set; }
        public string ImUbicazione { get; set; }
    }

    [DataContract]
    public class GetClsImpiantiListIniziale
    {
        [DataMember]
        public string errorMethod { get; set; }

        [DataMember]
        public int total { get; set; }

        [DataMember]
        public List<ClsImpiantiIniziale> results { get; set; }
    }

    /// <summary>
    /// Extends the ClsImpianti field set with Cliente, Amministratore and ImMatr; the two classes
    /// share no base type, so the common fields are declared separately in each.
    /// </summary>
    public class ClsImpiantiIniziale
    {
        public string ImCtr { get; set; }
        public string ImInd { get; set; }
        public string ImUbicazione { get; set; }
        public string LiLoc { get; set; }
        public string LiProv { get; set; }
        public string Cliente { get; set; }
        public string Amministratore { get; set; }
        public string ImMatr { get; set; }
    }

    [DataContract]
    public class GetClsImpiantiListDettaglio
    {
        [DataMember]
        public string errorMethod { get; set; }

        [DataMember]
        public int total { get; set; }

        [DataMember]
        public List<ClsImpiantiDettaglio> results { get; set; }
    }

    /// <summary>
    /// Packs installation fields, the ClCod to ClCell set also found in EleClienti, an Am group and
    /// four VI fields into one flat row; ClCod is a string here but an int in EleClienti.
    /// </summary>
    public class ClsImpiantiDettaglio
    {
        public string ImCtr { get; set; }
        public string ImInd { get; set; }
        public string LiLoc { get; set; }
        public string LiProv { get; set; }
        public string I2DataFirma { get; set; }
        public string ImCtrM { get; set; }
        public string ImDecC { get; set; }
        public string TmDesc { get; set; }
        public string ImMesi { get; set; }
        public string I2NumeroGiorniPreavviso { get; set; }
        public string ImDataDisdetta { get; set; }
        public string Matricola { get; set; }
        public string ImUbicazione { get; set; }
        public string Codice_Fabbricazione { get; set; }
        public string ImCess { get; set; }
        public string Stato_impianto { get; set; }
        public string ImScad { get; set; }
        public string ImImpD { get; set; }
        public string ImISos { get; set; }
        public string ImFSos { get; set; }
        public string ScDataDecorr { get; set; }
        public string ScImporto { get; set; }
        public string ImTCan { get; set; }
        public string OneriAggiuntivi { get; set; }
        public string VpDPVi { get; set; }
        public string EnR { get; set; }
        public string EnL { get; set; }
        public string SvEsito { get; set; }
        public string SvDatVis { get; set; }
        public string TipoAmministratore { get; set; }
        public string ClCod { get; set; }
        public string ClR { get; set; }
        public string ClR2 { get; set; }
        public string ClI { get; set; }
        public string ClL { get; set; }
        public string ClPr { get; set; }
        public string ClCap { get; set; }
        public string ClTel { get; set; }
        public string ClCell { get; set; }
        public string AmCod { get; set; }
        public string AmRag { get; set; }
        public string AmRagSuppl { get; set; }
        public string AmInd { get; set; }
        public string AmLoc { get; set; }
        public string AmPr { get; set; }
        public string AmCAP { get; set; }
        public string AmTel { get; set; }
        public string AmCell { get; set; }
        public string AmTel2 { get; set; }
        public string AmCell2 { get; set; }      

        /// <summary>
        /// Unlike every other property in the class, these four get a starting value, set by the
        /// constructor below.
        /// </summary>
        public string VIData { get; set; }
        public string VIcodVerbale { get; set; }
        public string VIPrescrizioni { get; set; }
        public string VILavori { get; set; }

        /// <summary>
        /// Sets the four VI strings to empty, so a row built without them serializes "" rather than
        /// null; every other property still starts as null.
        /// </summary>
        public ClsImpiantiDettaglio()
        {
            VIData = "";
            VIcodVerbale = "";
            VIPrescrizioni = "";
            VILavori = "";
        }
    }
}
