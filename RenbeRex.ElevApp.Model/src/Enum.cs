/*
 * Declares three data-contract enums: keys for individual device parameters, keys for functional
 * areas, and a three-level visibility grade. They hold no state or behaviour; other code stores,
 * sends or compares these values, so each member's number and name act as a fixed key. Both the
 * number and the member name matter, because the data-contract serializer writes enum members by
 * name. Under that serializer, a non-flags enum value with no named member cannot be written.
 */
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
        /// <summary>
        /// No member equals 0, so default(EnDeviceParameter), as held by an unassigned field, has
        /// no name here; the lowest member is 1.
        /// </summary>
        [EnumMember]
        PushRegisterId = 5,
        [EnumMember]
        VoceParlante=11,
        #endregion

        #region Inventario
        [EnumMember]
        Inventario_NumeroRilevazione = 1,
        /// <summary>
        /// Inventario_ModalitaInserimentoCodArticolo (2) and ModalitàInserimCodArticoloInventario
        /// (78) are different keys; a value saved under one is not found by looking up the other.
        /// </summary>
        [EnumMember]
        Inventario_ModalitaInserimentoCodArticolo = 2,
        [EnumMember]
        Inventario_Proponi1_QuantitaRilevata =3,
        [EnumMember]
        Inventario_MagazzinoSelezionato=4,
        /// <summary>
        /// Inventario_RicercaDigitazione (6), Magazzino_RicercaDigitazione (16), RicercaDigitazione
        /// (94), RicercaDigitazioneInventario (95) and RicercaInDigitazione (97) are five distinct
        /// keys.
        /// </summary>
        [EnumMember]
        Inventario_RicercaDigitazione = 6,
        #endregion

        #region Magazzino
        /// <summary>
        /// Magazzino takes 7 to 10 and then 12 to 21; 11 is VoceParlante.
        /// </summary>
        [EnumMember]
        Magazzino_MagazzinoDaScaricareSelezionato = 7,
        [EnumMember]
        Magazzino_CausaleDaUtilizzare = 8,
        [EnumMember]
        Magazzino_MagazzinoDaCaricareSelezionato = 9,
        [EnumMember]
        Magazzino_TipoDocumentoSelezionato=10,
        /// <summary>
        /// Magazzino_StatoAttivo (12), Chiamata_MaterialiUtilizzati_StatoAttivo (34), MostraAttivo
        /// (79) and StatoAttivo (103) are separate keys. The Eliminabile, FuoriListino and
        /// NonUtilizzabile members follow the same pattern.
        /// </summary>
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
        /// <summary>
        /// DPI_LastOk, DPI_LastRequest and UsaCache sit inside the Magazzino region; regions only
        /// group source lines and change neither value nor serialized name.
        /// </summary>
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
        /// <summary>
        /// The member name contains an accented letter, and the data-contract serializer writes
        /// that name by default. The serialized text therefore carries that character and must
        /// match it exactly to read back.
        /// </summary>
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
        /// <summary>
        /// ElencoGiroManutenzione members use 41 and 42, inside the Chiamate region.
        /// </summary>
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
        /// <summary>
        /// From here to the end, values rise with declaration order. 64 to 67, 69, 70, 74, 86 to
        /// 89, 92, 104, 106, 108, 110, 112 and 117 have no member. In C#, casting a stored number
        /// from one of those gaps gives an unnamed value without error.
        /// </summary>
        [EnumMember]
        ASK_MAGAZZINO_INVENTARIO_RILEVAZIONE_ = 47,
        [EnumMember]
        AssociaScheduleRicambiAlConsuntivo = 48,
        [EnumMember]
        CausaliUtilizzata = 49,
        [EnumMember]
        DataConferma = 50,
        [EnumMember]
        DataTermineRipresaLavori = 51,
        [EnumMember]
        Dispositivo_OFFLINE = 52,
        [EnumMember]
        Dispositivo_VOCE_1ON_0OFF = 53,
        [EnumMember]
        Elevamobile_Lettura02Nov = 54,
        [EnumMember]
        Elevapp_Ricerca_Amministratori = 55,
        [EnumMember]
        Elevapp_VisualizzazioneDati_Ricerca_Amministratori = 56,
        [EnumMember]
        Filter_Client_Search = 57,
        [EnumMember]
        Filter_Client_SearchTextChanged = 58,
        [EnumMember]
        Filter_Elevator_Search = 59,
        [EnumMember]
        Filter_Elevator_ShowCancelled = 60,
        /// <summary>
        /// Disconnesso_Chiamate (32), IMPIANTO_DISCONNESSO_PER_CHIAMATE (61) and
        /// UsaDisconesso_Chiamate (121) are three separate keys.
        /// </summary>
        [EnumMember]
        IMPIANTO_DISCONNESSO_PER_CHIAMATE = 61,
        [EnumMember]
        Infpal = 62,
        [EnumMember]
        Inventario_CodiceMagazzino = 63,
        [EnumMember]
        LettureContatori_NumeroZona = 68,
        [EnumMember]
        Local_TTS_Active = 71,
        [EnumMember]
        MagazzinoDaCaricare = 72,
        [EnumMember]
        MagazzinoDaScaricare = 73,
        [EnumMember]
        MagazzinoPerScarico = 75,
        [EnumMember]
        ModalitaDiRicerca = 76,
        [EnumMember]
        ModalitaInserimento = 77,
        [EnumMember]
        ModalitàInserimCodArticoloInventario = 78,
        [EnumMember]
        MostraAttivo = 79,
        [EnumMember]
        MostraEliminabile = 80,
        [EnumMember]
        MostraFuoriListino = 81,
        [EnumMember]
        MostraStatusArticolo = 82,
        /// <summary>
        /// The name contains a non-ASCII letter in place of N. Since the name is the serialized
        /// text, it has to be written exactly that way to match.
        /// </summary>
        [EnumMember]
        MostraŃonUtilizzabile = 83,
        [EnumMember]
        Page_Elenco_Barcode_CheckDigit = 84,
        [EnumMember]
        Page_VisitaManutenzione_Giro_Elenco_OrdinaPer = 85,
        [EnumMember]
        ProponiQuantitaInInventario = 90,
        [EnumMember]
        ProponiUno = 91,
        [EnumMember]
        RadioEscludiCondominiCompletati = 93,
        [EnumMember]
        RicercaDigitazione = 94,
        [EnumMember]
        RicercaDigitazioneInventario = 95,
        [EnumMember]
        RicercaFiltro_TextChange = 96,
        [EnumMember]
        RicercaInDigitazione = 97,
        [EnumMember]
        RicercaPer = 98,
        [EnumMember]
        RilevazioniInventario = 99,
        [EnumMember]
        STATO_INVENTARIO_STEP_PEZZI = 100,
        [EnumMember]
        Scanner = 101,
        [EnumMember]
        SincronizzaListaImpianti = 102,
        [EnumMember]
        StatoAttivo = 103,
        [EnumMember]
        StatoEliminabile = 105,
        [EnumMember]
        StatoFuoriListino = 107,
        [EnumMember]
        StatoNonUtilizzabile = 109,
        [EnumMember]
        TipoDocumentoUtilizzato = 111,
        [EnumMember]
        USER_MAIL = 113,
        [EnumMember]
        USER_NAME = 114,
        [EnumMember]
        USER_SOCIETA = 115,
        [EnumMember]
        USER_USERNAME = 116,
        [EnumMember]
        UltimaDataRilevazioneConsumi = 118,
        [EnumMember]
        UltimoPopUpDPI = 119,
        [EnumMember]
        UsaCacheGiroImpianti = 120,
        /// <summary>
        /// C# compiles duplicate enum values without complaint. A member appended after this one
        /// needs a comma added here and a number not used above; reusing one would make two names
        /// for the same stored key.
        /// </summary>
        [EnumMember]
        UsaDisconesso_Chiamate = 121
    }

    /// <summary>
    /// Each member has a value of its own: 1 to 9, then from 10 on.
    /// </summary>
    [DataContract]
    public enum EnDeviceParameterFuncion
    { 
        /// <summary>
        /// No member equals 0, so default(EnDeviceParameterFuncion) is unnamed. From 10 on, the
        /// numbers skip 17, 22, 26 and 27, so the next free value is not simply one past the last.
        /// </summary>
        [EnumMember]
        Inventario=1,
        [EnumMember]
        Notifiche=2,
        [EnumMember]
        Magazzino=3,
        /// <summary>
        /// Generico (4) and Default (14) are different members with different numbers.
        /// </summary>
        [EnumMember]
        Generico=4,
        [EnumMember]
        Clienti=5,
        [EnumMember]
        Impianto=6,
        [EnumMember]
        Amministratori=7,
        [EnumMember]
        LettureIdriche=8,
        /// <summary>
        /// Chiamate is the last of the area-style names numbered 1 to 9; the members after it run
        /// from 10 in an order that does not follow these areas.
        /// </summary>
        [EnumMember]
        Chiamate = 9,
        [EnumMember]
        AUTOCOMPLETE = 10,
        [EnumMember]
        AppParameter = 11,
        [EnumMember]
        Attivazione = 12,
        [EnumMember]
        CaricoInventario = 13,
        [EnumMember]
        Default = 14,
        [EnumMember]
        ElencoClienti = 15,
        [EnumMember]
        ElencoImpianti = 16,
        [EnumMember]
        FINE = 18,
        [EnumMember]
        GetImpianto = 19,
        [EnumMember]
        InventarioImpostazioniRicercaArticolo = 20,
        [EnumMember]
        LetturaIdrici = 21,
        [EnumMember]
        M = 23,
        [EnumMember]
        MagazzinoCausali = 24,
        [EnumMember]
        MagazzinoImpostazioniRicercaArticolo = 25,
        [EnumMember]
        Msol07_MaterialiUtilizzati = 28,
        [EnumMember]
        Qta_Abilitati = 29,
        [EnumMember]
        RicercaDigitata = 30,
        [EnumMember]
        RicercaFiltri = 31,
        [EnumMember]
        Salva_IMEI_e_nome = 32,
        [EnumMember]
        Scanner_RicercaPerDigitazione = 33,
        [EnumMember]
        Scaricamento = 34,
        [EnumMember]
        TipoDiRicerca = 35,
        [EnumMember]
        Update = 36,
        [EnumMember]
        Utente = 37,
        [EnumMember]
        Valore = 38,
        /// <summary>
        /// userParamValue is the only member starting with a lowercase letter. Its serialized name
        /// keeps that case, and the data-contract serializer matches names with case sensitivity.
        /// </summary>
        [EnumMember]
        userParamValue = 39
    }
    /// <summary>
    /// No explicit values, so these are 0, 1 and 2 in declaration order; reordering changes their
    /// meaning.
    /// </summary>
    [DataContract]
    public enum EnGradoVisibilita
    {
        /// <summary>
        /// VisibileTotatalmente is 0, so default(EnGradoVisibilita) and any field never assigned
        /// read as this member. Under the data-contract serializer, a member name spelled
        /// differently from this one will not map to it.
        /// </summary>
        [EnumMember]
        VisibileTotatalmente,
        [EnumMember]
        VisibileParzialmente,
        /// <summary>
        /// NonVisibile is 2, the highest value. A cast from any number outside 0 to 2 yields an
        /// unnamed value rather than an error.
        /// </summary>
        [EnumMember]
        NonVisibile
    }
}
