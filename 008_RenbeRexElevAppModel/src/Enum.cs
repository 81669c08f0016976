namespace RenbeRex.ElevApp.Model
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Numeric values are the wire and storage identity and are not in declaration order; regions
    /// group members, so new members need unused numbers, and renumbering breaks stored parameters.
    /// </summary>
    [DataContract]
    public enum EnDeviceParameter
    {
        #region Generici
        [EnumMember]
        PushRegisterId = 5,
        [EnumMember]
        VoceParlante=11,
        #endregion

        #region Inventario
        [EnumMember]
        Inventario_NumeroRilevazione = 1,
        [EnumMember]
        Inventario_ModalitaInserimentoCodArticolo = 2,
        [EnumMember]
        Inventario_Proponi1_QuantitaRilevata =3,
        [EnumMember]
        Inventario_MagazzinoSelezionato=4,
        [EnumMember]
        Inventario_RicercaDigitazione = 6,
        #endregion

        #region Magazzino
        [EnumMember]
        Magazzino_MagazzinoDaScaricareSelezionato = 7,
        [EnumMember]
        Magazzino_CausaleDaUtilizzare = 8,
        [EnumMember]
        Magazzino_MagazzinoDaCaricareSelezionato = 9,
        [EnumMember]
        Magazzino_TipoDocumentoSelezionato=10,
        [EnumMember]
        Magazzino_StatoAttivo = 12,
        [EnumMember]
        Magazzino_StatoFuoriListini = 13,
        [EnumMember]
        Magazzino_StatoEliminabile = 14,
        [EnumMember]
        Magazzino_Proponi1_QuantitaRilevata = 15,
        [EnumMember]
        Magazzino_RicercaDigitazione = 16,
        [EnumMember]
        Magazzino_ModalitaInserimentoCodArticolo = 17,
        [EnumMember]
        DPI_LastOk = 18,
        [EnumMember]
        DPI_LastRequest = 19,
        [EnumMember]
        UsaCache = 20,
        [EnumMember]
        Magazzino_Stato = 21,
        /// <summary>
        /// Numbers 37 to 39 sit here although 22 to 36 belong to later regions.
        /// </summary>
        [EnumMember]
        Magazzino_MagazzinoPerScaricoInterventoSelezionato = 37,
        [EnumMember]
        Magazzino_ModalitàRicerca = 38,
        [EnumMember]
        Magazzino_StatoNonUtilizzabile = 39,

        #endregion
        #region Clienti
        [EnumMember]
        Clienti_RicercaPer=22,
        [EnumMember]
        Clienti_FiltriRicercaDigitazione=23,
        #endregion
        #region Impianto
        [EnumMember]
        Impianto_RicercaPer=24,
        [EnumMember]
        Impianto_ImpiantoCessato = 25,
        #endregion
        #region Chiamate
        [EnumMember]
        Chiamata_MaterialiUtilizzati_RicercaPer = 33,
        [EnumMember]
        Chiamata_MaterialiUtilizzati_StatoAttivo = 34,
        [EnumMember]
        Chiamata_MaterialiUtilizzati_StatoEliminabile = 35,
        [EnumMember]
        Chiamata_MaterialiUtilizzati_StatoFuoriListino = 36,
        /// <summary>
        /// 40 follows 36 within this group; 37 to 39 are taken by Magazzino.
        /// </summary>
        [EnumMember]
        Chiamata_MaterialiUtilizzati_StatoNonUtilizzabile = 40,
        [EnumMember]
        ElencoGiroManutenzione_OrdinaPer = 41,
        [EnumMember]
        ElencoGiroManutenzione_RicercaDigitazione = 42,
        #endregion
        #region Amministratori
        [EnumMember]
        Amministratori_RicercaPer=26,
        #endregion
        #region Letture Idriche
        [EnumMember]
        LettureIdriche_Rilevazione_Data=27,
        [EnumMember]
        LettureIdriche_Rilevazione_Periodo_Mensile = 28,
        [EnumMember]
        LettureIdriche_Rilevazione_Periodo_BimestralePari = 29,
        [EnumMember]
        LettureIdriche_Rilevazione_Periodo_BimestraleDispari = 30,
        [EnumMember]
        LettureIdriche_Rilevazione_Periodo_Trimestrale = 31,
        /// <summary>
        /// 43 to 46 continue after 42, used by ElencoGiroManutenzione.
        /// </summary>
        [EnumMember]
        LettureIdriche_Escludi_contatoriLetti = 43,
        [EnumMember]
        LettureIdriche_Escludi_contatoriNonLetti = 44,
        [EnumMember]
        LettureIdriche_Escludi_CondominiCompletati = 45,
        [EnumMember]
        LettureIdriche_Escludi_CondominiNonCompletati = 46,
        #endregion
        /// <summary>
        /// 32 lies outside any region and between the LettureIdriche and Chiamate ranges.
        /// </summary>
        [EnumMember]
        Disconnesso_Chiamate=32,
    }

    /// <summary>
    /// Numbering runs 1 to 9 with 4 unused.
    /// </summary>
    [DataContract]
    public enum EnDeviceParameterFuncion
    { 
        [EnumMember]
        Inventario=1,
        [EnumMember]
        Notifiche=2,
        [EnumMember]
        Magazzino=3,
        /// <summary>
        /// Generico and Magazzino share the value 3, so they compare equal after serialization.
        /// </summary>
        [EnumMember]
        Generico=3,
        [EnumMember]
        Clienti=5,
        [EnumMember]
        Impianto=6,
        [EnumMember]
        Amministratori=7,
        [EnumMember]
        LettureIdriche=8,
        [EnumMember]
        Chiamate = 9
    }
    /// <summary>
    /// No explicit values, so these are 0, 1 and 2 in declaration order; reordering changes their
    /// meaning.
    /// </summary>
    [DataContract]
    public enum EnGradoVisibilita
    {
        [EnumMember]
        VisibileTotatalmente,
        [EnumMember]
        VisibileParzialmente,
        [EnumMember]
        NonVisibile
    }
}
