/*
 * Defines a WCF web contract whose operations are served over HTTP as JSON: each WebGet or
 * WebInvoke template maps query-string keys onto the method's parameters, and the returned object
 * is serialized as the bare response body. Most operations receive a key as ck plus a TokenUser
 * value, and five list operations also take a search text, a page size and a page number. GetLogin
 * is the only POST and reads user and password from the JSON body. Two operations return nothing
 * and one returns a raw stream instead of JSON. Two enums with fixed integer values follow.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.IO;

namespace RenbeRex.ElevApp.Services
{
    /// <summary>
    /// Names in braces must match method parameter names (WCF compares them ignoring case), not the
    /// query keys. For example, key ck binds to chiave and tr binds to TipoRicercaImpostata.
    /// Renaming a parameter without editing its template makes the host reject the contract when it
    /// starts.
    /// </summary>
    [ServiceContract]
    public interface IService1
    {


        /// <summary>
        /// rpp and page are converted from query text to short and int. A non-numeric or
        /// out-of-range value, such as rpp=40000 against the short maximum of 32767, fails
        /// conversion before the method runs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetAmministratori.json?ck={chiave}&q={q}&rpp={rpp}&page={page}&TokenUser={TokenUser}&tr={TipoRicercaImpostata}&StringaSediSoloConAziUsPgm={StringaSediSoloConAziUsPgm}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetAmministratoriList GetAmministratori(string chiave, string q, short rpp, int page, string TokenUser,string TipoRicercaImpostata, string StringaSediSoloConAziUsPgm);

        /// <summary>
        /// Takes the same query keys and returns the same list type as GetAmministratori, so any
        /// change to GetAmministratoriList alters both responses.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetClienti.json?ck={chiave}&q={q}&rpp={rpp}&page={page}&TokenUser={TokenUser}&tr={TipoRicercaImpostata}&StringaSediSoloConAziUsPgm={StringaSediSoloConAziUsPgm}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetAmministratoriList GetClienti(string chiave, string q, short rpp, int page, string TokenUser,string TipoRicercaImpostata, string StringaSediSoloConAziUsPgm);

        /// <summary>
        /// Filters by AmCod instead of the tr search mode, and returns GetClientiList rather than
        /// the list type used by GetClienti.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetClientiAmministratori.json?ck={chiave}&q={q}&rpp={rpp}&page={page}&TokenUser={TokenUser}&AmCod={AmCod}&StringaSediSoloConAziUsPgm={StringaSediSoloConAziUsPgm}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetClientiList GetClientiAmministratori(string chiave, string q, short rpp, int page, string TokenUser, string AmCod, string StringaSediSoloConAziUsPgm);

        /// <summary>
        /// Returns GetClsImpiantiListIniziale, a different type from the GetClsImpiantiList
        /// returned by GetImpiantiAmCli.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetImpianti.json?ck={chiave}&q={q}&rpp={rpp}&page={page}&TokenUser={TokenUser}&tr={TipoRicercaImpostata}&StringaSediSoloConAziUsPgm={StringaSediSoloConAziUsPgm}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetClsImpiantiListIniziale GetImpianti(string chiave, string q, short rpp, int page, string TokenUser, string TipoRicercaImpostata, string StringaSediSoloConAziUsPgm);

        /// <summary>
        /// AmClCod together with TipoAmministratoreCliente selects whose plants are listed, and
        /// paging works as in the other list operations.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetImpiantiAmCli.json?ck={chiave}&q={q}&rpp={rpp}&page={page}&TokenUser={TokenUser}&AmClCod={AmClCod}&TipoAmministratoreCliente={TipoAmministratoreCliente}&StringaSediSoloConAziUsPgm={StringaSediSoloConAziUsPgm}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetClsImpiantiList GetImpiantiAmCli(string chiave, string q, short rpp, int page, string TokenUser, string AmClCod, string TipoAmministratoreCliente, string StringaSediSoloConAziUsPgm);


        /// <summary>
        /// The three estratto conto operations narrow their inputs step by step: the first takes
        /// AmClCod with its type, the second a single ClCod, and the third a ClCod plus a Partita.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetEstrattoContoPrimoStep.json?ck={chiave}&TokenUser={TokenUser}&AmClCod={AmClCod}&TipoAmministratoreCliente={TipoAmministratoreCliente}&StringaSediSoloConAziUsPgm={StringaSediSoloConAziUsPgm}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetClsEstrattoContoListPrimoStep GetEstrattoContoPrimoStep(string chiave, string TokenUser, string AmClCod, string TipoAmministratoreCliente, string StringaSediSoloConAziUsPgm);


        [OperationContract]
        [WebGet(UriTemplate = "GetEstrattoContoSecondoStep.json?ck={chiave}&TokenUser={TokenUser}&ClCod={ClCod}&StringaSediSoloConAziUsPgm={StringaSediSoloConAziUsPgm}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetClsEstrattoContoListSecondoStep GetEstrattoContoSecondoStep(string chiave, string TokenUser, string ClCod, string StringaSediSoloConAziUsPgm);


        [OperationContract]
        [WebGet(UriTemplate = "GetEstrattoContoTerzoStep.json?ck={chiave}&TokenUser={TokenUser}&ClCod={ClCod}&Partita={Partita}&StringaSediSoloConAziUsPgm={StringaSediSoloConAziUsPgm}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetClsEstrattoContoListTerzoStep GetEstrattoContoTerzoStep(string chiave, string TokenUser, string ClCod, string Partita, string StringaSediSoloConAziUsPgm);
        

        /// <summary>
        /// The first two preventivi variants share the same keys, except that the second also takes
        /// a ClCod.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetPreventiviRifiutatieInCorso1.json?ck={chiave}&TokenUser={TokenUser}&AmClCod={AmClCod}&TipoAmministratoreCliente={TipoAmministratoreCliente}&StringaSediSoloConAziUsPgm={StringaSediSoloConAziUsPgm}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        PreventiviList1 GetPreventiviRifiutatieInCorso1(string chiave, string TokenUser, string AmClCod, string TipoAmministratoreCliente, string StringaSediSoloConAziUsPgm);

        [OperationContract]
        [WebGet(UriTemplate = "GetPreventiviRifiutatieInCorso2.json?ck={chiave}&TokenUser={TokenUser}&AmClCod={AmClCod}&TipoAmministratoreCliente={TipoAmministratoreCliente}&ClCod={ClCod}&StringaSediSoloConAziUsPgm={StringaSediSoloConAziUsPgm}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        PreventiviList2 GetPreventiviRifiutatieInCorso2(string chiave, string TokenUser, string AmClCod, string TipoAmministratoreCliente, string ClCod, string StringaSediSoloConAziUsPgm);
        
        /// <summary>
        /// Unlike the first two variants, this one has no StringaSediSoloConAziUsPgm key and
        /// instead adds ImCtr.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetPreventiviRifiutatieInCorso3.json?ck={chiave}&TokenUser={TokenUser}&AmClCod={AmClCod}&TipoAmministratoreCliente={TipoAmministratoreCliente}&ClCod={ClCod}&ImCtr={ImCtr}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        PreventiviList3 GetPreventiviRifiutatieInCorso3(string chiave, string TokenUser, string AmClCod, string TipoAmministratoreCliente, string ClCod, string ImCtr);

        /// <summary>
        /// This is the only operation with neither ck nor TokenUser; its single input, DittaEstesa,
        /// arrives under key d.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetChiave.json?d={DittaEstesa}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        CredentialsList GetChiave(string DittaEstesa);


        [OperationContract]
        [WebGet(UriTemplate = "GetAmministratoriAll.json?ck={chiave}&TokenUser={TokenUser}&id={id}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetAmministratoriListDettaglio GetAmministratoriAll(string chiave, string TokenUser, string id);

        /// <summary>
        /// Shares the GetAmministratoriListDettaglio return type with GetAmministratoriAll, so both
        /// detail responses have the same shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetClientiAll.json?ck={chiave}&TokenUser={TokenUser}&id={id}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetAmministratoriListDettaglio GetClientiAll(string chiave, string TokenUser, string id);

        /// <summary>
        /// WrappedRequest makes the POST body a JSON object whose members user and password bind to
        /// the matching parameters. chiave still comes from the ck query key, and the response
        /// remains bare.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetLogin.json?ck={chiave}", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetLoginAccess GetLogin(string chiave, string user, string password);

        [OperationContract]
        [WebGet(UriTemplate = "GetImpiantiAll.json?ck={chiave}&TokenUser={TokenUser}&id={id}", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetClsImpiantiListDettaglio GetImpiantiAll(string chiave, string TokenUser, string id);

        /// <summary>
        /// A Stream return bypasses the JSON serializer, so the stream's bytes are written directly
        /// as the response body. The template sets no message formats because none apply.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetDocumentoAllegato.json?ck={chiave}&TokenUser={TokenUser}&id={id}")]
        Stream GetDocumentoAllegato(string chiave, string TokenUser, string id);




        /// <summary>
        /// Returns void and declares no format, so the contract defines no response body; whatever
        /// the client receives depends on the implementation.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "ScaricaFile2.json?ck={chiave}&TokenUser={TokenUser}&id={id}")]
        void ScaricaFile2(string chiave, string TokenUser, string id);

        /// <summary>
        /// Takes only the key and no TokenUser, and like ScaricaFile2 it declares no response body.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "CompilaClient.json?ck={chiave}")]
        void CompilaClient(string chiave);
    }

    /// <summary>
    /// Explicit values keep each member's integer the same even if members are reordered, which
    /// matters wherever the number is stored or sent.
    /// </summary>
    public enum TipoPaginaPreventivoOrdine
    {
        Clienti = 0,
        Impianti = 1,
        Dettaglio = 2
    }

    /// <summary>
    /// NonPresente is 0, which is the default value of an unassigned field of this enum type.
    /// </summary>
    public enum TipoUtenteCollegato
    {
        NonPresente = 0,
        Amministratore = 1,
        Cliente = 2,
        Impianto = 3,
        Ascensorista = 4
    }

}
