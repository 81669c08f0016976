/*
 * Data-contract record of three strings, serialized under these exact, case-sensitive names.
 */
namespace RenbeRex.ElevApp.Model.Monitoring
{
    using System.Runtime.Serialization;

    [DataContract()]
    public class NomiDelleDitte
    {
        [DataMember()]
        public string codiceDitta { get; set; }

        [DataMember()]
        public string userName { get; set; }

        [DataMember()]
        public string Ditta { get; set; }
    }
}
