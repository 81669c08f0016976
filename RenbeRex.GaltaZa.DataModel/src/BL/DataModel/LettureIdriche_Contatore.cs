using RenbeRex.ZenteniaMobile.Model;
using SQLite;
using System;

namespace RenbeRex.GaltaZa.BL.DataModel
{
    /// <summary>
    /// Water meter and its readings. The nullable ints separate "not read" (null) from a real
    /// reading of 0.
    /// </summary>
    public class LettureIdriche_Contatore : DataModelBase
    {
        /// <summary>
        /// Campo BLTA010 Zona di lettura (o Percorso che identifica la modalità con sui sono individuati)
        /// </summary>
        public string CodiceZona { get; set; }

        // il cidice zona in AZIWEB va in spalla al contatore che lo legge quindi attenzione a gestire le durate di vita

        public string RagioneSociale { get; set; }

        public string Codice { get; set; }
        public string Indirizzo { get; set; }

        public string CausaleNonLettura { get; set; }

        /// <summary>
        /// Null until a reading is taken. CausaleNonLettura explains a missing reading.
        /// </summary>
        public int? LetturaAttuale { get; set; }

        public DateTime? DataLetturaPrecedente { get; set; }

        public int? LetturaPrecedente { get; set; }

        public string NoteLetturaPrecedente { get; set; }

        /// <summary>
        /// Stored, not computed here. Nothing ties it to the current and previous readings.
        /// </summary>
        public int? ConsumoPrecedente { get; set; }

        public int? ConsumoAttuale { get; set; }

        public DateTime? DataLetturaAttuale { get; set; }

        public int? LetturaEsportata { get; set; }
      

        /// <summary>
        /// The enum is not stored. It reads and writes through value_TipoContatore, so an unknown
        /// stored int comes back as an undefined enum value and does not throw.
        /// </summary>
        [Ignore]
        public LettureIdriche_EnTipoContatore TipoContatore { get { return ((LettureIdriche_EnTipoContatore)value_TipoContatore); } set { value_TipoContatore = (int)value; } }
        /// <summary>
        /// The persisted column behind TipoContatore. Renaming it changes the table schema.
        /// </summary>
        public int value_TipoContatore { get; set; }

        public short CodeInquilino { get; set; }
        public short CodeGruppo { get; set; }

        /// <summary>
        /// Same pattern as TipoContatore: the stored column is value_TipoElaborazione.
        /// </summary>
        [Ignore]
        public LettureIdriche_EnTipoElaborazione TipoElaborazione { get { return ((LettureIdriche_EnTipoElaborazione)value_TipoElaborazione); } set { value_TipoElaborazione = (int)value; } }
        public int value_TipoElaborazione { get; set; }

        public int CodiceCondominio { get; set; }

        /// <summary>
        /// Set once the reading has been saved locally.
        /// </summary>
        public bool IsSaved { get; set; }

        public int? PeriodoRiferimento { get; set; } 

    }

}
