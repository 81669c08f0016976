/*
 * Describes one notification as a data contract: sender and recipient user ids, date, read flag, a
 * numeric type and an EnTipoNotifica kind, title and texts, an action with its parameters, an id
 * and an optional image. Notify derives from ModelBase, so every notification also carries that
 * class's payload, update date, codes and validation list on the wire, and IsValid and the other
 * checks work on it as well.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.Global.Model
{
    [DataContract]
    [Serializable]
    public class Notify : ModelBase
    {
        [DataMember]
        public int? ExternalType { get; set; }

        [DataMember]
        public string ExternalId { get; set; }


        [DataMember]
        public string idUtenteTo { get; set; }


        [DataMember]
        public string idUtenteFrom { get; set; }


        [DataMember]
        public DateTime? DataNotifica { get; set; }


        /// <summary>
        /// Nullable, so an unread notification and one whose read state was never set stay
        /// distinct.
        /// </summary>
        [DataMember]
        public bool? Letto { get; set; }


        [DataMember]
        public int IdTipo { get; set; }

        [DataMember]
        public DateTime? DateLastView { get; set; }

        [DataMember]
        public DateTime? DateLastViewGritter { get; set; }

        [DataMember]
        public string Text { get; set; }


        [DataMember]
        public string Text_Impianto { get; set; }


        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string TempoRicevutaNotifica { get; set; }
        [DataMember]
        public EnTipoNotifica TipoNotifica { get; set; }

        [DataMember]
        public string NotificationAction { get; set; }

        [DataMember]
        public string NotificationParams { get; set; }

        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// The data contract serializer writes a byte array as a single base64 value.
        /// </summary>
        [DataMember]
        public byte[] Image { get; set; }
    }

    /// <summary>
    /// The data contract serializer writes these members by name, so renaming one changes what goes
    /// on the wire, while changing its number does not.
    /// </summary>
    [DataContract]
    [Serializable]
    public enum EnTipoNotifica
    {
        [EnumMember]
        ChiamataMancataRispostaTecnico = 1,
        [EnumMember]
        Notifica_Chiamata_Creazione = 2,
        [EnumMember]
        Notifica_Chiamata_Restituzione = 3,
        [EnumMember]
        Notifica_VisitaManutenzione_InvitoPartecipazione = 4,
        [EnumMember]
        Notifica_Chiamata_InvitoPartecipazione = 5,
        [EnumMember]
        Notifica_Chiamata_AnnullataDaCliente = 6,
        [EnumMember]
        Notifica_Chiamata_Sollecito = 7,
        [EnumMember]
        Notifica_Chiamata_RimozionePartecipazione = 8,
        [EnumMember]
        Notifica_VisitaManutenzione_RimozionePartecipazione = 9,
        [EnumMember]
        Notifica_Chiamata_Assegnazione = 10,
        [EnumMember]
        Notifica_Chiamata_Assegnazione_Revoca = 11,
        [EnumMember]
        Default = 12,
        /// <summary>
        /// From here on the members have no EnumMember; in a DataContract enum only members that
        /// carry it belong to the contract, so only values 1 to 12 do.
        /// </summary>
        ApertaVerificaManuale = 13,
        Chiamata = 14,
        ChiamataAggiornata = 15,
        Chiamata_Bloccata = 16,
        Chiamata_Esclusa = 17,
        Chiamata_inForse = 18,
        ChiamateMancate = 19,
        Chiamate_180Minuti = 20,
        Chiamate_90Minuti = 21,
        VisitaManutenzione = 22,
        VisiteManutenzioniOltre60Minuti = 23
    }
}
