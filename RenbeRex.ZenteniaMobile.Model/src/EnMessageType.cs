/*
 * Types the messages the system sends, each named after the action that triggers it; every member
 * is an EnumMember with an explicit number from 0 to 16.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public enum EnMessageType
    {
        /// <summary>
        /// Zero is the default, so a message whose type was never set reads as nothing.
        /// </summary>
        [EnumMember]
        nothing = 0,
        [EnumMember]
        Chiamata_Assegnazione = 1,
        [EnumMember]
        Chiamata_InvitoPartecipazione = 2,
        [EnumMember]
        Chiamata_Restituzione = 3,
        [EnumMember]
        Chiamata_CambioStato_Amministratore = 4,
        [EnumMember]
        VisitaManutenzione_InvitoPartecipazione = 5,
        [EnumMember]
        VisitaIspettiva_InvitoPartecipazione = 6,
        [EnumMember]
        Riparazione_CambioStato_Amministratore = 7,
        [EnumMember]
        Riparazione_Assegnazione = 8,
        [EnumMember]
        Riparazione_InvitoPartecipazione = 9,
        [EnumMember]
        Errore = 10,
        [EnumMember]
        RichiestaInfoDemo = 11,
        /// <summary>
        /// Numbers follow no grouping: the call assignment revocation takes 12, after Errore and
        /// RichiestaInfoDemo, and later visit and notification types continue from there, so a new
        /// type takes 17 instead of a slot beside its group.
        /// </summary>
        [EnumMember]
        Chiamata_Assegnazione_Revoca = 12,
        [EnumMember]
        VisitaManutenzione_CambioStato_Amministratore_Ordinaria = 13,
        [EnumMember]
        VisitaManutenzione_CambioStato_Amministratore_Semestrale = 14,
        [EnumMember]
        VisitaManutenzione_CambioStato_Amministratore_OrdinariaSemestrale = 15,
        [EnumMember]
        Notifica_Chiamata_InvitoPartecipazione = 16
    }
}
