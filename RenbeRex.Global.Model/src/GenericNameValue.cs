/*
 * Pairs a name with an integer value, with no serialization attributes.
 */
namespace RenbeRex.Global.Model
{
    public class GenericNameValue
    {
        public string Name { get; set; }
        public int Value { get; set; }
    }
}
