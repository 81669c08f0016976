/*
 * Declares the WCF service contract that a device-side client calls for the Chiamata,
 * VisitaManutenzione, VisitaIspettiva, Riparazione, Partecipanti and Attivita workflows. The
 * interface holds no state or logic, and every operation returns a Results object built by the
 * implementing service. Records are addressed by repeated key groups: ditta, anno and numero for a
 * Chiamata; codImpianto, dataVisita and codTipoVisita for a visit; IdCommessa for a Riparazione;
 * datalavoro and numRigaLavoro for a work row. Each operation takes the device identifier as its
 * first parameter, and all but Set_Cambio_Impianto are marked as POST with a wrapped body.
 */
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.ElevApp.Services.Model;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using RenbeRex.AppMag.Model;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// WCF per la Cache Manutenzione/Riparazioni
    /// </summary>
    [ServiceContract]
    public interface IInterventiServices
    {
        #region Chiamata

        /// <summary>
        /// With WebMessageBodyStyle.Wrapped the request is one object whose members carry the
        /// parameter names exactly as declared, so casing such as IdRuolo, CreataDaPalmare or
        /// notificaMobile must match; the Results value comes back wrapped under the operation's
        /// Result member. Nullable values such as impiantoFermo, solleciti, the assegnazione dates
        /// and chiusuraData may be sent as null, while CreataDaPalmare and notificaMobile are plain
        /// bool and always carry true or false.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_NuovaChiamata_Salva(string deviceId, string idRisorsaCollegata, string ditta, string codiceImpianto, string richiedente, string richiedenteTelefono, string richiedenteNote, string IdRuolo, string idVoceApertura, string voceApertura, string descrizioneApertura, bool? impiantoFermo, string prioritaId, int? solleciti, string assegnazioneRisorsaId, string assegnazioneStatoAssegnazione, DateTime? assegnazioneData, DateTime? assegnazioneInizioInterventoStimato, string assegnazioneVisibilitaMobile, DateTime? assegnazioneVisibilitaMobileData, bool? chiamataSospesa, string noteSospensione, string emailNotifica, DateTime? chiusuraData, string chiusuraDescrizione, bool? chiamataInReperibilita, bool? chiamataAnnullataCliente, string chiusuraCodice, bool CreataDaPalmare, bool notificaMobile);

        /// <summary>
        /// Unlike most list calls, this one is keyed by user and the supervisore flag rather than
        /// idRisorsaCollegata and ditta; index and top page the result and dateLastUpdate is
        /// optional.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_ElencoChiamate(string deviceId, string user, bool supervisore, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate);

        /// <summary>
        /// Addresses the Chiamata only by ditta, anno and num, without the idRisorsaCollegata that
        /// Get_ChiamataDetail also requires; note the key member is num, not numero.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_Chiamata(string deviceId, string ditta, int anno, int num);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_ChiamataDetail(string deviceId, string idRisorsaCollegata, string ditta, int anno, int num);

        /// <summary>
        /// Takes only the device identifier, so nothing in the request narrows which visits are
        /// meant.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisiteManutenzioneInLoading(string deviceId);

        /// <summary>
        /// tipoLavori is a plain int and filter and filterType are free strings; dateLastUpdate may
        /// be null.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_Elenco_Lavori(string deviceId, string ditta, string filter, string filterType, int tipoLavori, DateTime? dateLastUpdate);

        /// <summary>
        /// The Chiamata state operations Inizia, Accetta, Riprendi, Sospendi, Restituisci and
        /// StampaRapportino all share the key idRisorsaCollegata, ditta, anno, numero, in that
        /// order.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_Inizia(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero);

        /// <summary>
        /// Here the company member is named SiglaDitta rather than ditta, so a wrapped body must
        /// use that name; only this full closure, not Chiamata_Termina_Partecipazione, carries
        /// codiceMagazzinoPerScaricoIntervento.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_Termina(string deviceId, string idRisorsaCollegata, string SiglaDitta, int anno, int numero, string descrizioneChiusura, string codiceMagazzinoPerScaricoIntervento);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_Termina_Partecipazione(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string descrizioneChiusura);

        /// <summary>
        /// Sospendi passes its text as note, while Chiamata_Restituisci names its text noteRifiuto;
        /// the member names differ even though both are a single string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_Sospendi(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string note);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_Accetta(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_Restituisci(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string noteRifiuto);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_StampaRapportino(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_Riprendi(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero);

        /// <summary>
        /// Carries the keys of a Chiamata (nullable annoChiamata, numChiamata), of a visit
        /// (codImpianto, dataVisita, codTipoVisita) and of a commessa (IdCommessa) in one
        /// signature; dataVisita is a string here, not a DateTime, so no date conversion happens
        /// during deserialization.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Supervisore_Assegna_Tecnico(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, string dataVisita, string codTipoVisita, string IdCommessa, string codTecnico);

        /// <summary>
        /// The bool arrivo is non-nullable, so every request selects one of its two cases
        /// explicitly.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_List_CondizioneImpianto(string deviceId, string idRisorsaCollegata, string ditta, bool arrivo);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_List_MotivazioneCondizioneImpianto(string deviceId, string idRisorsaCollegata, string ditta);

        /// <summary>
        /// This variant takes a documentId string in place of the byte[] firma of
        /// Chiamata_Firma_Aggiungi, so the signature image bytes do not travel in this request
        /// body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_Firma_Aggiungi_Asynk(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string firmatario, string documentId);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_UltimaVisitaIspettiva(string deviceId, string ditta, string codiceImpianto);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_List_VociApertura(string deviceId, string idRisorsaCollegata, string ditta);

        /// <summary>
        /// Receives the work as a whole Lavoro object plus the suggeriti flag, whereas the
        /// VisitaIspettiva work operations use FamigliaLavoro and the Chiamata ones take flat
        /// strings.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaManutenzione_Lavori_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string tipo, Lavoro lavoro, string note, bool suggeriti);

        /// <summary>
        /// A work row is identified by the pair datalavoro and numRigaLavoro, both int, in addition
        /// to the full visit key with a non-nullable dataVisita.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaManutenzione_Lavori_Elimina(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string tipo, int datalavoro, int numRigaLavoro);

        /// <summary>
        /// Uses the same row key as the delete call and then the replacement famiglia, descrSint,
        /// descrCompleta and note strings.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaManutenzione_Lavori_Salva(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string tipo, int datalavoro, int numRigaLavoro, string famiglia, string descrSint, string descrCompleta, string note);

        /// <summary>
        /// Unlike VisitaManutenzione_Lavori_Aggiungi, the work arrives as separate famiglia,
        /// descrSint, descrCompleta and note strings rather than a Lavoro object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_Lavori_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string famiglia, string descrSint, string descrCompleta, string note, bool suggeriti);

        /// <summary>
        /// After the row key this call also takes CodImpianto, with a capital C, which the other
        /// Chiamata work operations do not carry.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_Lavori_Elimina(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, int datalavoro, int numRigaLavoro, string CodImpianto);

        /// <summary>
        /// The Chiamata key is named chiamataAnno and chiamataNumero here instead of anno and
        /// numero, so wrapped bodies built for the other Chiamata calls need renamed members.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_Lavori_Salva(string deviceId, string idRisorsaCollegata, string ditta, int chiamataAnno, int chiamataNumero, int datalavoro, int numRigaLavoro, string famiglia, string descrSint, string descrCompleta, string note);

        /// <summary>
        /// The opening variant carries condizioneImpiantoCode together with motivazione and
        /// condizioneImpiantoDescrizione, while Chiamata_DescrizioneChiusura_Salva takes
        /// condizioneImpiantoNote instead.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_DescrizioneApertura_Salva(string deviceId, string idRisorsaCollegata, string ditta, int chiamataAnno, int chiamataNumero, string descrizioneApertura, string condizioneImpiantoCode, string motivazione, string condizioneImpiantoDescrizione);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_DescrizioneChiusura_Salva(string deviceId, string idRisorsaCollegata, string ditta, int chiamataAnno, int chiamataNumero, string descrizioneChiusura, string condizioneImpiantoCode, string condizioneImpiantoNote);

        /// <summary>
        /// The signature image travels inline as byte[] firma, which enlarges the request body
        /// compared with the _Asynk variant that sends only a documentId.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_Firma_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string firmatario, byte[] firma);

        /// <summary>
        /// Adding an attachment passes a documentId without content, whereas
        /// Chiamata_Allegati_Modifica sends the content as byte[] data.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_Allegati_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string note, string fileName, string documentId);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_Allegati_Lista(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero);

        /// <summary>
        /// The attachment id is a string and precedes anno and numero in this signature, an order
        /// that callers binding by position must follow.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_Allegati_Elimina(string deviceId, string idRisorsaCollegata, string ditta, string id, int anno, int numero);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Chiamata_Allegati_Modifica(string deviceId, string idRisorsaCollegata, string ditta, string id, int anno, int numero, string note, string fileName, byte[] data);


        #endregion

        #region VisitaManutenzione

        /// <summary>
        /// Get_VisiteManutenzione_Giro_Elenco and Get_VisiteManutenzione_Elenco take identical
        /// parameters, none of them ditta; the Cache_ counterparts of the Giro list add a trailing
        /// codiceImpianto.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_VisiteManutenzione_Giro_Elenco(string deviceId, string idRisorsaCollegata, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_VisiteManutenzione_Elenco(string deviceId, string idRisorsaCollegata, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_List_TipoVisitaManutenzione(string deviceId, string idRisorsaCollegata, string ditta);

        /// <summary>
        /// Takes ditta before idRisorsaCollegata, the reverse of Get_List_TipoVisitaManutenzione,
        /// as most VisitaIspettiva operations do.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_List_TipoVisitaIspettivacc(string deviceId, string ditta, string idRisorsaCollegata);

        /// <summary>
        /// Although declared in the VisitaManutenzione region, it is keyed by IdCommessa and names
        /// its company member Ditta and its document member idDocument rather than documentId.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_Riparazione_Firma_Aggiungi_Asynk(string deviceId, string Ditta, string idRisorsaCollegata, string IdCommessa, string firmatario, string idDocument);


        /// <summary>
        /// Creation takes no visit date; the tipo is passed both as idTipoVisita and as tipoVisita
        /// strings.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaManutenzione_NuovaVisita_Salva(string deviceId, string idRisorsaCollegata, string ditta, string codiceImpianto, string idTipoVisita, string tipoVisita);

        /// <summary>
        /// Here dataVisita is nullable and an extra idRiga string is accepted, unlike the state
        /// operations that require a DateTime.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_VisitaManutenzioneDetail(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime? dataVisita, string tipo, string idRiga);

        /// <summary>
        /// Unlike the other visit operations, Inizia locates the visit by IdCache int,
        /// IdRigaProgrammata, codImpianto and tipoVisita as int plus codTipoVisita, with no
        /// dataVisita.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaManutenzione_Inizia(string deviceId, string idRisorsaCollegata, string ditta, int IdCache, string IdRigaProgrammata, string codImpianto, int tipoVisita, string codTipoVisita);

        /// <summary>
        /// Terminating a visit, like terminating a Chiamata, carries
        /// codiceMagazzinoPerScaricoIntervento; VisitaManutenzione_Termina_Partecipazione does not.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaManutenzione_Termina(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita, string codiceMagazzinoPerScaricoIntervento);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaManutenzione_Sospendi(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita, string noteSospensione);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaManutenzione_Riprendi(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita);

        /// <summary>
        /// Sends the signature bytes inline; VisitaManutenzione_Firma_Aggiungi_Asynk takes
        /// idDocument instead.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaManutenzione_Firma_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita, string firmatario, byte[] firma);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaManutenzione_Allegati_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita, string note, string fileName, string documentId);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaManutenzione_Allegati_Lista(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita);

        /// <summary>
        /// The attachment id comes before the visit key here, while in
        /// VisitaManutenzione_Allegati_Modifica note precedes fileName before the data bytes.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaManutenzione_Allegati_Elimina(string deviceId, string idRisorsaCollegata, string ditta, string id, string codImpianto, DateTime dataVisita, string codTipoVisita);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaManutenzione_Allegati_Modifica(string deviceId, string idRisorsaCollegata, string ditta, string id, string codImpianto, DateTime dataVisita, string codTipoVisita, string note, string fileName, byte[] data);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaManutenzione_Termina_Partecipazione(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita);

        /// <summary>
        /// Same paging shape as the maintenance lists but with ditta present and placed before
        /// idRisorsaCollegata.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_VisitaIspettiva_Elenco(string deviceId, string ditta, string idRisorsaCollegata, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_VisitaIspettivaDetail(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime? dataVisita, string tipoVisita);

        /// <summary>
        /// Note the name VisitaIspettivaLavori_Aggiungi has no underscore between VisitaIspettiva
        /// and Lavori, unlike its Salva and Elimina siblings; the work arrives as FamigliaLavoro.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaIspettivaLavori_Aggiungi(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime dataVisita, string codTipoVisita, FamigliaLavoro lavoro, string note);

        /// <summary>
        /// Replaces the row identified by datalavoro and numRigaLavoro with the given
        /// FamigliaLavoro and note.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaIspettiva_Lavori_Salva(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime dataVisita, string codTipoVisita, int datalavoro, int numRigaLavoro, FamigliaLavoro lavoro, string note);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaIspettiva_Lavori_Elimina(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime dataVisita, string codTipoVisita, int datalavoro, int numRigaLavoro);

        /// <summary>
        /// The resource member is named IdRisorsa and the company ditta;
        /// Set_VisitaIspettiva_Termina names the company Ditta, so the two bodies are not
        /// interchangeable.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_VisitaIspettiva_Inizia(string deviceId, string ditta, string IdRisorsa, string CodiceImpianto, DateTime dataVisita, string tipoVisita);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_VisitaIspettiva_Termina(string deviceId, string Ditta, string IdRisorsa, string CodiceImpianto, DateTime dataVisita, string tipoVisita);

        /// <summary>
        /// Both CodiceIngegnere and NomeIngegnere are sent, so the name travels with the code; user
        /// is separate from idRisorsaCollegata and datavisita is nullable.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_Cambio_Ingegnere(string deviceId, string ditta, string IdRisorsaCollegata, string user, string codImpianto, DateTime? datavisita, string tipovisita, string CodiceIngegnere, string NomeIngegnere);

        /// <summary>
        /// The user member is spelled User here, and Ente is a single free string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_Cambio_Ente(string deviceId, string ditta, string idRisorsaCollegata, string User, string codImpianto, DateTime? dataVisita, string tipoVisita, string Ente);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaIspettiva_Allegati_Lista(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime dataVisita, string codTipoVisita);

        /// <summary>
        /// The prescription text travels as Testo; dataVisita is nullable in this call although the
        /// other VisitaIspettiva state calls require it.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_VisitaIspettiva_Prescrizioni_Salva(string deviceId, string ditta, string idRisorsaCollegata, string User, string CodImpianto, DateTime? dataVisita, string TipoVisita, string Testo);

        /// <summary>
        /// Mirrors VisitaManutenzione_NuovaVisita_Salva, with ditta moved before
        /// idRisorsaCollegata.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaIspettiva_NuovaVisita_Salva(string deviceId, string ditta, string idRisorsaCollegata, string codiceImpianto, string idTipoVisita, string tipoVisita);

        /// <summary>
        /// Sospendi and Riprendi spell the resource member IdRisora and the date datavisita, and
        /// those exact names are what wrapped requests must use.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_VisitaIspettiva_Sospendi(string deviceId, string ditta, string IdRisora, string CodiceImpianto, DateTime datavisita, string TipoVisita, string NoteSospensione);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_VisitaIspettiva_Riprendi(string deviceId, string ditta, string IdRisora, string CodiceImpianto, DateTime datavisita, string TipoVisita);

        /// <summary>
        /// Get_Elenco_Ingegnere and Get_Ente_Elenco take only deviceId and ditta.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_Elenco_Ingegnere(string deviceId, string ditta);

        /// <summary>
        /// Uses filename in lowercase and places it before note, the opposite order of
        /// VisitaManutenzione_Allegati_Aggiungi.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_VisitaIspettiva_Allegati_Aggiungi(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime datavisita, string codTipoVisita, string filename, string note, string documentId);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_VisitaIspettiva_Allegati_Elimina(string deviceId, string ditta, string idRisorsaCollegata, string id, string codImpianto, DateTime datavisita, string codTipoVisita);

        /// <summary>
        /// The device member is DeviceId with a capital D here, and fileName precedes note before
        /// the data bytes.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_VisitaIspettiva_Allegati_Modifica(string DeviceId, string ditta, string idRisorsaCollegata, string id, string codImpianto, DateTime datavisita, string codTipoVisita, string fileName, string note, byte[] data);

        [OperationContract]  
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_Ente_Elenco(string deviceId, string ditta);

        /// <summary>
        /// Esito is a non-nullable byte, so only values 0 to 255 can be sent.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_Cambio_Esito(string deviceId, string ditta, string idRisorsaCollegata, string User, string codImpianto, DateTime? dataVisita, string tipoVisita, byte Esito);


        #endregion

        #region Partecipanti

        /// <summary>
        /// The Partecipanti operations carry the Chiamata key as nullable ints alongside the visit
        /// key and IdCommessa, letting one signature address either kind of record.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Partecipanti_Lista( string deviceId, string idRisorsaCollegata, string ditta,int? annoChiamata,int? numChiamata,string codImpianto,DateTime? dataVisita,string codTipoVisita,string IdCommessa);

        /// <summary>
        /// Aggiungi and Rimuovi insert idRisorsaPartecipante between codTipoVisita and IdCommessa,
        /// so IdCommessa is last.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Partecipanti_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, DateTime? dataVisita, string codTipoVisita, string idRisorsaPartecipante,string IdCommessa);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Partecipanti_Rimuovi(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, DateTime? dataVisita, string codTipoVisita, string idRisorsaPartecipante,string IdCommessa);

        /// <summary>
        /// Ricerca takes exactly the same parameters as Partecipanti_Lista.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Partecipanti_Ricerca(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, DateTime? dataVisita, string codTipoVisita, string IdCommessa);
        #endregion

        #region Supervisore_Cache

        /// <summary>
        /// Uses the same combined key set as the Partecipanti calls, plus a trailing
        /// visualizzaTutti flag.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Supervisore_Tecnici_Elenco(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, DateTime? dataVisita, string codTipoVisita, string IdCommessa, bool visualizzaTutti);

        #endregion



        #region Riparazione 

        /// <summary>
        /// Here the row number numRigaLavoro is a string, not the int used by Chiamata and visit
        /// work rows, and IdRisorsa comes before ditta.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_Riparazione_Lavoro_Salva(string deviceId, string IdRisorsa, string ditta, string numRigaLavoro , FamigliaLavoro lavoro , string IdCommessa, string Note);

        /// <summary>
        /// Despite the Riparazione region, this call is keyed by a visit (codImpianto, dataVisita,
        /// codTipoVisita) and sends idDocument rather than bytes.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results VisitaManutenzione_Firma_Aggiungi_Asynk(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita, string firmatario, string idDocument);

        /// <summary>
        /// The row is named NumeroRiga here and is again a string, and a Note accompanies the
        /// deletion.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_Riparazione_Lavoro_Elimina(string deviceId, string IdRisorsa, string ditta, string NumeroRiga, string IdCommessa, string Note);

        /// <summary>
        /// Adding a Riparazione work row takes a Lavoro object, an IsTerminata flag and
        /// codiceMagazzinoPerScaricoIntervento in the same request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_Riparazione_Lavoro_Aggiungi(string deviceId, string ditta, string IdRisorsa, Lavoro lavoro, string IdCommessa, string Note, bool IsTerminata, string codiceMagazzinoPerScaricoIntervento);

        /// <summary>
        /// Creation takes no IdCommessa; the record is described by ditta, IdRisorsa,
        /// CodiceImpianto and a TipoDocumento string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_Riparazione_Creazione(string deviceId, string ditta, string IdRisorsa, string CodiceImpianto, string TipoDocumento);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_Riparazioni_Note_Aggiungi(string deviceId, string ditta, string IdCommessa, string idRisorsa, string Note);

        /// <summary>
        /// The parameter is the EnTipologiaDocumenti enum, so a value outside its members cannot be
        /// deserialized.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_ElencoTipologiaDocumenti_Riparazioni(string deviceId, EnTipologiaDocumenti tipologiaDocumenti);

        #endregion

        #region Cache Get_ElencoInterventi

       
        /// <summary>
        /// codImpianto sits between search and index, so positional callers cannot reuse the
        /// argument order of the other paged lists.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results StoricoInterventi_Lista( string deviceId, string idRisorsaCollegata, string typeSearch, string search, string codImpianto, int index, int top, DateTime? dateLastUpdate);

        /// <summary>
        /// The last-update member is spelled dataLastUpdate here, not dateLastUpdate, and the user
        /// is passed as userId.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Cache_Get_ElencoVisiteGiroAutomatico(string deviceId, string userId, DateTime? dataLastUpdate);

        /// <summary>
        /// supervisionate is a non-nullable bool placed after the nullable dateLastUpdate.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_ElencoRiparazioni(string deviceId, string idRisorsaCollegata, string ditta, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate,bool supervisionate);
        #endregion

        #region Riepilogo
        
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_RiparazioneDetail(string deviceId, string Ditta, string idCommessa, string IdRisorsaCollegata);

        /// <summary>
        /// DataVisita is an int? here rather than a DateTime, so requests must send a number; all
        /// key parts are nullable.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_TotaleArticoliSalvati(string deviceId, string ditta, int? Anno, int? NumeroChiamata, string IdCommessa, string CodiceImpianto,int? DataVisita, string TipoVisita);

        /// <summary>
        /// numeroChiamata precedes AnnoChiamata, reversing the year-then-number order used
        /// elsewhere.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Get_ElencoArticoli_Lavori(string deviceId,string ditta,string IdRisorsa,int? numeroChiamata,int? AnnoChiamata,int? DataVisita,string TipoVisita,string CodiceImpianto,  string IdCommessa);

        /// <summary>
        /// Articoli is serialized as an array of ArticoloLetto_ListItem; DataVisita is again an
        /// int? and the warehouse code accompanies the list.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_Interventi_MaterialiUtilizzati(string deviceId, string idRisorsaCollegata, string ditta, int? numeroChiamata, int? annoChiamata, int? DataVisita, string tipovisita, string CodiceImpianto, string IdCommessa, string codiceMagazzinoPerScaricoIntervento, List<ArticoloLetto_ListItem> Articoli);
        #endregion


        #region CACHE ATTIVITA


        /// <summary>
        /// The Attivita operations identify an activity by the codeAttivita string;
        /// Attivita_Modifica sends a whole AttivitaDetail instead.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Attivita_Inizia(string deviceId, string idRisorsaCollegata, string ditta, string codeAttivita);
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Attivita_Fine(string deviceId, string idRisorsaCollegata, string ditta, string codeAttivita);
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Attivita_Modifica(string deviceId, string idRisorsaCollegata, string ditta, AttivitaDetail attivita);
        /// <summary>
        /// Attivita_LastDetail and Attivita_Elenco take only the device, resource and company
        /// members.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Attivita_LastDetail(string deviceId, string idRisorsaCollegata, string ditta);
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Attivita_Elenco(string deviceId, string idRisorsaCollegata, string ditta);
        #endregion

        #region Cambio Impianto
       
        /// <summary>
        /// Unlike every other operation this one has no WebInvoke attribute, so its HTTP method and
        /// body style come from the endpoint's web behavior defaults; anno is an Int16? and the
        /// intervention kind is an EnTipologiaInterventi value.
        /// </summary>
        [OperationContract]
        Results Set_Cambio_Impianto(string deviceId, string ditta, string idRisorsaCollegata, string user, EnTipologiaInterventi Intervento, Int16? anno, int? numero, string CodiceImpianto,DateTime? dataVisita,string tipoVisita); 
        #endregion

        #region Visita Manutenzione Suggerimento

        /// <summary>
        /// The device member is spelled deviceID and the date Datavisita, which wrapped requests
        /// must match exactly.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_VisitaManutenzione_Suggerimento_Salva(string deviceID, string ditta, string codiceImpianto, DateTime Datavisita, string TipoVisita, string IdRisorsa, string User, string Suggerimento);

        #endregion

        #region CACHE
        /// <summary>
        /// Same parameters as Get_VisiteManutenzione_Giro_Elenco plus a trailing codiceImpianto
        /// string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Cache_Get_VisiteManutenzione_Giro_Elenco(string deviceId, string idRisorsaCollegata, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate, string codiceImpianto);

        /// <summary>
        /// Takes exactly the parameters of Get_VisiteManutenzione_Elenco, with no codiceImpianto.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Cache_Get_VisiteManutenzione_Elenco(string deviceId, string idRisorsaCollegata, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate);

        #endregion

        #region Termina Riparazioni

        /// <summary>
        /// The order is Ditta, IdCommessa, idRisorsaCollegata, then the warehouse code and
        /// CodiceImpianto.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_Riparazione_Termina(string deviceId, string Ditta, string IdCommessa, string idRisorsaCollegata, string codiceMagazzinoPerScaricoIntervento, string CodiceImpianto);

        /// <summary>
        /// Riprendi and Sospendi for a Riparazione carry no note text, unlike
        /// VisitaManutenzione_Sospendi.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_Riparazione_Riprendi(string deviceId, string Ditta, string IdCommessa, string idRisorsaCollegata);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_Riparazione_Sospendi(string deviceId, string Ditta, string IdCommessa, string idRisorsaCollegata);

        /// <summary>
        /// The name uses Riparazioni in the plural, and ditta here precedes idRisorsaCollegata and
        /// IdCommessa, unlike Set_Riparazione_Termina.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped)]
        Results Set_Riparazioni_Termina_Partecipazione(string deviceId, string ditta, string idRisorsaCollegata, string IdCommessa);

        #endregion

    }

}
