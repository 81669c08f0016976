/*
 * Gives callers one object through which they invoke the operations of the InterventiServices
 * contract, built from a base URL and a ServiceCredential. The constructor passes the full
 * endpoint address to the base class and then calls Open. Open replaces the ChannelFactory, opens
 * the base, stores a fresh channel in the client field and raises Opened. Almost every operation
 * method repeats Open and then forwards its own arguments, in order, to the contract operation of
 * the same name, so the client field is shared state that each call overwrites. The Results value
 * comes straight back from the channel.
 */
using RenbeRex.AppMag.Model;
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using RenbeRex.ZenteniaMobile.Model;
using RenbeRex.Global.Model;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    /// <summary>
    /// Client-side proxy for the InterventiServices endpoint. Every public operation first calls
    /// Open(), which builds a new channel factory and channel, and then forwards its arguments to
    /// the service unchanged. The Results object the service returns is handed back as it comes,
    /// with no checks or translation here.
    /// </summary>
    public class InterventiClient : ClientBase, IInterventiServices
    {
        /// <summary>
        /// The channel used by every forwarding method. Open() replaces it on each call, so it
        /// always refers to the channel created most recently.
        /// </summary>
        private IInterventiServices client;

        /// <summary>
        /// Raised at the end of every Open(), which means once per forwarded call and once during
        /// construction. Subscribers added after the constructor has run miss that first raise,
        /// because the event has no handlers yet when the constructor calls Open().
        /// </summary>
        public event DelegateOpened Opened;

        /// <summary>
        /// The service address is the plain concatenation of urlServiceWcf and
        /// "/InterventiServices.svc", with no trimming. urlServiceWcf is therefore expected without
        /// a trailing slash, because a value ending in "/" produces "//InterventiServices.svc". The
        /// credential goes to the base constructor as given.
        /// </summary>
        public InterventiClient(string urlServiceWcf, ServiceCredential Credential) : base(urlServiceWcf + "/InterventiServices.svc", Credential)
        {
            // Opens a channel right away, so a bad endpoint or bad credentials fail in the
            // constructor and not on the first call.
            Open();
        }

        /// <summary>
        /// Takes the three-argument prefix deviceId, idRisorsaCollegata, ditta that recurs across
        /// most operations here. For this operation it is the whole argument list, and it is
        /// forwarded in the order received.
        /// </summary>
        public Results Attivita_Elenco(string deviceId, string idRisorsaCollegata, string ditta)
        {
            // Each operation reopens the channel before it forwards. A channel that faulted on an
            // earlier call is therefore replaced and not reused. Service faults and communication
            // errors raised by the call are passed to the caller without being caught here.
            Open();
            // The channel used here is the one the Open call just above stored in client, not the
            // one built by the constructor. If Open throws, or an Opened handler throws, execution
            // never reaches this line and nothing is sent.
            return client.Attivita_Elenco(deviceId, idRisorsaCollegata, ditta);
        }

        /// <summary>
        /// The enum is written with its full namespace, so the compiler resolves
        /// EnTipologiaDocumenti there whatever the other model namespaces imported at the top
        /// contain. Only deviceId and this value are sent, with no ditta or idRisorsaCollegata.
        /// </summary>
        public Results Get_ElencoTipologiaDocumenti_Riparazioni(string deviceId, RenbeRex.ZenteniaMobile.Model.EnTipologiaDocumenti tipologiaDocumenti)
        {
            Open();
            return client.Get_ElencoTipologiaDocumenti_Riparazioni(deviceId, tipologiaDocumenti);
        }

        /// <summary>
        /// Attivita_Fine and Attivita_Inizia take the same four arguments. Compared with
        /// Attivita_Elenco they add only codeAttivita, which is forwarded last.
        /// </summary>
        public Results Attivita_Fine(string deviceId, string idRisorsaCollegata, string ditta, string codeAttivita)
        {
            Open();
            return client.Attivita_Fine(deviceId, idRisorsaCollegata, ditta, codeAttivita);
        }

        /// <summary>
        /// This has the same argument list as Attivita_Fine. The two differ only in the contract
        /// operation they reach, so callers choose between them by method name alone.
        /// </summary>
        public Results Attivita_Inizia(string deviceId, string idRisorsaCollegata, string ditta, string codeAttivita)
        {
            Open();
            return client.Attivita_Inizia(deviceId, idRisorsaCollegata, ditta, codeAttivita);
        }

        /// <summary>
        /// This has the same three-argument prefix as Attivita_Elenco and adds nothing to it.
        /// </summary>
        public Results Attivita_LastDetail(string deviceId, string idRisorsaCollegata, string ditta) 
        {
            Open();
            return client.Attivita_LastDetail(deviceId, idRisorsaCollegata, ditta);
        }

        /// <summary>
        /// The AttivitaDetail object is passed to the channel as one argument. No null check or
        /// field validation happens on this side, so whatever the caller builds is what the channel
        /// receives.
        /// </summary>
        public Results Attivita_Modifica(string deviceId, string idRisorsaCollegata, string ditta, AttivitaDetail attivita)
        {
            Open();
            return client.Attivita_Modifica(deviceId, idRisorsaCollegata, ditta, attivita);
        }

        /// <summary>
        /// From here on the Chiamata_ operations add anno and numero as two ints after the
        /// three-argument prefix, in that order. No range check is made, so values such as 0 or
        /// negatives reach the channel unchanged.
        /// </summary>
        public Results Chiamata_Accetta(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero)
        {
            Open();
            return client.Chiamata_Accetta(deviceId, idRisorsaCollegata, ditta, anno, numero);
        }

        /// <summary>
        /// The attachment is referenced by documentId and not sent as bytes.
        /// Chiamata_Allegati_Modifica is the variant that carries the file content in data.
        /// </summary>
        public Results Chiamata_Allegati_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string note, string fileName, string documentId)
        {
            Open();
            return client.Chiamata_Allegati_Aggiungi(deviceId, idRisorsaCollegata, ditta, anno, numero, note, fileName, documentId);
        }

        /// <summary>
        /// The attachment id comes before anno and numero here. In Chiamata_Allegati_Aggiungi the
        /// identifying documentId comes last instead, so the two methods cannot share a call
        /// pattern.
        /// </summary>
        public Results Chiamata_Allegati_Elimina(string deviceId, string idRisorsaCollegata, string ditta, string id, int anno, int numero)
        {
            Open();
            return client.Chiamata_Allegati_Elimina(deviceId, idRisorsaCollegata, ditta, id, anno, numero);
        }

        /// <summary>
        /// This has the same five-argument shape as Chiamata_Accetta and returns whatever Results
        /// the channel produces.
        /// </summary>
        public Results Chiamata_Allegati_Lista(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero)
        {
            Open();
            return client.Chiamata_Allegati_Lista(deviceId, idRisorsaCollegata, ditta, anno, numero);
        }

        /// <summary>
        /// The array is handed to the channel call as the same reference the caller passed. No copy
        /// is made, and there is no check for null or zero length. The attachment id precedes anno
        /// and numero, as in Chiamata_Allegati_Elimina.
        /// </summary>
        public Results Chiamata_Allegati_Modifica(string deviceId, string idRisorsaCollegata, string ditta, string id, int anno, int numero, string note, string fileName, byte[] data)
        {
            Open();
            return client.Chiamata_Allegati_Modifica(deviceId, idRisorsaCollegata, ditta, id, anno, numero, note, fileName, data);
        }

        /// <summary>
        /// This takes chiamataAnno and chiamataNumero in place of anno and numero. The four
        /// trailing arguments are all strings and are matched only by position:
        /// descrizioneApertura, condizioneImpiantoCode, motivazione, condizioneImpiantoDescrizione.
        /// </summary>
        public Results Chiamata_DescrizioneApertura_Salva(string deviceId, string idRisorsaCollegata, string ditta, int chiamataAnno, int chiamataNumero, string descrizioneApertura, string condizioneImpiantoCode, string motivazione, string condizioneImpiantoDescrizione)
        {
            Open();
            return client.Chiamata_DescrizioneApertura_Salva(deviceId, idRisorsaCollegata, ditta, chiamataAnno, chiamataNumero, descrizioneApertura, condizioneImpiantoCode, motivazione, condizioneImpiantoDescrizione);
        }

        /// <summary>
        /// This is the closing counterpart of Chiamata_DescrizioneApertura_Salva. It has no
        /// motivazione, and it ends with condizioneImpiantoNote where the opening variant ends with
        /// condizioneImpiantoDescrizione.
        /// </summary>
        public Results Chiamata_DescrizioneChiusura_Salva(string deviceId, string idRisorsaCollegata, string ditta, int chiamataAnno, int chiamataNumero, string descrizioneChiusura, string condizioneImpiantoCode, string condizioneImpiantoNote)
        {
            Open();
            return client.Chiamata_DescrizioneChiusura_Salva(deviceId, idRisorsaCollegata, ditta, chiamataAnno, chiamataNumero, descrizioneChiusura, condizioneImpiantoCode, condizioneImpiantoNote);
        }

        /// <summary>
        /// firmatario precedes the signature bytes. The firma array is forwarded by reference, with
        /// no null or length check on this side.
        /// </summary>
        public Results Chiamata_Firma_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string firmatario, byte[] firma)
        {
            Open();
            return client.Chiamata_Firma_Aggiungi(deviceId, idRisorsaCollegata, ditta, anno, numero, firmatario, firma);
        }

        /// <summary>
        /// Unlike Chiamata_Firma_Aggiungi, which sends the signature bytes inline, this variant
        /// passes only a document id. The signature content is expected to be already known to the
        /// service under that id.
        /// </summary>
        public Results Chiamata_Firma_Aggiungi_Asynk(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string firmatario, string idDocument)
        {
            Open();
            return client.Chiamata_Firma_Aggiungi_Asynk(deviceId, idRisorsaCollegata, ditta, anno, numero, firmatario, idDocument);
        }

        /// <summary>
        /// This has the same five-argument shape as Chiamata_Accetta, with anno and numero after
        /// the prefix.
        /// </summary>
        public Results Chiamata_Inizia(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero)
        {
            Open();
            return client.Chiamata_Inizia(deviceId, idRisorsaCollegata, ditta, anno, numero);
        }

        /// <summary>
        /// The four strings famiglia, descrSint, descrCompleta and note are followed by the
        /// suggeriti flag. No row number is sent, whereas Chiamata_Lavori_Salva and
        /// Chiamata_Lavori_Elimina address an existing row through datalavoro and numRigaLavoro.
        /// </summary>
        public Results Chiamata_Lavori_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string famiglia, string descrSint, string descrCompleta, string note, bool suggeriti)
        {
            Open();
            return client.Chiamata_Lavori_Aggiungi(deviceId, idRisorsaCollegata, ditta, anno, numero, famiglia, descrSint, descrCompleta, note, suggeriti);
        }

        /// <summary>
        /// datalavoro is an int, not a DateTime, and together with numRigaLavoro it selects the
        /// row. CodImpianto is forwarded last and has no counterpart in Chiamata_Lavori_Salva.
        /// </summary>
        public Results Chiamata_Lavori_Elimina(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, int datalavoro, int numRigaLavoro, string CodImpianto)
        {
            Open();
            return client.Chiamata_Lavori_Elimina(deviceId, idRisorsaCollegata, ditta, anno, numero, datalavoro, numRigaLavoro, CodImpianto);
        }

        /// <summary>
        /// This combines the row keys of Chiamata_Lavori_Elimina with the text fields of
        /// Chiamata_Lavori_Aggiungi, and it has no suggeriti flag. The year and number are named
        /// chiamataAnno and chiamataNumero here.
        /// </summary>
        public Results Chiamata_Lavori_Salva(string deviceId, string idRisorsaCollegata, string ditta, int chiamataAnno, int chiamataNumero, int datalavoro, int numRigaLavoro, string famiglia, string descrSint, string descrCompleta, string note)
        {
            Open();
            return client.Chiamata_Lavori_Salva(deviceId, idRisorsaCollegata, ditta, chiamataAnno, chiamataNumero, datalavoro, numRigaLavoro, famiglia, descrSint, descrCompleta, note);
        }

        /// <summary>
        /// Every argument is forwarded positionally, and the service contract defines their order.
        /// Many neighbouring parameters share a type, such as string or DateTime?, so swapping two
        /// of them still compiles but sends values to the wrong fields. Nullable arguments are
        /// passed through as null and are not replaced with defaults.
        /// </summary>
        public Results Chiamata_NuovaChiamata_Salva(string deviceId, string idRisorsaCollegata, string ditta, string codiceImpianto, string richiedente, string richiedenteTelefono, string richiedenteNote, string IdRuolo, string idVoceApertura, string voceApertura, string descrizioneApertura, bool? impiantoFermo, string prioritaId, int? solleciti, string assegnazioneRisorsaId, string assegnazioneStatoAssegnazione, DateTime? assegnazioneData, DateTime? assegnazioneInizioInterventoStimato, string assegnazioneVisibilitaMobile, DateTime? assegnazioneVisibilitaMobileData, bool? chiamataSospesa, string noteSospensione, string emailNotifica, DateTime? chiusuraData, string chiusuraDescrizione, bool? chiamataInReperibilita, bool? chiamataAnnullataCliente, string chiusuraCodice, bool CreataDaPalmare, bool notificaMobile)
        {
            Open();
            // The call spans two lines. The break falls after assegnazioneStatoAssegnazione, and
            // the second line starts with assegnazioneData, so the thirty arguments stay in
            // declaration order. No anno and numero pair is sent, unlike the other Chiamata_
            // operations. CreataDaPalmare and notificaMobile are the only plain bools, so they
            // cannot be null, while impiantoFermo, chiamataSospesa and the other bool? arguments
            // can.
            return client.Chiamata_NuovaChiamata_Salva(deviceId, idRisorsaCollegata, ditta, codiceImpianto, richiedente, richiedenteTelefono, richiedenteNote, IdRuolo, idVoceApertura, voceApertura, descrizioneApertura, impiantoFermo, prioritaId, solleciti, assegnazioneRisorsaId, assegnazioneStatoAssegnazione,
                assegnazioneData, assegnazioneInizioInterventoStimato, assegnazioneVisibilitaMobile, assegnazioneVisibilitaMobileData, chiamataSospesa, noteSospensione, emailNotifica, chiusuraData, chiusuraDescrizione, chiamataInReperibilita, chiamataAnnullataCliente, chiusuraCodice, CreataDaPalmare, notificaMobile);
        }

        /// <summary>
        /// This has the same five-argument shape as Chiamata_Accetta plus noteRifiuto, which is the
        /// last argument.
        /// </summary>
        public Results Chiamata_Restituisci(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string noteRifiuto)
        {
            Open();
            return client.Chiamata_Restituisci(deviceId, idRisorsaCollegata, ditta, anno, numero, noteRifiuto);
        }

        /// <summary>
        /// This has the same argument list as Chiamata_Inizia, and the result is returned as the
        /// channel gives it.
        /// </summary>
        public Results Chiamata_Riprendi(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero)
        {
            Open();
            return client.Chiamata_Riprendi(deviceId, idRisorsaCollegata, ditta, anno, numero);
        }

        /// <summary>
        /// The shape is the same as Chiamata_Restituisci, with note in the last position.
        /// </summary>
        public Results Chiamata_Sospendi(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string note)
        {
            Open();
            return client.Chiamata_Sospendi(deviceId, idRisorsaCollegata, ditta, anno, numero, note);
        }

        /// <summary>
        /// The shape is the same five arguments as Chiamata_Accetta. Whatever the service puts in
        /// Results is returned without inspection.
        /// </summary>
        public Results Chiamata_StampaRapportino(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero)
        {
            Open();
            return client.Chiamata_StampaRapportino(deviceId, idRisorsaCollegata, ditta, anno, numero);
        }

        /// <summary>
        /// The company argument is named SiglaDitta here, but it sits in the same third position
        /// that ditta holds elsewhere. codiceMagazzinoPerScaricoIntervento follows
        /// descrizioneChiusura, and Chiamata_Termina_Partecipazione takes the same list without it.
        /// </summary>
        public Results Chiamata_Termina(string deviceId, string idRisorsaCollegata, string SiglaDitta, int anno, int numero, string descrizioneChiusura, string codiceMagazzinoPerScaricoIntervento)
        {
            Open();
            return client.Chiamata_Termina(deviceId, idRisorsaCollegata, SiglaDitta, anno, numero, descrizioneChiusura, codiceMagazzinoPerScaricoIntervento);
        }

        public Results Chiamata_Termina_Partecipazione(string deviceId, string idRisorsaCollegata, string ditta, int anno, int numero, string descrizioneChiusura)
        {
            Open();
            return client.Chiamata_Termina_Partecipazione(deviceId, idRisorsaCollegata, ditta, anno, numero, descrizioneChiusura);
        }

        /// <summary>
        /// Unlike Get_ChiamataDetail, this sends no idRisorsaCollegata and names the number num.
        /// Only deviceId, ditta, anno and num are forwarded, in that order.
        /// </summary>
        public Results Get_Chiamata(string deviceId, string ditta, int anno, int num) 
        {
            Open();
            return client.Get_Chiamata(deviceId, ditta, anno, num);
        }

        /// <summary>
        /// This takes the full prefix plus anno and num. It differs from Get_Chiamata only by
        /// adding idRisorsaCollegata in second position.
        /// </summary>
        public Results Get_ChiamataDetail(string deviceId, string idRisorsaCollegata, string ditta, int anno, int num)
        {
            Open();
            return client.Get_ChiamataDetail(deviceId, idRisorsaCollegata, ditta, anno, num);
        }

        /// <summary>
        /// The index and top arguments are forwarded untouched for the service to page the results.
        /// A null dateLastUpdate is passed through as null.
        /// </summary>
        public Results Get_ElencoChiamate(string deviceId, string user, bool supervisore, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate)
        {
            Open();
            return client.Get_ElencoChiamate(deviceId, user, supervisore, typeSearch, search, index, top, dateLastUpdate);
        }

        /// <summary>
        /// This uses the same index and top paging pair as Get_ElencoChiamate, but it is scoped by
        /// idRisorsaCollegata and ditta in place of user and supervisore. supervisionate is
        /// forwarded last.
        /// </summary>
        public Results Get_ElencoRiparazioni(string deviceId, string idRisorsaCollegata, string ditta, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate, bool supervisionate)
        {
            Open();
            return client.Get_ElencoRiparazioni(deviceId, idRisorsaCollegata, ditta, typeSearch, search, index, top, dateLastUpdate, supervisionate);
        }

        /// <summary>
        /// filter comes before filterType here, whereas the other list methods put typeSearch
        /// before search. tipoLavori is an int and dateLastUpdate may be null.
        /// </summary>
        public Results Get_Elenco_Lavori(string deviceId, string ditta, string filter, string filterType, int tipoLavori, DateTime? dateLastUpdate)
        {
            Open();
            return client.Get_Elenco_Lavori(deviceId, ditta, filter, filterType, tipoLavori, dateLastUpdate);
        }

        /// <summary>
        /// numeroChiamata comes before AnnoChiamata here, the reverse of the anno, numero order in
        /// the Chiamata_ methods. Both are int?, so swapping them still compiles. DataVisita is an
        /// int? here and not a DateTime?.
        /// </summary>
        public Results Get_ElencoArticoli_Lavori(string deviceId, string ditta, string IdRisorsa, int? numeroChiamata, int? AnnoChiamata, int? DataVisita, string TipoVisita, string CodiceImpianto, string IdCommessa)
        {
            Open();
            return client.Get_ElencoArticoli_Lavori(deviceId, ditta, IdRisorsa, numeroChiamata, AnnoChiamata, DataVisita, TipoVisita, CodiceImpianto, IdCommessa);
        }

        /// <summary>
        /// Anno precedes NumeroChiamata here, the opposite order from Get_ElencoArticoli_Lavori,
        /// and IdCommessa comes before CodiceImpianto. Callers that move between the two methods
        /// must reorder their arguments.
        /// </summary>
        public Results Get_TotaleArticoliSalvati(string deviceId, string Ditta, int? Anno, int? NumeroChiamata, string IdCommessa, string CodiceImpianto, int? DataVisita, string TipoVisita)
        {
            Open();
            return client.Get_TotaleArticoliSalvati(deviceId, Ditta, Anno, NumeroChiamata, IdCommessa, CodiceImpianto, DataVisita, TipoVisita);
        }

        /// <summary>
        /// arrivo is the only argument beyond the three-argument prefix, and it is a plain bool
        /// that cannot be null.
        /// </summary>
        public Results Get_List_CondizioneImpianto(string deviceId, string idRisorsaCollegata, string ditta, bool arrivo) 
        {
            Open();
            return client.Get_List_CondizioneImpianto(deviceId, idRisorsaCollegata, ditta, arrivo);
        }

        public Results Get_List_MotivazioneCondizioneImpianto(string deviceId, string idRisorsaCollegata, string ditta) 
        {
            Open();
            return client.Get_List_MotivazioneCondizioneImpianto(deviceId, idRisorsaCollegata, ditta);
        }

        /// <summary>
        /// No idRisorsaCollegata is sent, only deviceId, ditta and codiceImpianto.
        /// </summary>
        public Results Get_UltimaVisitaIspettiva(string deviceId, string ditta, string codiceImpianto) 
        {
            Open();
            return client.Get_UltimaVisitaIspettiva(deviceId, ditta, codiceImpianto);
        }

        public Results Get_List_TipoVisitaManutenzione(string deviceId, string idRisorsaCollegata, string ditta)
        {
            Open();
            return client.Get_List_TipoVisitaManutenzione(deviceId, idRisorsaCollegata, ditta);
        }

        public Results Get_List_VociApertura(string deviceId, string idRisorsaCollegata, string ditta)
        {
            Open();
            return client.Get_List_VociApertura(deviceId, idRisorsaCollegata, ditta);
        }

        /// <summary>
        /// dataVisita is a DateTime? and may be null. tipo and idRiga follow it as strings, with
        /// idRiga last.
        /// </summary>
        public Results Get_VisitaManutenzioneDetail(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime? dataVisita, string tipo, string idRiga) 
        {
            Open();
            return client.Get_VisitaManutenzioneDetail(deviceId, idRisorsaCollegata, ditta, codImpianto, dataVisita, tipo, idRiga);
        }

        /// <summary>
        /// This has the same paging arguments as Get_ElencoChiamate. Here the list is scoped by
        /// idRisorsaCollegata, and no company argument is sent.
        /// </summary>
        public Results Get_VisiteManutenzione_Elenco(string deviceId, string idRisorsaCollegata, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate) 
        {
            Open();
            return client.Get_VisiteManutenzione_Elenco(deviceId, idRisorsaCollegata, typeSearch, search, index, top, dateLastUpdate);
        }

        /// <summary>
        /// This takes the same arguments, in the same order, as Get_VisiteManutenzione_Elenco. The
        /// two differ only in the contract operation called.
        /// </summary>
        public Results Get_VisiteManutenzione_Giro_Elenco(string deviceId, string idRisorsaCollegata, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate) 
        {
            Open();
            return client.Get_VisiteManutenzione_Giro_Elenco(deviceId, idRisorsaCollegata, typeSearch, search, index, top, dateLastUpdate);
        }

        /// <summary>
        /// This takes the same arguments as Get_VisiteManutenzione_Giro_Elenco, plus
        /// codiceImpianto, which is forwarded as the last argument.
        /// </summary>
        public Results Cache_Get_VisiteManutenzione_Giro_Elenco(string deviceId, string idRisorsaCollegata, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate, string codiceImpianto)
        {
            Open();
            return client.Cache_Get_VisiteManutenzione_Giro_Elenco(deviceId, idRisorsaCollegata, typeSearch, search, index, top, dateLastUpdate, codiceImpianto);
        }

        /// <summary>
        /// Datavisita is a non-nullable DateTime, so a caller cannot send null for it here, unlike
        /// most visit-date arguments in the Get_ methods. The parameter is named deviceID with a
        /// capital D, but it sits in the usual first position.
        /// </summary>
        public Results Set_VisitaManutenzione_Suggerimento_Salva(string deviceID, string ditta, string codiceImpianto, DateTime Datavisita, string TipoVisita, string IdRisorsa, string User, string Suggerimento)
        {
            Open();
            return client.Set_VisitaManutenzione_Suggerimento_Salva(deviceID, ditta, codiceImpianto, Datavisita, TipoVisita, IdRisorsa, User, Suggerimento);
        }

        /// <summary>
        /// Only deviceId, userId and dataLastUpdate are sent, and the date may be null.
        /// </summary>
        public Results Cache_Get_ElencoVisiteGiroAutomatico(string deviceId, string userId, DateTime? dataLastUpdate)
        {
            Open();
            return client.Cache_Get_ElencoVisiteGiroAutomatico(deviceId, userId, dataLastUpdate);
        }

        /// <summary>
        /// Rebuilds the WCF plumbing in a fixed order. First a new ChannelFactory is created from
        /// the inherited Binding and Endpoint. Then the base class opens, the handlers are
        /// attached, and a channel is created. The Opened event is raised only after the new
        /// channel is stored in client, so a handler can already make calls through this proxy.
        /// </summary>
        public void Open()
        {
            // A new factory is created on every call, so binding or endpoint changes made on the
            // base class take effect at the next Open().
            this.ChannelFactory = new ChannelFactory<IInterventiServices>(Binding, Endpoint);
            // This runs after the new factory has been assigned and before the handlers below are
            // attached. If it throws, client still holds the channel from the previous Open, and
            // Opened is not raised.
            base.Open();
            // These handlers are attached to the factory that was just created, so each factory
            // gets one subscription of each. Both handlers have empty bodies, so they have no
            // effect.
            ((ChannelFactory<IInterventiServices>)this.ChannelFactory).Faulted += InterventiClient_Faulted;
            ((ChannelFactory<IInterventiServices>)this.ChannelFactory).Opened += InterventiClient_Opened;

            // The cast is needed because the ChannelFactory property is not typed as the generic
            // factory. CreateChannel is exposed only on ChannelFactory<IInterventiServices>, so it
            // could not be called without the cast.
            client = ((ChannelFactory<IInterventiServices>)this.ChannelFactory).CreateChannel();

            // This null check skips the raise when nobody has subscribed. This is always the case
            // during construction, because the constructor calls Open().
            if (Opened != null)
                Opened();
        }

        /// <summary>
        /// The (object, EventArgs) signature is what allows this method to be added to the
        /// factory's Opened event in Open.
        /// </summary>
        private void InterventiClient_Opened(object sender, System.EventArgs e)
        {

        }

        private void InterventiClient_Faulted(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// ditta comes before idRisorsaCollegata here, the reverse of most operations in this
        /// class. The Set_Cambio_ methods share this order up to tipoVisita and differ in their
        /// trailing values, here a single Ente string.
        /// </summary>
        public Results Set_Cambio_Ente(string deviceId, string ditta, string idRisorsaCollegata, string User, string codImpianto, DateTime? dataVisita, string tipoVisita, string Ente)
        {
            Open();
            return client.Set_Cambio_Ente(deviceId, ditta, idRisorsaCollegata, User, codImpianto, dataVisita, tipoVisita, Ente);
        }

        /// <summary>
        /// This has the same leading order as Set_Cambio_Ente. Two trailing strings follow,
        /// CodiceIngegnere and then NomeIngegnere, matched only by position.
        /// </summary>
        public Results Set_Cambio_Ingegnere(string deviceId, string ditta, string IdRisorsaCollegata, string user, string codImpianto, DateTime? datavisita, string tipovisita, string CodiceIngegnere, string NomeIngegnere)
        {
            Open();
            return client.Set_Cambio_Ingegnere(deviceId, ditta, IdRisorsaCollegata, user, codImpianto, datavisita, tipovisita, CodiceIngegnere, NomeIngegnere);
        }

        /// <summary>
        /// Esito is sent as a single byte, so the outcome value must fit within 0 to 255.
        /// </summary>
        public Results Set_Cambio_Esito(string deviceId, string ditta, string idRisorsaCollegata, string User, string codImpianto, DateTime? dataVisita, string tipoVisita, byte Esito)
        {
            Open();
            return client.Set_Cambio_Esito(deviceId, ditta, idRisorsaCollegata, User, codImpianto, dataVisita, tipoVisita, Esito);
        }

        /// <summary>
        /// Only deviceId and ditta are sent.
        /// </summary>
        public Results Get_Ente_Elenco(string deviceId, string ditta)
        {
            Open();
            return client.Get_Ente_Elenco(deviceId, ditta);
        }

        /// <summary>
        /// The annoChiamata and numChiamata keys are int? and the visit keys codImpianto,
        /// dataVisita and codTipoVisita are nullable or reference types, so any of them can be
        /// passed as null. idRisorsaPartecipante sits just before IdCommessa.
        /// </summary>
        public Results Partecipanti_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, DateTime? dataVisita, string codTipoVisita, string idRisorsaPartecipante, string IdCommessa)
        {
            Open();
            return client.Partecipanti_Aggiungi(deviceId, idRisorsaCollegata, ditta, annoChiamata, numChiamata, codImpianto, dataVisita, codTipoVisita, idRisorsaPartecipante, IdCommessa);
        }

        /// <summary>
        /// Partecipanti_Lista and Partecipanti_Ricerca take the argument list of
        /// Partecipanti_Aggiungi without idRisorsaPartecipante.
        /// </summary>
        public Results Partecipanti_Lista(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, DateTime? dataVisita, string codTipoVisita, string IdCommessa)
        {
            Open();
            return client.Partecipanti_Lista(deviceId, idRisorsaCollegata, ditta, annoChiamata, numChiamata, codImpianto, dataVisita, codTipoVisita, IdCommessa);
        }

        /// <summary>
        /// This takes the same arguments as Partecipanti_Lista, and only the contract operation it
        /// calls is different.
        /// </summary>
        public Results Partecipanti_Ricerca(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, DateTime? dataVisita, string codTipoVisita, string IdCommessa)
        {
            Open();
            return client.Partecipanti_Ricerca(deviceId, idRisorsaCollegata, ditta, annoChiamata, numChiamata, codImpianto, dataVisita, codTipoVisita, IdCommessa);
        }

        /// <summary>
        /// This takes the same arguments, in the same order, as Partecipanti_Aggiungi.
        /// </summary>
        public Results Partecipanti_Rimuovi(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, DateTime? dataVisita, string codTipoVisita, string idRisorsaPartecipante, string IdCommessa)
        {
            Open();
            return client.Partecipanti_Rimuovi(deviceId, idRisorsaCollegata, ditta, annoChiamata, numChiamata, codImpianto, dataVisita, codTipoVisita, idRisorsaPartecipante, IdCommessa);
        }

        /// <summary>
        /// The year is a short? here, while other operations take the year of a call as an int or
        /// int?. The caller must narrow it to this type.
        /// </summary>
        public Results Set_Cambio_Impianto(string deviceId, string ditta, string idRisorsaCollegata, string user, EnTipologiaInterventi Intervento, short? anno, int? numero, string CodiceImpianto, DateTime? dataVisita, string tipoVisita)
        {
            Open();
            return client.Set_Cambio_Impianto(deviceId, ditta, idRisorsaCollegata, user, Intervento, anno, numero, CodiceImpianto, dataVisita, tipoVisita);
        }

        /// <summary>
        /// codImpianto sits between search and the index and top paging pair, a position no other
        /// list method here uses.
        /// </summary>
        public Results StoricoInterventi_Lista(string deviceId, string idRisorsaCollegata, string typeSearch, string search, string codImpianto, int index, int top, DateTime? dateLastUpdate)
        {
            Open();
            return client.StoricoInterventi_Lista(deviceId, idRisorsaCollegata, typeSearch, search, codImpianto, index, top, dateLastUpdate);
        }

        /// <summary>
        /// In this method dataVisita is a string, while its sibling Supervisore_Tecnici_Elenco
        /// takes DateTime?. The text is forwarded as given, and no date formatting is done here.
        /// </summary>
        public Results Supervisore_Assegna_Tecnico(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, string dataVisita, string codTipoVisita, string IdCommessa, string codTecnico)
        {
            Open();
            return client.Supervisore_Assegna_Tecnico(deviceId, idRisorsaCollegata, ditta, annoChiamata, numChiamata, codImpianto, dataVisita, codTipoVisita, IdCommessa, codTecnico);
        }

        /// <summary>
        /// This takes the same keys as Supervisore_Assegna_Tecnico but has a DateTime? dataVisita,
        /// and it ends with the visualizzaTutti flag in place of codTecnico.
        /// </summary>
        public Results Supervisore_Tecnici_Elenco(string deviceId, string idRisorsaCollegata, string ditta, int? annoChiamata, int? numChiamata, string codImpianto, DateTime? dataVisita, string codTipoVisita, string IdCommessa, bool visualizzaTutti)
        {
            Open();
            return client.Supervisore_Tecnici_Elenco(deviceId, idRisorsaCollegata, ditta, annoChiamata, numChiamata, codImpianto, dataVisita, codTipoVisita, IdCommessa, visualizzaTutti);
        }

        /// <summary>
        /// dataVisita is a non-nullable DateTime. note precedes fileName here, and the attachment
        /// is referenced by IdDocument rather than sent as bytes.
        /// </summary>
        public Results VisitaManutenzione_Allegati_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita, string note, string fileName, string IdDocument)
        {
            Open();
            return client.VisitaManutenzione_Allegati_Aggiungi(deviceId, idRisorsaCollegata, ditta, codImpianto, dataVisita, codTipoVisita, note, fileName, IdDocument);
        }

        /// <summary>
        /// The attachment id comes right after the three-argument prefix and before the visit keys.
        /// </summary>
        public Results VisitaManutenzione_Allegati_Elimina(string deviceId, string idRisorsaCollegata, string ditta, string id, string codImpianto, DateTime dataVisita, string codTipoVisita)
        {
            Open();
            return client.VisitaManutenzione_Allegati_Elimina(deviceId, idRisorsaCollegata, ditta, id, codImpianto, dataVisita, codTipoVisita);
        }

        public Results VisitaManutenzione_Allegati_Lista(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita) 
        {
            Open();
            return client.VisitaManutenzione_Allegati_Lista(deviceId, idRisorsaCollegata, ditta, codImpianto, dataVisita, codTipoVisita);
        }

        /// <summary>
        /// The trailing order is note, fileName, data. Set_VisitaIspettiva_Allegati_Modifica puts
        /// fileName before note, so the same strings must be placed differently for each method.
        /// </summary>
        public Results VisitaManutenzione_Allegati_Modifica(string deviceId, string idRisorsaCollegata, string ditta, string id, string codImpianto, DateTime dataVisita, string codTipoVisita, string note, string fileName, byte[] data)
        {
            Open();
            return client.VisitaManutenzione_Allegati_Modifica(deviceId, idRisorsaCollegata, ditta, id, codImpianto, dataVisita, codTipoVisita, note, fileName, data);
        }

        /// <summary>
        /// The signature bytes are forwarded by reference after firmatario, with no null or length
        /// check on this side.
        /// </summary>
        public Results VisitaManutenzione_Firma_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita, string firmatario, byte[] firma)
        {
            Open();
            return client.VisitaManutenzione_Firma_Aggiungi(deviceId, idRisorsaCollegata, ditta, codImpianto, dataVisita, codTipoVisita, firmatario, firma);
        }

        /// <summary>
        /// This is the visit counterpart of Chiamata_Firma_Aggiungi_Asynk. It passes a document id,
        /// whereas VisitaManutenzione_Firma_Aggiungi carries the signature bytes.
        /// </summary>
        public Results VisitaManutenzione_Firma_Aggiungi_Asynk(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita, string firmatario, string idDocument)
        {
            Open();
            return client.VisitaManutenzione_Firma_Aggiungi_Asynk(deviceId, idRisorsaCollegata, ditta, codImpianto, dataVisita, codTipoVisita, firmatario, idDocument);
        }

        /// <summary>
        /// tipoVisita is an int and codTipoVisita is a string, and both are sent side by side.
        /// IdCache and IdRigaProgrammata identify which scheduled visit is started.
        /// </summary>
        public Results VisitaManutenzione_Inizia(string deviceId, string idRisorsaCollegata, string ditta, int IdCache, string IdRigaProgrammata, string codImpianto, int tipoVisita, string codTipoVisita) 
        {
            Open();
            return client.VisitaManutenzione_Inizia(deviceId, idRisorsaCollegata, ditta, IdCache, IdRigaProgrammata, codImpianto, tipoVisita, codTipoVisita);
        }

        /// <summary>
        /// The work item is passed as a Lavoro object. The chiamata variant instead takes the four
        /// separate strings famiglia, descrSint, descrCompleta and note.
        /// </summary>
        public Results VisitaManutenzione_Lavori_Aggiungi(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string tipo, Lavoro lavoro, string note, bool suggeriti)
        {
            Open();
            return client.VisitaManutenzione_Lavori_Aggiungi(deviceId, idRisorsaCollegata, ditta, codImpianto, dataVisita, tipo, lavoro, note, suggeriti);
        }

        /// <summary>
        /// The visit type is named tipo here. datalavoro and numRigaLavoro select the row, as in
        /// Chiamata_Lavori_Elimina.
        /// </summary>
        public Results VisitaManutenzione_Lavori_Elimina(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string tipo, int datalavoro, int numRigaLavoro)
        {
            Open();
            return client.VisitaManutenzione_Lavori_Elimina(deviceId, idRisorsaCollegata, ditta, codImpianto, dataVisita, tipo, datalavoro, numRigaLavoro);
        }

        /// <summary>
        /// This takes the row keys of VisitaManutenzione_Lavori_Elimina followed by the four text
        /// fields, all strings matched by position.
        /// </summary>
        public Results VisitaManutenzione_Lavori_Salva(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string tipo, int datalavoro, int numRigaLavoro, string famiglia, string descrSint, string descrCompleta, string note)
        {
            Open();
            return client.VisitaManutenzione_Lavori_Salva(deviceId, idRisorsaCollegata, ditta, codImpianto, dataVisita, tipo, datalavoro, numRigaLavoro, famiglia, descrSint, descrCompleta, note);
        }

        /// <summary>
        /// idTipoVisita and tipoVisita are both strings and adjacent, so their order is not checked
        /// by the compiler.
        /// </summary>
        public Results VisitaManutenzione_NuovaVisita_Salva(string deviceId, string idRisorsaCollegata, string ditta, string codiceImpianto, string idTipoVisita, string tipoVisita) 
        {
            Open();
            return client.VisitaManutenzione_NuovaVisita_Salva(deviceId, idRisorsaCollegata, ditta, codiceImpianto, idTipoVisita, tipoVisita);
        }

        /// <summary>
        /// The visit is addressed by codImpianto, a non-nullable dataVisita and codTipoVisita, the
        /// same keys VisitaManutenzione_Sospendi uses.
        /// </summary>
        public Results VisitaManutenzione_Riprendi(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita) 
        {
            Open();
            return client.VisitaManutenzione_Riprendi(deviceId, idRisorsaCollegata, ditta, codImpianto, dataVisita, codTipoVisita);
        }

        /// <summary>
        /// This takes the same keys as VisitaManutenzione_Riprendi, with noteSospensione last.
        /// </summary>
        public Results VisitaManutenzione_Sospendi(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita, string noteSospensione)
        {
            Open();
            return client.VisitaManutenzione_Sospendi(deviceId, idRisorsaCollegata, ditta, codImpianto, dataVisita, codTipoVisita, noteSospensione);
        }

        /// <summary>
        /// codiceMagazzinoPerScaricoIntervento is forwarded last, as in Chiamata_Termina.
        /// VisitaManutenzione_Termina_Partecipazione takes the same keys without it.
        /// </summary>
        public Results VisitaManutenzione_Termina(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita, string codiceMagazzinoPerScaricoIntervento)
        {
            Open();
            return client.VisitaManutenzione_Termina(deviceId, idRisorsaCollegata, ditta, codImpianto, dataVisita, codTipoVisita, codiceMagazzinoPerScaricoIntervento);
        }

        public Results VisitaManutenzione_Termina_Partecipazione(string deviceId, string idRisorsaCollegata, string ditta, string codImpianto, DateTime dataVisita, string codTipoVisita) 
        {
            Open();
            return client.VisitaManutenzione_Termina_Partecipazione(deviceId, idRisorsaCollegata, ditta, codImpianto, dataVisita, codTipoVisita);
        }

        /// <summary>
        /// The list of articles is forwarded as the caller built it, with no checks for null,
        /// emptiness or duplicates. The chiamata, visita and commessa keys are all nullable, and
        /// callers pass the set that matches the intervention.
        /// </summary>
        public Results Set_Interventi_MaterialiUtilizzati(string deviceId, string idRisorsaCollegata, string ditta, int? numeroChiamata, int? annoChiamata, int? DataVisita, string tipovisita, string CodiceImpianto, string IdCommessa, string codiceMagazzinoPerScaricoIntervento, List<ArticoloLetto_ListItem> Articoli)
        {
            Open();
            return client.Set_Interventi_MaterialiUtilizzati(deviceId, idRisorsaCollegata, ditta, numeroChiamata, annoChiamata, DataVisita, tipovisita, CodiceImpianto, IdCommessa, codiceMagazzinoPerScaricoIntervento, Articoli);
        }

        /// <summary>
        /// This takes the same arguments, in the same order, as Get_VisiteManutenzione_Elenco and
        /// Get_VisiteManutenzione_Giro_Elenco.
        /// </summary>
        public Results Cache_Get_VisiteManutenzione_Elenco(string deviceId, string idRisorsaCollegata, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate)
        {
            Open();
            return client.Cache_Get_VisiteManutenzione_Elenco(deviceId, idRisorsaCollegata, typeSearch, search, index, top, dateLastUpdate);
        }

        /// <summary>
        /// Ditta comes before idCommessa, and IdRisorsaCollegata is forwarded last, a different
        /// order from the Get_ methods keyed by resource first.
        /// </summary>
        public Results Get_RiparazioneDetail(string deviceId, string Ditta, string idCommessa, string IdRisorsaCollegata)
        {
            Open();
            return client.Get_RiparazioneDetail(deviceId, Ditta, idCommessa, IdRisorsaCollegata);
        }

        /// <summary>
        /// numRigaLavoro is a string here, while the chiamata and visita work-item methods take it
        /// as an int.
        /// </summary>
        public Results Set_Riparazione_Lavoro_Salva(string deviceId, string ditta, string IdRisorsa, string numRigaLavoro, FamigliaLavoro lavoro, string IdCommessa, string Note)
        {
            Open();
            return client.Set_Riparazione_Lavoro_Salva(deviceId, IdRisorsa, ditta, numRigaLavoro, lavoro, IdCommessa, Note);
        }

        public Results Set_Riparazione_Lavoro_Elimina(string deviceId, string ditta, string IdRisorsa, string NumeroRiga, string IdCommessa, string Note)
        {
            Open();
            return client.Set_Riparazione_Lavoro_Elimina(deviceId, IdRisorsa, ditta, NumeroRiga, IdCommessa, Note);
        }

        /// <summary>
        /// IsTerminata is a plain bool, so it always carries a value.
        /// codiceMagazzinoPerScaricoIntervento follows it as the last argument.
        /// </summary>
        public Results Set_Riparazione_Lavoro_Aggiungi(string deviceId, string ditta, string IdRisorsa, Lavoro lavoro, string IdCommessa, string Note, bool IsTerminata, string codiceMagazzinoPerScaricoIntervento)
        {
            Open();
            return client.Set_Riparazione_Lavoro_Aggiungi(deviceId, ditta, IdRisorsa, lavoro, IdCommessa, Note, IsTerminata, codiceMagazzinoPerScaricoIntervento);
        }

        /// <summary>
        /// IdCommessa precedes idRisorsa here, and Note is the only content argument.
        /// </summary>
        public Results Set_Riparazioni_Note_Aggiungi(string deviceId, string ditta, string IdCommessa, string idRisorsa, string Note)
        {
            Open();
            return client.Set_Riparazioni_Note_Aggiungi(deviceId, ditta, IdCommessa, idRisorsa, Note);
        }

        /// <summary>
        /// Like the other _Asynk variants, this passes a document id rather than signature bytes,
        /// and the job is keyed by IdCommessa.
        /// </summary>
        public Results Set_Riparazione_Firma_Aggiungi_Asynk(string deviceId, string Ditta, string idRisorsaCollegata, string IdCommessa, string firmatario, string idDocument)
        {
            Open();
            return client.Set_Riparazione_Firma_Aggiungi_Asynk(deviceId, Ditta, idRisorsaCollegata, IdCommessa, firmatario, idDocument);
        }

        /// <summary>
        /// TipoDocumento is a plain string here, not the EnTipologiaDocumenti enum that
        /// Get_ElencoTipologiaDocumenti_Riparazioni takes.
        /// </summary>
        public Results Set_Riparazione_Creazione(string deviceId, string ditta, string IdRisorsa, string CodiceImpianto, string TipoDocumento)
        {
            Open();
            return client.Set_Riparazione_Creazione(deviceId, ditta, IdRisorsa, CodiceImpianto, TipoDocumento);
        }

        /// <summary>
        /// codiceMagazzinoPerScaricoIntervento comes before CodiceImpianto, both strings, so their
        /// order is not checked by the compiler.
        /// </summary>
        public Results Set_Riparazione_Termina(string deviceId, string Ditta, string IdCommessa, string idRisorsaCollegata, string codiceMagazzinoPerScaricoIntervento, string CodiceImpianto)
        {
            Open();
            return client.Set_Riparazione_Termina(deviceId, Ditta, IdCommessa, idRisorsaCollegata, codiceMagazzinoPerScaricoIntervento, CodiceImpianto);
        }

        /// <summary>
        /// Set_Riparazione_Riprendi and Set_Riparazione_Sospendi take the same four arguments. The
        /// suspend call carries no note, unlike VisitaManutenzione_Sospendi.
        /// </summary>
        public Results Set_Riparazione_Riprendi(string deviceId, string Ditta, string IdCommessa, string idRisorsaCollegata)
        {
            Open();
            return client.Set_Riparazione_Riprendi(deviceId, Ditta, IdCommessa, idRisorsaCollegata);
        }

        public Results Set_Riparazione_Sospendi(string deviceId, string Ditta, string IdCommessa, string idRisorsaCollegata)
        {
            Open();
            return client.Set_Riparazione_Sospendi(deviceId, Ditta, IdCommessa, idRisorsaCollegata);
        }

        /// <summary>
        /// ditta precedes idRisorsaCollegata here. The index, top and nullable dateLastUpdate
        /// follow, as in the other paged lists.
        /// </summary>
        public Results Get_VisitaIspettiva_Elenco(string deviceId, string ditta, string idRisorsaCollegata, string typeSearch, string search, int index, int top, DateTime? dateLastUpdate)
        {
            Open();
            return client.Get_VisitaIspettiva_Elenco(deviceId, ditta, idRisorsaCollegata, typeSearch, search, index, top, dateLastUpdate);
        }

        public Results Get_VisitaIspettivaDetail(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime? dataVisita, string tipoVisita)
        {
            Open();
            return client.Get_VisitaIspettivaDetail(deviceId, ditta, idRisorsaCollegata, codImpianto, dataVisita, tipoVisita);
        }

        /// <summary>
        /// The work item is a FamigliaLavoro object, not the Lavoro type used by
        /// VisitaManutenzione_Lavori_Aggiungi.
        /// </summary>
        public Results VisitaIspettivaLavori_Aggiungi(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime dataVisita, string codTipoVisita, FamigliaLavoro lavoro, string note)
        {
            Open();
            return client.VisitaIspettivaLavori_Aggiungi(deviceId, ditta, idRisorsaCollegata, codImpianto, dataVisita, codTipoVisita, lavoro, note);
        }

        /// <summary>
        /// datalavoro and numRigaLavoro select the row, and the FamigliaLavoro object and note
        /// follow them.
        /// </summary>
        public Results VisitaIspettiva_Lavori_Salva(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime dataVisita, string codTipoVisita, int datalavoro, int numRigaLavoro, FamigliaLavoro lavoro, string note)
        {
            Open();
            return client.VisitaIspettiva_Lavori_Salva(deviceId, ditta, idRisorsaCollegata, codImpianto, dataVisita, codTipoVisita, datalavoro, numRigaLavoro, lavoro, note);
        }

        public Results VisitaIspettiva_Lavori_Elimina(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime dataVisita, string codTipoVisita, int datalavoro, int numRigaLavoro)
        {
            Open();
            return client.VisitaIspettiva_Lavori_Elimina(deviceId, ditta, idRisorsaCollegata, codImpianto, dataVisita, codTipoVisita, datalavoro, numRigaLavoro);
        }

        /// <summary>
        /// dataVisita is nullable here, and the free text goes in Testo as the last argument.
        /// </summary>
        public Results Set_VisitaIspettiva_Prescrizioni_Salva(string deviceId, string ditta, string idRisorsaCollegata, string User, string CodImpianto, DateTime? dataVisita, string TipoVisita, string Testo) 
        {
            Open();
            return client.Set_VisitaIspettiva_Prescrizioni_Salva(deviceId, ditta, idRisorsaCollegata, User, CodImpianto, dataVisita, TipoVisita, Testo);
        }

        public Results Get_Elenco_Ingegnere(string deviceId, string ditta) 
        {
            Open();
            return client.Get_Elenco_Ingegnere(deviceId, ditta);
        }

        public Results VisitaIspettiva_Allegati_Lista(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime dataVisita, string codTipoVisita) 
        {
            Open();
            return client.VisitaIspettiva_Allegati_Lista(deviceId, ditta, idRisorsaCollegata, codImpianto, dataVisita, codTipoVisita);
        }

        /// <summary>
        /// filename precedes note here, the reverse of VisitaManutenzione_Allegati_Aggiungi, and
        /// documentId is last.
        /// </summary>
        public Results Set_VisitaIspettiva_Allegati_Aggiungi(string deviceId, string ditta, string idRisorsaCollegata, string codImpianto, DateTime datavisita, string codTipoVisita, string filename, string note, string documentId)
        {
            Open();
            return client.Set_VisitaIspettiva_Allegati_Aggiungi(deviceId, ditta, idRisorsaCollegata, codImpianto, datavisita, codTipoVisita, filename, note, documentId);
        }

        public Results Set_VisitaIspettiva_Allegati_Elimina(string deviceId, string ditta, string idRisorsaCollegata, string id, string codImpianto, DateTime datavisita, string codTipoVisita) 
        {
            Open();
            return client.Set_VisitaIspettiva_Allegati_Elimina(deviceId, ditta, idRisorsaCollegata, id, codImpianto, datavisita, codTipoVisita);
        }

        public Results Set_VisitaIspettiva_Allegati_Modifica(string DeviceId, string ditta, string idRisorsaCollegata, string id, string codImpianto, DateTime datavisita, string codTipoVisita, string fileName, string note, byte[] data) 
        {
            Open();
            return client.Set_VisitaIspettiva_Allegati_Modifica(DeviceId, ditta, idRisorsaCollegata, id, codImpianto, datavisita, codTipoVisita, fileName, note, data);
        }

        /// <summary>
        /// dataVisita is a non-nullable DateTime, so a start request always carries a concrete
        /// date.
        /// </summary>
        public Results Set_VisitaIspettiva_Inizia(string deviceId, string Ditta, string IdRisorsa, string CodiceImpianto, DateTime dataVisita, string tipoVisita)
        {
            Open();
            return client.Set_VisitaIspettiva_Inizia(deviceId, Ditta, IdRisorsa, CodiceImpianto, dataVisita, tipoVisita);
        }

        /// <summary>
        /// The resource argument is named IdRisora. It holds the third position, and
        /// NoteSospensione is last.
        /// </summary>
        public Results Set_VisitaIspettiva_Sospendi(string deviceId, string ditta, string IdRisora, string CodiceImpianto, DateTime datavisita, string TipoVisita, string NoteSospensione)
        {
            Open();
            return client.Set_VisitaIspettiva_Sospendi(deviceId, ditta, IdRisora, CodiceImpianto, datavisita, TipoVisita, NoteSospensione);
        }

        public Results Set_VisitaIspettiva_Riprendi(string deviceId, string ditta, string IdRisora, string CodiceImpianto, DateTime datavisita, string TipoVisita)
        {
            Open();
            return client.Set_VisitaIspettiva_Riprendi(deviceId, ditta, IdRisora, CodiceImpianto, datavisita, TipoVisita);
        }

        public Results Set_VisitaIspettiva_Termina(string deviceId, string IdRisorsa, string ditta, string CodiceImpianto, DateTime datavisita, string TipoVisita)
        {
            Open();
            return client.Set_VisitaIspettiva_Termina(deviceId, ditta, IdRisorsa, CodiceImpianto, datavisita, TipoVisita);
        }

        /// <summary>
        /// The only argument is the device id, so the request carries no resource or company scope
        /// from this side.
        /// </summary>
        public Results VisiteManutenzioneInLoading(string deviceId)
        {
            Open();
            return client.VisiteManutenzioneInLoading(deviceId);
        }

        public Results Get_List_TipoVisitaIspettiva(string deviceId, string ditta, string idRisorsaCollegata)
        {
            return null;
        }

        /// <summary>
        /// Forwards to the service operation with the "cc" suffix. The result is returned
        /// unchanged.
        /// </summary>
        public Results Get_List_TipoVisitaIspettivacc(string deviceId, string ditta, string idRisorsaCollegata)
        {
            Open();
            return client.Get_List_TipoVisitaIspettivacc(deviceId, ditta, idRisorsaCollegata);
        }

        /// <summary>
        /// This has the same argument list as VisitaManutenzione_NuovaVisita_Salva, except that
        /// ditta comes before idRisorsaCollegata.
        /// </summary>
        public Results VisitaIspettiva_NuovaVisita_Salva(string deviceId, string ditta, string idRisorsaCollegata, string codiceImpianto, string idTipoVisita, string tipoVisita)
        {
            Open();
            return client.VisitaIspettiva_NuovaVisita_Salva(deviceId, ditta, idRisorsaCollegata, codiceImpianto, idTipoVisita, tipoVisita);
        }

        /// <summary>
        /// This takes only the device, company, resource and IdCommessa, with no warehouse code,
        /// unlike Set_Riparazione_Termina.
        /// </summary>
        public Results Set_Riparazioni_Termina_Partecipazione(string deviceId, string ditta, string idRisorsaCollegata, string IdCommessa)
        {
            Open();
            return client.Set_Riparazioni_Termina_Partecipazione(deviceId, ditta, idRisorsaCollegata, IdCommessa);
        }
    }
}
