namespace RenbeRex.ElevApp.Model
{
    /// <summary>
    /// DeviceParameter has no DataContract or DataMember attributes. It is not marked Serializable,
    /// so BinaryFormatter rejects it, and it only goes through the DataContract serializer's
    /// implicit public-property mode.
    /// </summary>
    public class DeviceParameter
    {
        public int Id { get; set; }

        /// <summary>
        /// Nome del parametro
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Valore del parametro
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Id del cellulare a cui appartiene il parametro
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// Funzione
        /// </summary>
        public string Funcion { get; set; }
    }
}
