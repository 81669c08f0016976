namespace RenbeRex.Global.Model.Internal
{
    /// <summary>
    /// Declared outside the models' namespace, so that their [DataContract] stays
    /// System.Runtime.Serialization's attribute and their data members go on the wire by name.
    /// </summary>
    internal class DataContractAttribute : System.Attribute
    {
        public DataContractAttribute()
        {
        }
    }
}
