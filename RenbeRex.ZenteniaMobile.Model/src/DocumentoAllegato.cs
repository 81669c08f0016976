/*
 * Carries one attached document as a data contract: its raw bytes in Data, its file name, display
 * name, note and enTipoDocumento type, with Id and IdSource as string keys. Every member is a
 * DataMember, including the public field Note.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class DocumentoAllegato
    {
        [DataMember]
        public String Id { get; set; }

        [DataMember]
        public String IdSource { get; set; }

        [DataMember]
        public byte[] Data { get; set; }

        [DataMember]
        public String FileName { get; set; }

        /// <summary>
        /// Note sul documento
        /// </summary>
        [DataMember]
        public String Note;

        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public enTipoDocumento Type { get; set; }
    }
}
