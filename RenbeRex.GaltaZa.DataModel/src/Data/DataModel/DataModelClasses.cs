using System;
using System.Collections.Generic;

namespace RenbeRex.GaltaZa.Data.DataModel
{
    /// <summary>
    /// Local key/value setting row. Each row pairs a name with a value, and the company code
    /// distinguishes the same name across companies.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// sqlite-net assigns the key on insert, so a new row should leave ID at 0.
        /// </summary>
        [SQLite.AutoIncrement]
        [SQLite.PrimaryKey]
        public int ID { get; set; }
        /// <summary>
        /// Nullable, so a row that has never been synchronised can be told apart from one with a
        /// real timestamp.
        /// </summary>
        public DateTime? DateLastUpdate { get; set; }

        public string value { get; set; }
        public string ditta { get; set; }
        public string name { get; set; }

    }
    /// <summary>
    /// One named parameter per device, stored as a string. Callers parse Value themselves.
    /// </summary>
    public class DeviceParameter
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string DeviceId { get; set; }
        public string Funcion { get; set; }

        /// <summary>
        /// Necessario per aggiunger il campo in fase di aggiornamento
        /// </summary>
        public DateTime DateLastUpdate { get; set; }

    }
    /// <summary>
    /// Company record. The empty constructor lets sqlite-net build instances when reading rows.
    /// </summary>
    public class Ditta
    {
        public Ditta() { }

        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int ID { get; set; }
        public DateTime? DateLastUpdate { get; set; }

        public string RagioneSociale { get; set; }

        public string Codice { get; set; }

        public string Nome { get; set; }

        public string NomeZenteniaWeb { get; set; }
    }

    /// <summary>
    /// Company-wide behaviour settings for the mobile app, stored as one row per key.
    /// </summary>
    public class MobileSettings
    {
        /// <summary>
        /// Chiave primaria del mobilesetting la selezione avverrà mediante 
        /// la chiave atta ad identificare la ditta
        /// </summary>
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Non-nullable, so a row never written reads back as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DateLastUpdate { get; set; }

        public byte Key { get; set; }

        /// <summary>
        /// Utente che ha creato il record. 
        /// Per le applicazioni da laboratorio si ipotizza un utente fake per sopperire all'assenza di login
        /// </summary>
        public string CreatedBy { get; set; }

        /// <summary>
        /// Data di creazione del record
        /// </summary>
        public DateTime? DateCreated { get; set; }

        /// <summary>
        /// Utente che ha modificato il record
        /// Per le applicazioni da laboratorio si ipotizza un utente fake per sopperire all'assenza di login
        /// </summary>
        public string ModifiedBy { get; set; }

        /// <summary>
        /// Data di modifica del record
        /// </summary>
        public DateTime? DateModified { get; set; }


        /// <summary>
        /// Se prodotto mobile abilitato
        /// </summary>
        public byte TipoProdottoMobile { get; set; }



        /// <summary>
        /// Stored as a raw byte. Any meaning is assigned by the code that reads it.
        /// </summary>
        public byte TipoVisibilitaVisite { get; set; }
        /// <summary>
        /// Numero di giorni per calcolare la visibilità delle visite ORDINARIE anticipate
        /// </summary>
        public short VisualizzaVisiteOrdinarieFinoAiProssimiXXXGiorni { get; set; }


        /// <summary>
        /// Numero di giorni per calcolare la visibilità delle visite PERIODICHE anticipate
        /// </summary>
        public short VisualizzaVisitePeriodicheFinoAiProssimiXXXGiorni { get; set; }

        /// <summary>
        /// Visualizza visite ordinarie fino al X giorno del mese XX
        /// </summary>
        public byte VisVisiteFinoFineXXMesiSuccAPartireDaNNGGPrimaDelPrimoMeseSucc { get; set; }


        /// <summary>
        /// Visualizza visite ordinarie fino al X giorno del mese XX
        /// </summary>
        public byte VisVisiteFinoFineNNMesiSuccAPartireDaXXGGPrimaDelPrimoMeseSucc { get; set; }


        /// <summary>
        /// Free-text ordering setting, kept as a string.
        /// </summary>
        public string OrdinamentoVisite { get; set; }

        /// <summary>
        /// Campo calcolato usato a runtime Visibiltà dalle visite ordinarie fino a
        /// </summary>
        public DateTime? VisualizzaVisiteOrdinarieFinoAl { get; set; }
        /// <summary>
        /// Campo calcolato usato a runtime Visibilità delle visite periodiche fino a
        /// </summary>
        public DateTime? VisualizzaVisitePeriodicheFinoAl { get; set; }

        /// <summary>
        /// The flags below all default to false, so a freshly created row enables every behaviour
        /// they forbid and disables every message they send.
        /// </summary>
        public bool NonConsentireCreazioneChiamate { get; set; }

        public bool NonConsentireCreazioneAnagraficaLavori { get; set; }

        public bool ConsInsNumBollaLavServ { get; set; }

        // se True non si consente la combinazione della descrizione dell'apertura con altri testi
        public bool NonConsentireAggiunteAllaDescrizioneAperturaChiamata { get; set; }

        public bool InviaMessaggioAlTecnicoQuandoResponsabileAssegnaChiamata { get; set; }

        public bool InviaMessaggioAlResponsabileQuandoTecnicoAccettaChiamata { get; set; }

        public bool InviaMessaggioAlResponsabileQuandoTecnicoIniziaChiamata { get; set; }

        public bool InviaMessaggioAlResponsabileQuandoTecnicoSospendeChiamata { get; set; }

        public bool InviaMessaggioAlResponsabileQuandoTecnicoRiprendeChiamata { get; set; }

        public bool InviaMessaggioAlResponsabileQuandoTecnicoTerminaChiamata { get; set; }

        public bool InviaMessaggioAlResponsabileQuandoTecnicoRifiutaChiamata { get; set; }

        /// <summary>
        /// Generalmente se non impostato a sql sono gli indirizzi memorizzati in campi inseguimento
        /// </summary>
        public string IndirizziEMailAggiuntiviSegnalazioneSmistamento { get; set; }

        public string ServerSMTPPerInvioEMail { get; set; }

        /// <summary>
        /// Defaults to 0 when no value has been saved.
        /// </summary>
        public int PortaSMTPPerInvioEMail { get; set; }

        public string UserPerInvioEMail { get; set; }

        public string PasswordPerInvioEMail { get; set; }

        public string DidascaliaPerAggiuntaAllaDescrizioneAperturaChiamata { get; set; }

        /// <summary>
        /// Se impostata a false solo l'ultima visita potrà essere eseguita contemporaneamente alle precedenti visite da eseguire (altrimenti si blocca il lavoro)
        /// </summary>
        public bool ConsentiEsecuzioneContemporaneaVisiteManutenzione { get; set; }

        /// <summary> 
        /// Flags per nuove funzionalità (evitare modifiche al database). Creare un enum nel codice per identificare il flag  
        /// </summary> 
        public byte Flag01 { get; set; }
        /// <summary>
        /// Spare flags follow the rule stated on Flag01: new options take one of these bytes
        /// instead of adding a column.
        /// </summary>
        public byte Flag02 { get; set; }
        public byte Flag03 { get; set; }
        public byte Flag04 { get; set; }
        public byte Flag05 { get; set; }
        public byte Flag06 { get; set; }
        public byte Flag07 { get; set; }
        public byte Flag08 { get; set; }
        public byte Flag09 { get; set; }
        public byte Flag10 { get; set; }
        public byte Flag11 { get; set; }
        public byte Flag12 { get; set; }
        public byte Flag13 { get; set; }
        public byte Flag14 { get; set; }
        public byte Flag15 { get; set; }
        public byte Flag16 { get; set; }
        public byte Flag17 { get; set; }
        public byte Flag18 { get; set; }
        public byte Flag19 { get; set; }
        public byte Flag20 { get; set; }


        public string PrcCreated { get; set; }
        public string PrcModified { get; set; }

        public bool NonConsentireCreazioneVisite { get; set; }
        public bool ConsentiChiusureChiamateSenzaLavori { get; set; }

        /// <summary>
        /// Each of these enum settings is stored by sqlite-net as its underlying integer value.
        /// </summary>
        public ZenteniaMobile.Model.EnMobileSetting ChiamataInserimentoCondizioneAllArrivo { get; set; }
        public ZenteniaMobile.Model.EnMobileSetting ChiamataInserimentoMotivazione { get; set; }
        public ZenteniaMobile.Model.EnMobileSetting ChiamataInserimentoCondizioneAllUscita { get; set; }
        public ZenteniaMobile.Model.EnMobileSetting ChiamataInserimentoDescrizioneApertura { get; set; }
        public ZenteniaMobile.Model.EnMobileSetting ChiamataInserimentoDescrizioneChiusura { get; set; }

        public ZenteniaMobile.Model.EnMobileSetting AcquisizioneFirmaObbligatoria { get; set; }

        public bool ConsentiAssegnazioneChiamate { get; set; }

        public bool GiroManutenzioneAutomatico { get; set; }

    }


    /// <summary>
    /// Enabled-module row. It carries both an int Tipo_int and an enum Tipo, and nothing here keeps
    /// the two in step.
    /// </summary>
    public class Modulo
    {
        [SQLite.AutoIncrement]
        [SQLite.PrimaryKey]
        public int ID { get; set; }
        public DateTime? DateLastUpdate { get; set; }

        public string Codice { get; set; }

        public ElevApp.Model.EnTipoAbilitazione TipoAbilitazione { get; set; }

        public string Utente { get; set; }

        public ElevApp.Model.EnTipoValoreModulo TipoModulo { get; set; }

        /// <summary>
        /// Kept alongside Tipo. Any code that writes one must also write the other if both are
        /// read.
        /// </summary>
        public int Tipo_int { get; set; }
        public Data.DataModel.EnModulo Tipo { get; set; }

        public Data.DataModel.EnModulo ModuloPadre { get; set; }

        public string Descrizione { get; set; }

        public string Valore { get; set; }
        /// <summary>
        /// Nullable, so "no type given" is distinct from type 0.
        /// </summary>
        public int? TipoValore { get; set; }

        public string ValoreDefault { get; set; }
    }


    /// <summary>
    /// Logged-in user and company session, with the enable switches for each product area.
    /// </summary>
    public class UserLogin
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int ID { get; set; }
        public DateTime? DateLastUpdate { get; set; }


        public string CompanyGroup { get; set; }
        /// <summary>
        /// Holds the company list in memory for the session; the local store keeps it in its own
        /// table.
        /// </summary>
        [SQLite.Ignore]
        public List<Ditta> ListCompany { get; set; }
        public string CompanyCode { get; set; }
        public string TokenDevice { get; set; }
        public string CodeUser { get; set; }
        public string StringaSediSoloConAziUsPgm { get; set; }
        /// <summary>
        /// Nullable, so "never asked" differs from an explicit false.
        /// </summary>
        public bool? SavePassword { get; set; }
        public string Password { get; set; }
        public string Username { get; set; }
        public string UserState { get; set; }
        public string AnaDittaKey { get; set; }
        public string UserDescription { get; set; }
        public string CompanyDescription { get; set; }
        public string DatabaseVersion { get; set; }
        public int IdLanguage { get; set; }
        public bool Enable_Accounting { get; set; }
        public bool Enable_Inventory { get; set; }
        public bool Enable_ZenteniaMobile { get; set; }
        public bool Enable_GestioneTempiRisorse { get; set; }
        public double? FontSize { get; set; }
        public string NotificationId { get; set; }
        public string UserId { get; set; }
        /// <summary>
        /// Nullable int, not bool. Null means no choice has been stored.
        /// </summary>
        public int? Https { get; set; }
        public bool Logged { get; set; }
        [SQLite.Ignore]
        public List<Modulo> ModuliAbilitati { get; set; }

        public bool Enable_ElevApp { get; set; }
        public bool Enable_ZenteniaMobile_Montaggi { get; set; }
        public bool Enable_Store { get; set; }
        public bool Enable_Attendence { get; set; }
        public bool Enable_NFCWriter { get; set; }
        /// <summary>
        /// Raw image bytes, stored as a blob column.
        /// </summary>
        public byte[] Image { get; set; }
        [SQLite.Ignore]
        public List<Data.DataModel.Config> ParametriDitta { get; set; }
        public bool Enable_Supervisione { get; set; }
        public EnStatoUtente StatoUtente { get; set; }
        public ElevApp.Model.EnStatoPassword StatoPassword { get; set; }
        public DateTime? DataValidazioneUtente { get; set; }
        public bool Enable_LettureIdriche { get; set; }

        public string Ditta { get; set; }

    }
}
