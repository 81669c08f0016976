/*
 * Carries the answer of the WCF operations: a result code, an optional text and one payload of any
 * type. Because the payload is declared as object, the data-contract serializer can write or read
 * it only when its runtime type appears among the KnownType attributes. A payload of any other
 * type fails with a SerializationException when the reply is written. Adding a payload type to an
 * operation therefore needs a matching attribute here. The constructors set only the code and the
 * message, and the payload is assigned afterwards through its property.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RenbeRex.ElevApp.Services.Model
{
    /// <summary>
    /// Reply of every service operation: an outcome code, an optional message and the data.
    /// DataResult is typed object, so each type an operation puts there is listed as KnownType.
    /// </summary>
    [DataContract]
    [KnownType(typeof(bool))]
    [KnownType(typeof(int))]
    [KnownType(typeof(double))]
    [KnownType(typeof(string))]
    [KnownType(typeof(List<double>))]
    [KnownType(typeof(List<int>))]
    [KnownType(typeof(List<string>))]
    [KnownType(typeof(RenbeRex.ZenteniaMobile.Model.ChiamataDetail))]
    [KnownType(typeof(RenbeRex.ZenteniaMobile.Model.VisitaManutenzioneDetail))]
    [KnownType(typeof(RenbeRex.ZenteniaMobile.Model.VisitaIspettivaDetail))]
    [KnownType(typeof(RenbeRex.ZenteniaMobile.Model.DocumentoAllegato))]
    [KnownType(typeof(RenbeRex.ZenteniaMobile.Model.RiparazioneDetail))]
    [KnownType(typeof(RenbeRex.ZenteniaMobile.Model.Lavoro))]
    [KnownType(typeof(RenbeRex.ZenteniaMobile.Model.Lavoro_Componenti))]
    [KnownType(typeof(RenbeRex.ZenteniaMobile.Model.AttivitaDetail))]
    [KnownType(typeof(RenbeRex.ZenteniaMobile.Model.Timbratura))]
    [KnownType(typeof(RenbeRex.ZenteniaMobile.Model.MobileSettings))]
    [KnownType(typeof(RenbeRex.ZenteniaMobile.Model.Impianto_Detail))]
    [KnownType(typeof(RenbeRex.ZenteniaMobile.Model.Impianto_DatiTecnici))]
    [KnownType(typeof(RenbeRex.ZenteniaMobile.Model.Ditta))]
    [KnownType(typeof(RenbeRex.ZenteniaMobile.Model.LettureIdriche_ParametriCalcolo))]
    [KnownType(typeof(RenbeRex.ElevApp.Model.Accounting_Encashment_List))]
    [KnownType(typeof(RenbeRex.ElevApp.Model.UserLogin))]
    [KnownType(typeof(RenbeRex.ElevApp.Model.TagNfc))]
    [KnownType(typeof(RenbeRex.ElevApp.Model.MountingOrder_Details))]
    [KnownType(typeof(RenbeRex.ElevApp.Model.Accounting_Payments_Temp_Details))]
    [KnownType(typeof(RenbeRex.ElevApp.Model.Estimate_Administrator_Details))]
    [KnownType(typeof(RenbeRex.ElevApp.Model.Elevator_Registry))]
    [KnownType(typeof(RenbeRex.ElevApp.Model.Elevator_Details))]
    [KnownType(typeof(RenbeRex.ElevApp.Model.Customer_Statement_Details))]
    [KnownType(typeof(RenbeRex.ElevApp.Model.Customer_Details))]
    [KnownType(typeof(RenbeRex.ElevApp.Model.Amministrator_Statement_Details))]
    [KnownType(typeof(RenbeRex.ElevApp.Model.Amministrator_Details))]
    [KnownType(typeof(RenbeRex.ElevApp.Model.Accounting_Statement_Details))]
    [KnownType(typeof(RenbeRex.AppMag.Model.CausaliMagazzino))]
    [KnownType(typeof(RenbeRex.AppMag.Model.ArticoloLetto_ListItem))]
    [KnownType(typeof(RenbeRex.AppMag.Model.Articolo))]
    [KnownType(typeof(RenbeRex.Global.Model.ModelBase))]
    [KnownType(typeof(RenbeRex.ElevApp.Model.Inventory.Article))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.TempiRisorse>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.Risorsa>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.DocumentoAllegato>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.Lista_VisitaManutenzione_Item>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.PostIt_Detail>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.VoceAperturaChiamata>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.TipologiaDocumentiRiparazione>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.TipoVisitaManutenzione>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.TipoVisitaIspettiva>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.MotivazioneCondizioneImpianto>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.Lista_VisitaIspettive_Item>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.Lista_Risorse_Supervisore>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.Lista_Riparazione_Item>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.Lista_Intervento_Item>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.Lista_Impianto_Item>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.Lista_Chiamate_Item>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.Lista_Attivita_Item>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.Lingua>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.Ingegnere>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.FamigliaLavoro>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.Ente>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.CondizioneImpiantoChiamata>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.CausaleFermoImpianto>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.Cache_Intervento_VisitaManutenzione>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.ArticoloInterventi>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.LettureIdriche_Zona>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.LettureIdriche_Condominio>))]
    [KnownType(typeof(List<RenbeRex.ZenteniaMobile.Model.LettureIdriche_Contatore>))]
    [KnownType(typeof(List<RenbeRex.ElevApp.Model.Elevator_ListItem>))]
    [KnownType(typeof(List<RenbeRex.ElevApp.Model.PreventiviOrdini_Lista>))]
    [KnownType(typeof(List<RenbeRex.ElevApp.Model.MountingOrder_ListItem>))]
    [KnownType(typeof(List<RenbeRex.ElevApp.Model.Document>))]
    [KnownType(typeof(List<RenbeRex.ElevApp.Model.DeviceParameter>))]
    [KnownType(typeof(List<RenbeRex.ElevApp.Model.Customer_ListItem>))]
    [KnownType(typeof(List<RenbeRex.ElevApp.Model.Amministrator_ListItem>))]
    [KnownType(typeof(List<RenbeRex.ElevApp.Model.Attendence.Risorsa>))]
    [KnownType(typeof(List<RenbeRex.AppMag.Model.ArticoloLetto_ListItem>))]
    [KnownType(typeof(List<RenbeRex.AppMag.Model.TipoDocumento>))]
    [KnownType(typeof(List<RenbeRex.AppMag.Model.Magazzini>))]
    [KnownType(typeof(List<RenbeRex.AppMag.Model.CausaliMagazzino>))]
    [KnownType(typeof(List<RenbeRex.AppMag.Model.Articolo>))]
    [KnownType(typeof(List<RenbeRex.Global.Model.Validation>))]
    [KnownType(typeof(List<RenbeRex.Global.Model.Notify>))]
    [KnownType(typeof(List<RenbeRex.Global.Model.DictionaryLabel>))]
    [KnownType(typeof(List<RenbeRex.ElevApp.Model.Inventory.Article>))]
    public class Results
    {
        // Set by both constructors, so every Results carries a code. Since DataMember gives no
        // Name, the JSON key is the property name.
        [DataMember]
        public EnResultsType ResultCode { get; set; }

        // Stays null until a caller assigns it. The runtime type, not the declared object type,
        // decides how it is written: for example, a List<Elevator_ListItem> becomes a JSON array
        // and a bool becomes true or false.
        [DataMember]
        public object DataResult { get; set; }

        // Left null by the one-argument constructor. Only the two-argument constructor or a direct
        // assignment fills it.
        [DataMember]
        public string MessageResult { get; set; }

        // There is no parameterless constructor, and the data-contract serializer needs none,
        // since it creates the object without running a constructor.
        public Results(EnResultsType resultCode)
        {
            this.ResultCode = resultCode;
        }

        // For outcomes that need a text; DataResult still stays null unless it is set afterwards.
        public Results(EnResultsType resultCode, string messageResult)
        {
            this.ResultCode = resultCode;
            this.MessageResult = messageResult;
        }
    }
}
