/*
 * Tells whether a plant's accesses are opposite or adjacent; zero, the default, means not given.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [Serializable]
    [DataContract]
    public enum EnPosizioneAccessi_Impianti
    {
        [EnumMember]
        NonIndicata = 0,
        [EnumMember]
        Opposti = 1,
        [EnumMember]
        Adiacenti = 2
    }
}
