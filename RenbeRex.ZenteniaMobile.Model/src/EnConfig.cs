/*
 * Keys configuration settings by number, covering database connection, closing rules, barcode and
 * NFC use, signatures, plant recognition, resource time tracking and outgoing mail. Nothing here
 * ties a value type to any key, so each reader decides how to interpret its setting.
 */
namespace RenbeRex.ZenteniaMobile.Model
{
   public enum EnConfig
    {
        /// <summary>
        /// Numbering starts at 1, so a zero or default EnConfig value matches no key.
        /// </summary>
        IsTest = 1,
        verticalDatabaseName = 2,
        dataSource = 3,
        databaseName = 4,
        verticalDataSource = 5,
        giorni_per_VisualizzaSoloNNImpiantiViciniEntroXXGiorni = 6,
        ConsentiChiusuraChiamateSenzaLavori = 7,
        ConsentiChiusuraRiparazioniSenzaLavori = 8,
        barcode_allowuse = 9,
        barcode_forceconfirm = 10,
        barcode_allowedtypes = 11,
        nfc_allowuse = 12,
        nfc_forceconfirm = 13,
        nfc_alwaysask = 14,
        firma_defaultype = 15,
        firma_specificlogins = 16,
        firma_chiamate_attivata = 17,
        firma_manutenzioni_attivata = 18,
        firma_riparazioni_attivata = 19,
        firma_assispettive_attivata = 20,
        firma_licenze_iddevice = 21,
        firma_specificlogins_signaturetype = 22,
        gestionetempirisorse_attivata = 23,
        NonScaricareDaMagazzino = 24,
        layouts_rapportini_chiamata_nomemodello = 25,
        disabilitazionePulsantiAzioniIntervento = 26,
        scadenza_abilitazione = 27,
        implantrecognition_defaulttype = 28,
        implantrecognition_specificlogins = 29,
        implantrecognition_specificlogins_recognitiontype = 30,
        considerasolorisorseelevamobile = 31,
        Message_Email_SenderMail = 32,
        Message_TimerInactiveInterval = 33,
        Message_TimerActivitiesInterval = 34,
        Message_PathLogFile = 35,
        Message_MaxLengthLogFile = 36,
        Message_DebugTrace = 37,
        Message_TimeOutEmailHours = 38,
        Message_Smtp_Server = 39,
        Message_Smtp_User = 40,
        Message_Smtp_Password = 41,
        Message_Smtp_Timeout = 42,
        Message_Smtp_Port = 43,
        Message_Smtp_Directory = 44,
        /// <summary>
        /// SenderMailTitle takes 45 at the end rather than sitting beside SenderMail at 32, so
        /// numbers follow no grouping and a new key takes 46.
        /// </summary>
        Message_Email_SenderMailTitle = 45
    }
}
