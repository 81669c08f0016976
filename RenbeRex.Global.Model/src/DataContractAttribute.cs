namespace RenbeRex.Global.Model
{
    /// <summary>
    /// Declared in this namespace, so it takes precedence over System.Runtime.Serialization's
    /// attribute for every [DataContract] here.
    /// </summary>
    internal class DataContractAttribute : System.Attribute
    {
        public DataContractAttribute()
        {
        }
    }
}
