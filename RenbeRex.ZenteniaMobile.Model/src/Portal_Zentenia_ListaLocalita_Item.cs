/*
 * Carries one locality entry for a list: an integer ID and a name.
 */
namespace RenbeRex.ZenteniaMobile.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class Portal_Zentenia_ListaLocalita_Item
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Localita { get; set; }
    }
}
