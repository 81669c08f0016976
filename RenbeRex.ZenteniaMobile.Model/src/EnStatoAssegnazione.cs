/*
 * Tracks an assignment from not assigned through assigning and assigned to accepted or returned;
 * NonDefinito at zero is the default.
 */
using System.Runtime.Serialization;

namespace RenbeRex.ZenteniaMobile.Model
{
    [DataContract]
    public enum EnStatoAssegnazione
    {
        [EnumMember]
        NonDefinito = 0,  
        [EnumMember]
        NonAssegnata = 1, 
        [EnumMember]
        InAssegnazione = 2, 
        [EnumMember]
        Assegnata = 3,  
        [EnumMember]
        Accettata = 4, 
        [EnumMember]
        Restituita = 5 
    }
}
