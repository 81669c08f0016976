using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class Portal_Impianto_DatiCanone_Detail
    {
        [DataMember]
        public string DataDecorrenza { get; set; }

        [DataMember]
        public double ImportoCanone { get; set; }

        [DataMember]
        public string ImportoCanone_ToString { get; set; }
    }
}
