/*
 * Groups one additional charge with its history of fee entries. Canoni nests the entry type from
 * Portal_Impianto_DatiCanoneOnere_Detail and is null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Portal_Impianto_OneriAggiuntivi_Detail
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Descrizione { get; set; }

        [DataMember]
        public string DataCessazione { get; set; }

        /// <summary>
        /// A null list serializes as nil, which differs from an empty list, so consumers must
        /// handle both.
        /// </summary>
        [DataMember]
        public List<Portal_Impianto_DatiCanoneOnere_Detail> Canoni { get; set; }

    }
}
