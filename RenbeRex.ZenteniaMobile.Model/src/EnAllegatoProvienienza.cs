/*
 * Lists the kinds of document an attachment can come from, as a data contract enum whose every
 * member is an EnumMember, so values cross the wire by name. Members 0 through 30 form an unbroken
 * sequence, while 98 and 99 sit well apart from it.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public enum EnAllegatoProvienienza
    {
        /// <summary>
        /// Zero is the default of any unset field of this type, so an attachment whose source was
        /// never assigned reads as Non_definita.
        /// </summary>
        [EnumMember]
        Non_definita = 0,  //0
        [EnumMember]
        Fattura_attiva = 1,  //1
        [EnumMember]
        Nota_credito_cliente = 2,  //2
        [EnumMember]
        Fattura_passiva = 3,  //3
        [EnumMember]
        Nota_credito_fornitore = 4,  //4
        [EnumMember]
        Avviso = 5,  //5
        [EnumMember]
        Libretto_impianto = 6,  //6
        [EnumMember]
        Contratto_impianto = 7,  //7
        [EnumMember]
        Rapporto_chiamata = 8,  //8
        [EnumMember]
        Rapporto_visita_manutenzione = 9,  //9
        [EnumMember]
        Verbale = 10,  //10
        [EnumMember]
        Allegati_impianto = 11,  //11
        [EnumMember]
        Rapporto_assistenza_visita_ispettiva = 12,  //12
        [EnumMember]
        Rapporto_riparazione = 13,  //13
        [EnumMember]
        Allegato_riparazione = 14,   //14
        [EnumMember]
        Allegato_ammodernamento = 15,  //15
        [EnumMember]
        Allegato_nuovo_impianto = 16,  //16
        [EnumMember]
        Saldaconto_clienti = 17,  //17
        [EnumMember]
        Allegato_chiamata = 18,  //18
        [EnumMember]
        Allegato_visita_manutenzione = 19,  //19
        [EnumMember]
        Sollecito = 20,  //20
        [EnumMember]
        Allegato_autorizzazione_fatturazione = 21,  //21
        /// <summary>
        /// Members 22 to 26 all group generic attachments by document kind, and the numbering still
        /// rises by one with no gap.
        /// </summary>
        [EnumMember]
        Allegati_generici_fattura = 22,
        [EnumMember]
        Allegati_generici_nota_credito = 23,
        [EnumMember]
        Allegati_generici_DDT = 24,
        [EnumMember]
        Allegati_generici_avviso_di_pagamento = 25,
        [EnumMember]
        Allegati_generici_ordine_a_fornitore = 26, //26
        [EnumMember]
        Certificazione_Conformita_Riparazione = 27,
        [EnumMember]
        Certificazione_Conformita_Ammodernamento = 28,
        [EnumMember]
        Certificazione_Conformita_Nuovo_Impianto = 29,
        [EnumMember]
        Certificazione_Conformita_Impianto_Manutenzione = 30,
        /// <summary>
        /// The next free number in the sequence is 31; 98 and 99 lie outside it, so a new member
        /// placed between them would split the sequence from the two special values.
        /// </summary>
        [EnumMember]
        // tipo fittizio, non parte della sequenza, usato nell'allegato da mostrare nella scheda ticket
        TicketWEB = 98,
        [EnumMember]
        // tipo fittizio, non parte della sequenza, usato nell'allegato da mostrare nella scheda CatC
        SchedeCATC = 99


    }
}
