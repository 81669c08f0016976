/*
 * Holds the mobile application's configuration as one data contract record: audit fields, product
 * and visit-visibility settings, permissions for calls, visits and works, message switches for
 * call events, mail server settings, twenty byte flags and several EnMobileSetting values. It has
 * no logic and does not derive from ModelBase, so any rule these values drive is applied by the
 * code that reads them. Every property is a [DataMember], so all of them, PasswordPerInvioEMail
 * included, travel with the serialized object.
 */
using System;
using System.Runtime.Serialization;
using RenbeRex.Global.Model;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public class MobileSettings
    {
        /// <summary>
        /// Key is a Byte, so it takes only 0 to 255.
        /// </summary>
        [DataMember]
        public Byte Key { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// DateCreated and DateModified are nullable, so a record may carry neither.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> DateCreated { get; set; }
        [DataMember]
        public string ModifiedBy { get; set; }
        [DataMember]
        public Nullable<DateTime> DateModified { get; set; }

        /// <summary>
        /// These Byte settings hold 0 to 255 and are not enum-typed, so nothing in this class
        /// limits them to the values their reader expects.
        /// </summary>
        [DataMember]
        public Byte TipoProdottoMobile
        {
            get;
            set;
        }

        [DataMember]
        public Byte TipoVisibilitaVisite
        {
            get;
            set;
        }

        /// <summary>
        /// The Int16 day counts range from -32768 to 32767, and no setter rejects a negative value.
        /// </summary>
        [DataMember]
        public Int16 VisualizzaVisiteOrdinarieFinoAiProssimiXXXGiorni
        {
            get;
            set;
        }

        [DataMember]
        public Int16 VisualizzaVisitePeriodicheFinoAiProssimiXXXGiorni
        {
            get;
            set;
        }

        /// <summary>
        /// Two separate Byte settings whose names differ only in the order of XX and NN; setting
        /// one leaves the other unchanged.
        /// </summary>
        [DataMember]
        public Byte VisVisiteFinoFineXXMesiSuccAPartireDaNNGGPrimaDelPrimoMeseSucc
        {
            get;
            set;
        }

        [DataMember]
        public Byte VisVisiteFinoFineNNMesiSuccAPartireDaXXGGPrimaDelPrimoMeseSucc
        {
            get;
            set;
        }

        /// <summary>
        /// OrdinamentoVisite is a free string, and its format is not checked here.
        /// </summary>
        [DataMember]
        public String OrdinamentoVisite
        {
            get;
            set;
        }

        /// <summary>
        /// These cutoff dates are nullable, so null leaves a cutoff unset; nothing here reconciles
        /// them with the Int16 day counts above.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> VisualizzaVisiteOrdinarieFinoAl
        {
            get;
            set;
        }

        [DataMember]
        public Nullable<DateTime> VisualizzaVisitePeriodicheFinoAl
        {
            get;
            set;
        }

        /// <summary>
        /// Each Boolean switch is false in a new instance until it is loaded.
        /// </summary>
        [DataMember]
        public Boolean NonConsentireCreazioneChiamate
        {
            get;
            set;
        }

        [DataMember]
        public Boolean NonConsentireCreazioneAnagraficaLavori
        {
            get;
            set;
        }

        [DataMember]
        public Boolean ConsInsNumBollaLavServ
        {
            get;
            set;
        }

        [DataMember]
        public Boolean NonConsentireAggiunteAllaDescrizioneAperturaChiamata
        {
            get;
            set;
        }

        /// <summary>
        /// The seven InviaMessaggio switches are independent: each call event has its own flag, and
        /// none implies another.
        /// </summary>
        [DataMember]
        public Boolean InviaMessaggioAlTecnicoQuandoResponsabileAssegnaChiamata
        {
            get;
            set;
        }

        [DataMember]
        public Boolean InviaMessaggioAlResponsabileQuandoTecnicoAccettaChiamata
        {
            get;
            set;
        }

        [DataMember]
        public Boolean InviaMessaggioAlResponsabileQuandoTecnicoIniziaChiamata
        {
            get;
            set;
        }

        [DataMember]
        public Boolean InviaMessaggioAlResponsabileQuandoTecnicoSospendeChiamata
        {
            get;
            set;
        }

        [DataMember]
        public Boolean InviaMessaggioAlResponsabileQuandoTecnicoRiprendeChiamata
        {
            get;
            set;
        }

        [DataMember]
        public Boolean InviaMessaggioAlResponsabileQuandoTecnicoTerminaChiamata
        {
            get;
            set;
        }

        [DataMember]
        public Boolean InviaMessaggioAlResponsabileQuandoTecnicoRifiutaChiamata
        {
            get;
            set;
        }

        /// <summary>
        /// IndirizziEMailAggiuntiviSegnalazioneSmistamento is one string, so any several addresses
        /// it holds share a single value and are split, if at all, by its reader.
        /// </summary>
        [DataMember]
        public String IndirizziEMailAggiuntiviSegnalazioneSmistamento
        {
            get;
            set;
        }

        /// <summary>
        /// The SMTP settings are stored as given; PortaSMTPPerInvioEMail is a plain Int32 that
        /// nothing here validates.
        /// </summary>
        [DataMember]
        public String ServerSMTPPerInvioEMail
        {
            get;
            set;
        }

        [DataMember]
        public Int32 PortaSMTPPerInvioEMail
        {
            get;
            set;
        }

        [DataMember]
        public String UserPerInvioEMail
        {
            get;
            set;
        }

        [DataMember]
        public String PasswordPerInvioEMail
        {
            get;
            set;
        }

        /// <summary>
        /// This free caption string sits beside the switch
        /// NonConsentireAggiunteAllaDescrizioneAperturaChiamata; nothing here ties the two
        /// together.
        /// </summary>
        [DataMember]
        public String DidascaliaPerAggiuntaAllaDescrizioneAperturaChiamata
        {
            get;
            set;
        }

        [DataMember]
        public Boolean ConsentiEsecuzioneContemporaneaVisiteManutenzione
        {
            get;
            set;
        }

        /// <summary>
        /// Flag01 to Flag20 are twenty generic Byte slots of 0 to 255 each, with no meaning fixed
        /// by this class.
        /// </summary>
        [DataMember]
        public Byte Flag01
        {
            get;
            set;
        }

        [DataMember]
        public Byte Flag02
        {
            get;
            set;
        }

        [DataMember]
        public Byte Flag03
        {
            get;
            set;
        }

        [DataMember]
        public Byte Flag04
        {
            get;
            set;
        }

        [DataMember]
        public Byte Flag05
        {
            get;
            set;
        }

        [DataMember]
        public Byte Flag06
        {
            get;
            set;
        }

        [DataMember]
        public Byte Flag07
        {
            get;
            set;
        }

        [DataMember]
        public Byte Flag08
        {
            get;
            set;
        }

        [DataMember]
        public Byte Flag09
        {
            get;
            set;
        }

        [DataMember]
        public Byte Flag10
        {
            get;
            set;
        }

        [DataMember]
        public Byte Flag11
        {
            get;
            set;
        }

        [DataMember]
        public Byte Flag12
        {
            get;
            set;
        }

        [DataMember]
        public Byte Flag13
        {
            get;
            set;
        }

        [DataMember]
        public Byte Flag14
        {
            get;
            set;
        }

        [DataMember]
        public Byte Flag15
        {
            get;
            set;
        }

		[DataMember]
		public Byte Flag16
		{
			get;
			set;
		}

		[DataMember]
		public Byte Flag17
		{
			get;
			set;
		}

		[DataMember]
		public Byte Flag18
		{
			get;
			set;
		}

		[DataMember]
		public Byte Flag19
		{
			get;
			set;
		}

        [DataMember]
		public Byte Flag20
		{
			get;
			set;
		}

        /// <summary>
        /// PrcCreated and PrcModified are strings stored beside the audit fields, and this class
        /// does not fill them.
        /// </summary>
        [DataMember]
		public String PrcCreated
		{
			get;
			set;
		}

		[DataMember]
		public String PrcModified
		{
			get;
			set;
		}

        /// <summary>
        /// Indica se è consentito la creazione di visite
        /// </summary>
        [DataMember]
        public bool NonConsentireCreazioneVisite
        {
            get;
            set;
        }


        [DataMember]
        public bool ConsentiChiusureChiamateSenzaLavori
        {
            get;
            set;
        }

        /// <summary>
        /// These six settings are typed EnMobileSetting rather than bool, so each holds a value of
        /// that enum instead of a true or false switch.
        /// </summary>
        [DataMember]
        public EnMobileSetting ChiamataInserimentoCondizioneAllArrivo
        {
            get;
            set;
        }

        [DataMember]
        public EnMobileSetting ChiamataInserimentoMotivazione
        {
            get;
            set;
        }

        [DataMember]
        public EnMobileSetting ChiamataInserimentoCondizioneAllUscita
        {
            get;
            set;
        }

        [DataMember]
        public EnMobileSetting ChiamataInserimentoDescrizioneApertura
        {
            get;
            set;
        }

        [DataMember]
        public EnMobileSetting ChiamataInserimentoDescrizioneChiusura
        {
            get;
            set;
        }

        [DataMember]
        public EnMobileSetting AcquisizioneFirmaObbligatoria
        {
            get;
            set;
        }

        /// <summary>
        /// Indica se è consentito l'assegnazione di chiamate
        /// </summary>
        [DataMember]
        public bool ConsentiAssegnazioneChiamate
        {
            get;
            set;
        }

        /// <summary>
        /// Indica se è il backoffice genera automaticamente il giro manutenzione del cliente al cambio dello stato della chiamata
        /// </summary>
        [DataMember]
        public bool GiroManutenzioneAutomatico
        {
            get;
            set;
        }
    }
}
