/*
 * Declares an internal class, visible only inside this assembly, with one string property.
 */
namespace RenbeRex.ElevApp.Model
{
    class AziRisDitta
    {
        public string codDitta { get; set; }
    }
}
