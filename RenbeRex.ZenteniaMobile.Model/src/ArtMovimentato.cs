using System;


namespace RenbeRex.ZenteniaMobile.Model
{
    /// <summary>
    /// Classe che rappresentera' un articolo utilizzatao in un intervento
    /// </summary>
    public class ArtMovimentato
    {
        /// <summary>
        /// Has no DataContract attributes, so it is not part of any serialized contract declared
        /// here; adding it to one needs attributes on every member.
        /// </summary>
        public string Famiglia { get; set; }

        public string Codice { get; set; }

        public Double Quantità { get; set; }

        public string IdComponente { get; set; }

        public string Descrizione { get; set; }
    }
}
