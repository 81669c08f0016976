/*
 * Identifies a processing period by its type, year and period number, with year and period as
 * plain ints and no range check.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public class LettureIdriche_PeriodoElaborazione
    {
        [DataMember]
        public LettureIdriche_EnTipoElaborazione TipoElaborazione { get; set; }
        [DataMember]
        public int Anno { get; set; }
        [DataMember]
        public int Periodo { get; set; }
    }
}
