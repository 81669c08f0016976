/*
 * Forwards IImpiantiServices operations to the ImpiantiServices.svc endpoint through a WCF channel
 * that Open recreates, with credentials, before every call. Most operations hand back the
 * service's Results as received. Set_FermaImpianto and Set_FineFermoImpianto are void, so the
 * caller gets no result object and sees a failure only as an exception thrown by the channel. The
 * client field is overwritten on each Open, so it always refers to the latest channel.
 */
using RenbeRex.ElevApp.Services;
using RenbeRex.ElevApp.Services.Model;
using System;
using System.ServiceModel;
using RenbeRex.Global.Model;
using RenbeRex.ElevApp.Model;

namespace RenbeRex.Quanelix.Wcf.Client.ZenteniaMobile
{
    public class ImpiantiClient : ClientBase, IImpiantiServices
    {
        private IImpiantiServices client;

        public ImpiantiClient(string urlServiceWcf, ServiceCredential Credential)
            : base(urlServiceWcf + "/ImpiantiServices.svc", Credential)
        {
            this.Open();
        }

        public Results Get_CausaleFermoImpianto(string deviceId, string ditta)
        {
            this.Open();
            return client.Get_CausaleFermoImpianto(deviceId,ditta);
        }

        public Results Get_CertificatiConformita(string deviceId, string ditta, string CodiceImpianto)
        {
            this.Open();
            return client.Get_CertificatiConformita(deviceId,ditta, CodiceImpianto);
        }

        public Results Get_ImpiantoDetail(string deviceId,string idRisorsaCollegata,string progImpianto, string ditta)
        {
            this.Open();
            return client.Get_ImpiantoDetail(deviceId,idRisorsaCollegata,progImpianto, ditta);
        }

        public Results Get_Impianto_DatiTecnici(string deviceId, string Code)
        {
            this.Open();
            return client.Get_Impianto_DatiTecnici(deviceId, Code);
        }

        public Results Get_ListaImpianti(string deviceId, string typeSearch, string search, bool? visualizzaCessati, int index, int top, DateTime? dateLastUpdate)
        {
            this.Open();
            return client.Get_ListaImpianti(deviceId, typeSearch, search, visualizzaCessati, index, top, dateLastUpdate);
        }

        /// <summary>
        /// Latitude and longitude go out as doubles together with tipoRicerca and tipoIntervento,
        /// unconverted; this class applies no range checks.
        /// </summary>
        public Results Get_ListaImpiantiVicini(string deviceId,string idRisorsaCollegata, double latitude, double longitude, int tipoRicerca, int tipoIntervento, string ditta, string CodiceImpianto)
        {
            this.Open();
            return client.Get_ListaImpiantiVicini(deviceId, idRisorsaCollegata, latitude, longitude, tipoRicerca, tipoIntervento, ditta, CodiceImpianto);
        }

        public Results Get_Tag(string deviceId, string idTag)
        {
            this.Open();
            return client.Get_Tag(deviceId, idTag);
        }
        /// <summary>
        /// Follows the same order as the other clients: create the factory, attach credentials
        /// through base.Open, then create the channel.
        /// </summary>
        public new void Open()
        {
            ChannelFactory = new ChannelFactory<IImpiantiServices>(Binding, Endpoint);
            base.Open();
            client = ((ChannelFactory<IImpiantiServices>)ChannelFactory).CreateChannel();
        }

        /// <summary>
        /// The TagNfc object is serialized and sent whole; nothing in it is checked or changed
        /// here.
        /// </summary>
        public Results Set_Tag_Impianto(string deviceId, TagNfc tag)
        {
            this.Open();
            return client.Set_Tag_Impianto(deviceId, tag);
        }
        /// <summary>
        /// Nullable ints and dates pass through as null when not given, so the service can tell
        /// which optional visit values were left out.
        /// </summary>
        public void Set_FermaImpianto(string deviceId, string Ditta, string Note, DateTime DataOraInizio, string CausaleKey, string idRisorsaCollegata, string CodiceImpianto,string idCommessa,int? ChiamataAnno,int? ChiamataNumero,string TipoVis,DateTime? DataVisita)
        {
            this.Open();
            client.Set_FermaImpianto(deviceId,Ditta, Note, DataOraInizio, CausaleKey, idRisorsaCollegata, CodiceImpianto, idCommessa,ChiamataAnno,ChiamataNumero,TipoVis,DataVisita);
        }

        /// <summary>
        /// Takes the same identifying and visit arguments as Set_FermaImpianto, but without Note,
        /// DataOraInizio and CausaleKey, and adds a nullable DataAttivazioneImpianto.
        /// </summary>
        public void Set_FineFermoImpianto(string deviceId, string Ditta, string idRisorsaCollegata, string CodiceImpianto, DateTime? DataAttivazioneImpianto, string idCommessa, int? ChiamataAnno, int? ChiamataNumero, string TipoVis, DateTime? DataVisita)
        {
            this.Open();
            client.Set_FineFermoImpianto(deviceId,Ditta, idRisorsaCollegata, CodiceImpianto, DataAttivazioneImpianto, idCommessa, ChiamataAnno, ChiamataNumero,TipoVis,DataVisita);
        }
    }
}
